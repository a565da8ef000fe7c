/*
 * Melee tower with short range and physical damage; each hit adds 10 mana to a bar shown below it,
 * and its ability only empties that mana.
 */
using UnityEngine;
using UnityEngine.UI;

public class MeleeTower : BasicTower
{
    private GameObject ownManaBar;
    private Image blueImage;

    // Update is called once per frame
    void Update()
    {
        if(AutoAttack(damage))
        {
            lastAttackTime = Time.time;
        }
        if(mana >= maxMana)
        {
            // UseAbility may leave mana full, in which case this runs again next frame while the
            // bar has already been set to empty.
            UseAbility();
            blueImage.fillAmount = 0f;
        }
    }

    void Start()
    {
        range = 15f;
        damage = 10;
        DrawCircle(200, range);
        attackCooldown = 1.7f;
        mana = 0;
        ownManaBar = Instantiate(manaBar, transform, true);
        Canvas canvasMana = ownManaBar.GetComponent<Canvas>();
        blueImage = canvasMana.transform.Find("Blue").GetComponent<Image>();
        blueImage.fillAmount = 0f;
        ranged = false;
        Vector3 offset = new Vector3(0, -5, 0);
        damageType = DamageType.Physical;
        ownManaBar.transform.position = transform.position + offset;
    }

    public override void DealDamage(Enemy enemy)
    {
        base.DealDamage(enemy);
        mana += 10;
        blueImage.fillAmount = (float)mana/maxMana;
    }

    public override void UseAbility()
    {
        LaunchFireball();
    }

    /// <summary>
    /// It only resets mana, and only when the current enemy still has a transform.
    /// </summary>
    void LaunchFireball()
    {
        if(currentEnemy.transform != null)
        {
            mana = 0;
        }
    }
}
