using UnityEngine;

public class FlyingEnemy : NormalEnemy, Enemy
{
    // Start is called before the first frame update
    void Start()
    {
        base.Start();
        isFlying = true;
    }

    // Update is called once per frame
    void Update()
    {
        MoveTowardsTarget();
        Vector3 healthBarOffset = new Vector3(0, 5, 0);
        ownHealthBar.transform.position = Vector3.MoveTowards(ownHealthBar.transform.position, this.transform.position + healthBarOffset, moveSpeed * Time.deltaTime);
    }
}
