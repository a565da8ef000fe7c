/*
 * Longbow tower with longer range and a slower, heavier attack; each hit adds 10 mana and fills
 * its bar, and at full mana it drops an arrow-rain object on the current enemy, which Update
 * removes one second later.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LongbowTower : BasicTower
{
    private GameObject ownManaBar;
    private Image blueImage;
    private GameObject aoeArrows;
    [SerializeField]
    private GameObject aoeArrowsPrefab;
    private float aoeEnd;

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
        // Polled every frame: the arrow rain lives until the time set in LaunchArrowRain and is
        // then destroyed.
        if(aoeArrows != null && Time.time >= aoeEnd)
        {
            Destroy(aoeArrows);
        }
    }

    void Start()
    {
        range = 75f;
        DrawCircle(200, range);
        attackCooldown = 1.7f;
        damage = 20;
        mana = 0;
        // The bar is parented to the tower and then placed 5 units below it.
        ownManaBar = Instantiate(manaBar, transform, true);
        Canvas canvasMana = ownManaBar.GetComponent<Canvas>();
        blueImage = canvasMana.transform.Find("Blue").GetComponent<Image>();
        blueImage.fillAmount = 0f;
        Vector3 offset = new Vector3(0, -5, 0);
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
        // Reset before launching, so mana empties even when no enemy position is available.
        mana = 0;
        LaunchArrowRain();
    }

    public void LaunchArrowRain()
    {
        if(currentEnemy.transform != null)
        {
            mana = 0;
            aoeArrows = Instantiate(aoeArrowsPrefab, currentEnemy.transform.position, Quaternion.identity);
            aoeEnd = Time.time + 1f;
        }
    }
}
