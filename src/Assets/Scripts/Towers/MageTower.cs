/*
 * Mage tower that deals magical damage; each hit adds 10 mana to a bar shown below it, and at full
 * mana it drops a fire area on the current enemy that lasts five seconds before Update destroys
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MageTower : BasicTower
{
    private GameObject ownManaBar;
    private Image blueImage;
    private float aoeEnd;

    [SerializeField]
    private GameObject aoeFirePrefab;
    private GameObject aoeFire;

    // Update is called once per frame
    void Update()
    {
        if(AutoAttack(damage))
        {
            lastAttackTime = Time.time;
        }
        if(mana >= maxMana)
        {
            UseAbility();
            blueImage.fillAmount = 0f;
        }
        if(aoeFire != null && Time.time >= aoeEnd)
        {
            Destroy(aoeFire);
        }
    }

    void Start()
    {
        DrawCircle(200, range);
        attackCooldown = 1f;
        mana = 0;
        ownManaBar = Instantiate(manaBar, transform, true);
        Canvas canvasMana = ownManaBar.GetComponent<Canvas>();
        blueImage = canvasMana.transform.Find("Blue").GetComponent<Image>();
        blueImage.fillAmount = 0f;
        Vector3 offset = new Vector3(0, -5, 0);
        damageType = DamageType.Magical;
        ownManaBar.transform.position = transform.position + offset;
    }

    public override void DealDamage(Enemy enemy)
    {
        base.DealDamage(enemy);
        mana += 10;
        // The fill is the mana fraction, e.g. 30 mana of a 50 maximum gives 0.6.
        blueImage.fillAmount = (float)mana/maxMana;
    }

    public override void UseAbility()
    {
        // Mana is reset inside LaunchFireball only when the enemy has a transform; otherwise it
        // stays full and Update calls this again next frame.
        LaunchFireball();
    }

    void LaunchFireball()
    {
        if(currentEnemy.transform != null)
        {
            mana = 0;
            aoeFire = Instantiate(aoeFirePrefab, currentEnemy.transform.position, Quaternion.identity);
            // Update compares Time.time against this to destroy the fire after five seconds.
            aoeEnd = Time.time + 5f;
        }
    }
}
