/*
 * Hunter tower that attacks automatically, gains mana from each hit into a bar shown below it, and
 * at full mana drops a crowfeet object on a random nearby path tile. Start sets the stats and
 * builds the bar, Update drives attack timing and fires the ability, DealDamage fills the bar, and
 * UseAbility hands off to ThrowCrowfeet.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HunterTower : BasicTower
{
    private GameObject ownManaBar;
    private Image blueImage;
    private GameObject crowfeet;
    /// <summary>
    /// Static, so every hunter tower draws from one shared random sequence.
    /// </summary>
    static System.Random rnd = new System.Random();

    [SerializeField]
    private GameObject crowfeetPrefab;
    // Update is called once per frame
    void Update()
    {
        if(AutoAttack(damage))
        {
            lastAttackTime = Time.time;
        }
        // Checked after the attack, so a hit that fills mana this frame fires the ability at once.
        if(mana >= maxMana)
        {
            UseAbility();
            blueImage.fillAmount = 0f;
        }
    }

    void Start()
    {
        range = 50f;
        DrawCircle(200, range);
        attackCooldown = 1f;
        damage = 10;
        mana = 0;
        // With 10 mana per hit, five hits fill the bar.
        maxMana = 50;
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
        mana = 0;
        ThrowCrowfeet();
    }

    public void ThrowCrowfeet()
    {
        Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, range);
        List<Collider2D> options = new List<Collider2D>();
        foreach (Collider2D collider in colliders)
        {
            if (collider.gameObject.name == "PathTile(Clone)")
            {
                options.Add(collider);
            }
        }
        if (options.Count == 0)
        {
            mana = 0;
            return;
        }
        // Next(n) returns a value from 0 to n-1, so any candidate tile can be chosen.
        int decision = rnd.Next(options.Count);
        Collider2D collider2D = options[decision];
        mana = 0;
        Vector3 offsetVector = new Vector3(0, 0.5f, 0);
        crowfeet = Instantiate(crowfeetPrefab, collider2D.transform.position - offsetVector, Quaternion.identity);
    }
}
