/*
 * Tracks the player's health, level, experience, gold and count of placed towers, and copies them
 * into text labels every frame. SetupPlayer must run before Update reads the tower cap for the
 * current level. Other scripts change these values only through the public methods. The Inventory
 * class holds the tower prefabs the player owns, allows at most seven, and passes each new tower
 * to the inventory UI that SetupPlayer assigns.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class BasePlayer : MonoBehaviour
{
    public int[] thresholds;
    public int health;
    public int level;
    public int experience;
    public int levelUpThreshold;
    public Dictionary<int, int> towerPerLevel;
    public int gold;
    public Inventory inv;
    private int placedTowersCount = 0;

    [SerializeField] private InventoryUI invUI;

    public TMP_Text lifeText;
    public TMP_Text levelText;
    public TMP_Text xpText;
    public TMP_Text goldText;
    public TMP_Text towerText;

    /// <summary>
    /// The labels are rebuilt every frame, so they follow any change without a refresh call. The
    /// tower line shows placed towers against the cap for the current level.
    /// </summary>
    void Update()
    {
        lifeText.text = "Leben: " + health.ToString();
        levelText.text = "Level: " + level.ToString();
        xpText.text = "XP: " + experience.ToString() + " / " + levelUpThreshold.ToString();
        goldText.text = "Gold: " + gold.ToString();
        towerText.text = "Tower: " + placedTowersCount.ToString() + " / " + towerPerLevel[level].ToString();

    }

    public void SetupPlayer()
    {
        thresholds = new int[] {0, 10, 25, 45, 75, 110, 150, 190, 250, 300};
        health = 100;
        towerPerLevel = new Dictionary<int, int>() { {1, 4} , {2, 5}, {3, 6},
            { 4, 7 }, { 5, 8 }, {6, 8}, {7, 8 }, {8, 9}, {9, 10}, {10, 10} };
        level = 1;
        experience = 0;
        // Level 1 starts with thresholds[1], so the first level-up needs 10 experience.
        levelUpThreshold = thresholds[level];
        gold = 2;
        inv = new Inventory();
        inv.ui = invUI;
    }

    /// <summary>
    /// Leftover experience carries into the next level, and one call raises at most one level.
    /// Example: at level 1 with 0 XP, gaining 13 gives level 2, experience 3 and a threshold of
    /// thresholds[2] = 25.
    /// </summary>
    public void GainExperience(int exp)
    {
        experience += exp;

        if (experience >= levelUpThreshold && level < thresholds.Length)
        {
            level++;
            experience -= levelUpThreshold;
            levelUpThreshold = thresholds[Mathf.Min(level, thresholds.Length - 1)];
        }
    }

    public void GetGold(int amount)
    {
        gold += amount;
    }

    /// <summary>
    /// When the balance is too low, gold stays unchanged and the method returns false, so callers
    /// can stop the purchase.
    /// </summary>
    public bool SpendGold(int amount)
    {
        if (gold >= amount)
        {
            gold -= amount;
            return true;
        } else
        {
            Debug.Log("Not enough Gold");
            return false;
        }
    }

    public void GetDamage(int amount)
    {
        health -= amount;
    }

    public int CurrentAmountOfTowers()
    {
        return towerPerLevel[level];
    }

    public void SetCountOfPlacedTowers(int amount)
    {
        placedTowersCount = amount;
    }

    public void AddTowerToInv(GameObject t, int p)
    {
        inv.AddTower(t, p);
    }

    public void RemoveTowerFromInv(GameObject t)
    {
        inv.RemoveTower(t);
    }

    public bool AbleToAddTowerToInv()
    {
        return inv.AbleToAddTower();
    }
}


public class Inventory
{
    public InventoryUI ui;
    private List<Item> items = new List<Item>();

    private List<GameObject> towers = new List<GameObject>();

    public void AddItem(Item i)
    {
        items.Add(i);
    }

    public void AddTower(GameObject t, int p)
    {
        this.towers.Add(t);
        ui.UpdateTowers(t, p);
    }

    public void RemoveTower(GameObject t)
    {
        this.towers.Remove(t);
    }

    /// <summary>
    /// Only towers held in the inventory count here, not placed ones; seven held towers block any
    /// further purchase.
    /// </summary>
    public bool AbleToAddTower()
    {
        return towers.Count == 7 ? false : true;
    }
}
