/*
 * Archer tower with a one-second cooldown and a mana bar. Each hit outside the buff adds 10 mana,
 * and at maxMana the ability gives +5 damage and 0.1 s less cooldown for five seconds. Update
 * compares the time with buffedUntil to undo the buff.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArcherTower : BasicTower
{
    GameObject ownManaBar;

    /// <summary>
    /// Starts far in the future, so no buff is removed before the first ability.
    /// </summary>
    private float buffedUntil = 1000000;
    Image blueImage;
    bool buffActive;
    
    // Update is called once per frame
    void Update()
    {
        if (AutoAttack(damage) == true)
        {
            lastAttackTime = Time.time;
        }
        if (mana >= maxMana)
        {
            UseAbility();
            blueImage.fillAmount = 0;
        }
        
        if (Time.time >= buffedUntil && buffActive == true)
        {
            RemoveBuff();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        DrawCircle(200, range);
        attackCooldown = 1f;
        mana = 0;
        ownManaBar = GameObject.Instantiate(manaBar, this.gameObject.transform, true);
        Canvas canvasMana = ownManaBar.GetComponent<Canvas>();
        this.blueImage = canvasMana.transform.Find("Blue").GetComponent<Image>();
        Vector3 offset = new Vector3(0, -5, 0);
        ownManaBar.transform.position = this.gameObject.transform.position + offset;
    }

    public override void DealDamage(Enemy enemy)
    {
        base.DealDamage(enemy);

        if (buffActive == false)
        {   
            // The bar is set before mana rises, so it shows the value from before this hit. With
            // maxMana 150 the ability triggers on the fifteenth hit.
            this.blueImage.fillAmount = (float)mana / maxMana;
            mana += 10;
        }
    }

    public override void UseAbility()
    {
        mana = 0;
        buffedUntil = Time.time + 5f;
        ActivateBuff();
    }

    void ActivateBuff()
    {
        damage += 5;
        attackCooldown -= 0.1f;
        buffActive = true;
    }

    void RemoveBuff()
    {
        damage -= 5;
        attackCooldown += 0.1f;
        buffActive = false;
    }
}
