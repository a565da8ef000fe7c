/*
 * Places the tower chosen on an inventory button onto a clicked tile and keeps the list of placed
 * towers. It sends that count to the player through LevelManager, and it also passes enemy rewards
 * and damage on to the same LevelManager. Start must cache LevelManager before PlaceTower or any
 * spawner callback runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class EntityManager : MonoBehaviour
{
    public GameObject basicTower;
    public GameObject archerTower;
    public GameObject mageTower;
    [SerializeField] private GameObject meleeTower;
    public GameObject levelManagerObject;

    private LevelManager levelManager;
    public List<GameObject> towers = new List<GameObject>();

    private int availableTower = 7;

    public InventoryButton currentSelectedButton;

    public void PlaceTower(Collider2D tileCollider)
    {
        Vector3 pos = tileCollider.transform.position;
        TowerTile tt = tileCollider.gameObject.GetComponent<TowerTile>();

        // The cap is read again on every placement because it grows with the player's level.
        availableTower = levelManager.GetAmountOfTowers();
       
        if (towers.Count < availableTower && tt.hasTower() == false && currentSelectedButton != null)
        {
            GameObject tower = Instantiate(currentSelectedButton.tower, pos, Quaternion.identity);
            tower.transform.position = new Vector3(pos.x, pos.y, -1);
            tt.setTower(tower);
            this.towers.Add(tower);
            // The selected button is cleared only after instantiation, because its tower prefab is
            // read above. RemoveTower also removes that prefab from the player's inventory.
            UpdatedTowerCount();
            currentSelectedButton.RemoveTower();
            currentSelectedButton = null;
        }
    }


    void Start()
    {
        levelManager = levelManagerObject.GetComponent<LevelManager>();
    }

    void Update()
    {
    }

    public void EnemySpawnerRecognizedDeath(int xpAmount, int goldAmount)
    {
        levelManager.GivePlayerExperience(xpAmount);
        levelManager.GivePlayerGold(goldAmount);
    }

    public void EnemySpawnerRecognizedSurpassing(int damage)
    {
        levelManager.DealDamageToPlayer(damage);
    }

    public void UpdatedTowerCount()
    {
        levelManager.SetCurrentAmountOfTowers(towers.Count);
    }
}
