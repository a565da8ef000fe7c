using UnityEngine;

public class TowerTile : MonoBehaviour
{
    GameObject tower;

    /// <summary>
    /// Occupied only while the tower reference is non-null; a destroyed Unity object also compares
    /// equal to null.
    /// </summary>
    public bool hasTower()
    {
        if (tower == null)
        {
            return false;
        }
        return true;
    }

    public void setTower(GameObject t)
    {
        tower = t;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
