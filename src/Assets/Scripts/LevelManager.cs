/*
 * Calls SetupPlayer on the BasePlayer in Start, then gives other scripts access to the player's
 * gold, experience, damage, tower cap and inventory. BuyTower combines these calls and checks for
 * inventory room before charging, so a full inventory never costs gold.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public GameObject playerGameObj;
    private BasePlayer player;

    // Start is called before the first frame update
    void Start()
    {
        player = playerGameObj.GetComponent<BasePlayer>();
        player.SetupPlayer();
    }

    public void GivePlayerGold(int amount)
    {
        player.GetGold(amount);        
    }

    public void GivePlayerExperience(int amount)
    {
        player.GainExperience(amount);
    }

    public void DealDamageToPlayer(int amount)
    {
        player.GetDamage(amount);
    }

    public int GetAmountOfTowers()
    {
        return player.CurrentAmountOfTowers();
    }

    public void SetCurrentAmountOfTowers(int amount)
    {
        player.SetCountOfPlacedTowers(amount);
    }

    public bool RemovePlayerGold(int amount)
    {
        return player.SpendGold(amount);
    }

    public void GivePlayerTower(GameObject t, int p)
    {
        player.AddTowerToInv(t, p);
    }

    public void TakePlayerTower(GameObject t)
    {
        player.RemoveTowerFromInv(t);
    }

    /// <summary>
    /// Returns true only if there was room and the gold was spent. The price is stored with the
    /// tower so its inventory slot can refund it later. Example: with 2 gold, a cost of 100 fails
    /// and gold stays at 2.
    /// </summary>
    public bool BuyTower(int amount, GameObject t)
    {
        if (player.AbleToAddTowerToInv() == true)
        {
            if (RemovePlayerGold(amount) == true)
            {
                GivePlayerTower(t, amount);
                return true;
            }
        }
        else
        {
            Debug.Log("too much towers in inv");
        }

        return false;
    }
}
