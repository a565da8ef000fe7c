/*
 * Starts at the tower, flies toward its enemy each frame, and on contact lets the tower apply the
 * damage, so tower overrides such as mana gain still run. It destroys itself on impact or when its
 * target is gone.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public int speed = 100;
    public Enemy enemy;
    public BasicTower tower;

    // Start is called before the first frame update
    void Start()
    {
        if(transform != null)
        {   
            var offset = new Vector3(0, 0, -1);
            this.transform.position = tower.transform.position + offset;
        }
       
    }

    // Update is called once per frame
    void Update()
    {
        // Distance moved per frame: at speed 100 and 50 frames per second, this is 2 units.
        float speed = this.speed * Time.deltaTime;

        if(enemy != null && gameObject != null && transform != null && enemy.transform != null)
        {
            transform.position = Vector3.MoveTowards(transform.position, enemy.transform.position, speed);
            if (transform.position == enemy.transform.position)
            {
                tower.DealDamage(enemy);
                Destroy(gameObject);
            }
        }
        else if(gameObject != null)
        {   
            Destroy(gameObject);
        }
        
    }
}
