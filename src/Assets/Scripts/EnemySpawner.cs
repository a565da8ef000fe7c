/*
 * Moves the spawn point to the map column marked 1 in the first row of MapGenerator.intMap. It
 * then spawns one enemy every five seconds for as long as it runs, and passes enemy deaths and
 * escapes on to the EntityManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public List<GameObject> enemyPrefab;
    public GameObject spawnPoint;
    public GameObject entityManagerGameObject;

    EntityManager entityManager;

    private int spawnInterval = 5;

    // Start is called before the first frame update
    void Start()
    {
        entityManager = entityManagerGameObject.GetComponent<EntityManager>();
        // If several columns are marked, the last one wins: with columns 3 and 7 marked, the point
        // ends up at x = 70.
        for (int i = 0; (i < 20); i++)
        {
            if (MapGenerator.intMap[i, 0] == 1)
            {
                spawnPoint.transform.position = new Vector3(i * 10, 0);
            }
        }

        StartCoroutine(SpawnEnemies());
    }

    IEnumerator SpawnEnemies()
    {
        for (int i = 0; (i < 20); i++)
        {
            if (MapGenerator.intMap[i, 0] == 1)
            {
                // This runs at once inside StartCoroutine, before the first yield, so y = 190
                // replaces the y = 0 that Start set.
                spawnPoint.transform.position = new Vector3(i * 10, 190);
            }
        }
        while (true)
        {
            GameObject.Instantiate(enemyPrefab[1], spawnPoint.transform.position, Quaternion.identity);
            yield return new WaitForSeconds(spawnInterval);
        }


    }

    public void EnemyDied(int xpAmount, int goldAmount)
    {
        entityManager.EnemySpawnerRecognizedDeath(xpAmount, goldAmount);
    }

    public void EnemySurpassed(int damageToPlayer)
    {
        entityManager.EnemySpawnerRecognizedSurpassing(damageToPlayer);
    }


}
