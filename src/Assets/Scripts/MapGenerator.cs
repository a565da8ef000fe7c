using System.Collections.Generic;
using UnityEngine;

public class MapGenerator : MonoBehaviour
{
    public static int[,] intMap;
    public static List<GameObject> pathTiles = new List<GameObject>();
    static System.Random rnd = new System.Random();

    [SerializeField]
    private GameObject pathTile;
    [SerializeField]
    private GameObject towerTile;

    // Awake is called before any Start, so the map is ready for the EnemySpawner
    void Awake()
    {
        intMap = new int[20, 20];
        pathTiles.Clear();
        int column = rnd.Next(20);
        int row = 0;
        while (true)
        {
            intMap[column, row] = 1;
            pathTiles.Add(Instantiate(pathTile, CellPosition(column, row), Quaternion.identity));
            if (row == 19)
            {
                break;
            }
            int step = row == 0 ? 0 : rnd.Next(3);
            if (step == 1 && column > 0 && intMap[column - 1, row] == 0)
            {
                column--;
            }
            else if (step == 2 && column < 19 && intMap[column + 1, row] == 0)
            {
                column++;
            }
            else
            {
                row++;
            }
        }

        for (int i = 0; i < 20; i++)
        {
            for (int j = 0; j < 20; j++)
            {
                if (intMap[i, j] == 0)
                {
                    Instantiate(towerTile, CellPosition(i, j), Quaternion.identity);
                }
            }
        }
    }

    Vector3 CellPosition(int column, int row)
    {
        return new Vector3(column * 10, 190 - row * 10, 0);
    }
}
