/*
 * Crossbow tower: normal hits deal 20 damage and add 10 mana. When mana reaches maxMana, the next
 * hit deals 30 damage instead and adds no mana.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrossbowTower : BasicTower
{
    bool isNextAttackBuffed;
    GameObject ownManaBar;
    Image blueImage;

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
    }

    void Start()
    {
        DrawCircle(200, range);
        attackCooldown = 1.7f;
        damage = 20;
        mana = 0;
        ownManaBar = GameObject.Instantiate(manaBar, this.gameObject.transform, true);
        Canvas canvasMana = ownManaBar.GetComponent<Canvas>();
        this.blueImage = canvasMana.transform.Find("Blue").GetComponent<Image>();
        blueImage.fillAmount = 0;
        Vector3 offset = new Vector3(0, -5, 0);
        ownManaBar.transform.position = this.gameObject.transform.position + offset;
    }

    public override void DealDamage(Enemy enemy)
    {
        if (isNextAttackBuffed == true)
        {
            isNextAttackBuffed = false;
            // Damage is raised for this one call only and is reset to 20 after the base hit
            // applies it.
            damage = 30;
        } 
        else
        {
            mana += 10;
        }


        // Example: with maxMana 150, fifteen normal hits fill the bar and prepare the buffed shot.
        this.blueImage.fillAmount = (float)mana / maxMana;

        base.DealDamage(enemy);
        damage = 20;
    }

    public override void UseAbility()
    {
        mana = 0;
        this.isNextAttackBuffed = true;
    }
}
