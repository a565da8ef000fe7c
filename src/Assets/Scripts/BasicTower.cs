/*
 * Each frame the tower picks the nearest Enemy within its range. When the cooldown is over, it
 * either fires a Projectile at that enemy or, if melee, hits it directly unless it flies.
 * DealDamage and UseAbility are virtual so subclasses can add mana and buffs, and Projectile calls
 * DealDamage back when it arrives. DrawCircle draws the range ring on the attached LineRenderer.
 */
using UnityEngine;


public class BasicTower : MonoBehaviour, Tower
{
    public string name { get; set; } = "Basic Tower";
    public ITrait[] traits { get; set; }
    public int damage { get; set; } = 10;
    public int mana { get; set; }
    public int maxMana = 150;
    public int cost { get; set; } = 100;
    public int level { get; set; } = 1;
    public float range { get; set; } = 50;
    public bool ranged { get; set; } = true;
    public DamageType damageType { get; set; }
    public float attackCooldown { get; set; } = 2f;
    public float lastAttackTime { get; set; }
    [SerializeField]
    public GameObject manaBar;
    public LineRenderer line;
    public GameObject projectile;
    public Enemy currentEnemy;
    /// <summary>
    /// Checks every 2D collider within range and keeps the closest one that has an Enemy component.
    /// It returns true only when an attack was made, which lets Update restart the cooldown. A
    /// melee tower whose nearest target flies returns false. The damage argument is not read;
    /// DealDamage uses the damage property.
    /// </summary>
    public bool AutoAttack(int damage)
    {
        Collider2D[] enemies = Physics2D.OverlapCircleAll(transform.position, range);

        float distanceToEnemy = Mathf.Infinity;
        Enemy closestEnemy = null;

        foreach (Collider2D enemy in enemies)
        {
            if (enemy.GetComponent<Enemy>() != null)
            {
                float distance = Vector3.Distance(transform.position, enemy.transform.position);
                if (distance < distanceToEnemy)
                {
                    distanceToEnemy = distance;
                    closestEnemy = enemy.GetComponent<Enemy>();
                    currentEnemy = enemy.GetComponent<Enemy>();
                }
            }
        }

        if (closestEnemy != null && Time.time > lastAttackTime + attackCooldown)
        {
            if (this.ranged == true)
            {
                SpawnProjectile(closestEnemy);
                return true;
            }
            else if (this.ranged == false)
            {
                if (closestEnemy.isFlying == false)
                {
                    DealDamage(closestEnemy);
                    return true;
                }
            }
        }

        return false;
    }
        
    /// <summary>
    /// Applies the tower's current damage and damage type; the enemy then subtracts its own
    /// resistances.
    /// </summary>
    public virtual void DealDamage(Enemy enemy)
    {
      enemy.TakeDamage(damage, damageType);
    }

    public void SpawnProjectile(Enemy enemy)
    {
        GameObject proj = Instantiate(projectile);
        Projectile pp = proj.GetComponent<Projectile>();
        pp.tower = this;
        pp.enemy = enemy;
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Spaces steps points evenly around the tower at z -1. Example: with 200 steps, i = 50 gives
    /// progress 0.25 and angle π/2, so that point sits radius units straight above the tower.
    /// </summary>
    public void DrawCircle(int steps, float radius)
    {
        line.positionCount = steps;
        for (int i = 0; i < steps; i++)
        {
            float circumferenceProgress = (float)i / steps;

            float currentRadian = circumferenceProgress * 2 * Mathf.PI;

            float cosX = Mathf.Cos(currentRadian);
            float sinY = Mathf.Sin(currentRadian);

            float x = cosX * radius + transform.position.x;
            float y = sinY * radius + transform.position.y;

            Vector3 currentPosition = new Vector3(x, y, -1);

            line.SetPosition(i, currentPosition);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (AutoAttack(damage) == true)
        {
            lastAttackTime = Time.time;
        }
        // In this base tower the ability fires only once mana is greater than maxMana.
        if (mana > maxMana)
        {
            UseAbility();
        }
    }

    public virtual void UseAbility()
    {
    }
}
