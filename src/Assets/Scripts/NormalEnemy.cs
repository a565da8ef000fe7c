/*
 * Walks along MapGenerator.pathTiles in order while its health bar follows it. It takes damage
 * from towers and from overlapping area objects recognised by their names, reduced by armor or
 * magic resist. It reports its death (10 XP, 10 gold) or its escape past the last tile (10 damage)
 * to the EnemySpawner that Start finds by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class NormalEnemy : MonoBehaviour, Enemy
{
    [SerializeField]
    private Transform[] waypoints;
    public int waypointindex;
    public Transform target;
    private EnemySpawner enemySpawner;
    public Transform prevPos;

    public int health { get; set; } = 100;
    public int armor { get; set; } = 5;
    public int magicResist { get; set; } = 5;
    public int tier { get; set; } = 1;
    public float moveSpeed { get; set; } = 10f;
    /// <summary>
    /// Start assigns this, and Update and MoveTowardsTarget read it, so Start must run first.
    /// </summary>
    public Transform transform { get; set; }
    public GameObject healthBar;
    public GameObject ownHealthBar;
    Canvas canvasHealth;
    Image greenImage;
    float lastAOEDamageTime { get; set; }

    public bool isFlying { get; set; }


    public void Start()
    {
        transform = GetComponent<Transform>();
        // Creates the bar as a child that keeps its world position, then places it five units
        // above the enemy.
        this.ownHealthBar = GameObject.Instantiate(healthBar, transform, true);
        this.canvasHealth = ownHealthBar.GetComponent<Canvas>();
        this.greenImage = this.canvasHealth.transform.Find("Green").GetComponent<Image>();
        GameObject enemySpawner = GameObject.Find("EnemySpawner");
        Vector3 posOffset = new Vector3(0, 5, 0);
        ownHealthBar.transform.position = transform.position + posOffset;
        this.enemySpawner = enemySpawner.GetComponent<EnemySpawner>();
    }

    void Update()
    {
        MoveTowardsTarget();
        Vector3 healthBarOffset = new Vector3(0, 5, 0);
        ownHealthBar.transform.position = Vector3.MoveTowards(ownHealthBar.transform.position, this.transform.position + healthBarOffset, moveSpeed * Time.deltaTime);
    }

    void OnTriggerStay2D(Collider2D col)
    {
        // Both area effects share lastAOEDamageTime, so together they deal damage at most once
        // every half second. A crowfeet object instead hits once and is destroyed.
        if (col.gameObject.name== "FireAOE(Clone)" && Time.time > lastAOEDamageTime + 0.5 )
        {
            TakeDamage(8, DamageType.Magical);
            lastAOEDamageTime = Time.time;
        }

        if (col.gameObject.name == "AoeArrow(Clone)" && Time.time > lastAOEDamageTime + 0.5 )
        {
            TakeDamage(40, DamageType.Physical);
            lastAOEDamageTime = Time.time;
        }

        if (col.gameObject.name == "Crowfeet(Clone)")
        {
            Debug.Log("Damage");
            TakeDamage(20, DamageType.Physical);
            Destroy(col.gameObject);
        }
    }

    /// <summary>
    /// Hits after death are ignored so Die runs only once. Example: 10 physical damage against 5
    /// armor deals 5, dropping health from 100 to 95 and the bar fill to 0.95. Damage at or below
    /// the resistance deals nothing.
    /// </summary>
    public void TakeDamage(int damage, DamageType damageType)
    {
        if (health <= 0)
        {
            return;
        }

        int damageToTake = damage;

        if (damageType == DamageType.Physical)
        {
            damageToTake -= armor;
        } 
        else if (damageType == DamageType.Magical)
        {
            damageToTake -= magicResist;
        }

        damageToTake = Mathf.Max(damageToTake, 0);

        health -= damageToTake;

        this.greenImage.fillAmount = health / 100f;

        if (health <= 0)
        {
            Die();
        }
    }



    private void Die()
    {
        this.enemySpawner.EnemyDied(10, 10);
        Destroy(this.gameObject);
        Destroy(this.ownHealthBar);
    }

    public void MoveTowardsTarget()

    {
        // Vector3.MoveTowards lands exactly on the target once it is within one step, so the
        // equality check detects arrival and the index moves on.
        if (waypointindex <= MapGenerator.pathTiles.Count - 1)
        {
            transform.position = Vector3.MoveTowards(transform.position, MapGenerator.pathTiles[waypointindex].transform.position, moveSpeed * Time.deltaTime);
            if (transform.position == MapGenerator.pathTiles[waypointindex].transform.position)
            {
                waypointindex += 1;
            }
        } else
        {
            this.enemySpawner.EnemySurpassed(10);
            Destroy(this.gameObject);
        }
    }
}
