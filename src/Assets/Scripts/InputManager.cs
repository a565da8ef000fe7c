/*
 * On each left click, casts a ray from the mouse through all 2D colliders. Every hit whose name
 * contains TowerTile is passed to EntityManager for a tower placement.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    public EntityManager entityManager;

    void Start()
    {
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit2D[] hits = Physics2D.GetRayIntersectionAll(ray, 1500f);

            foreach (var hit in hits)
            {
                var collider = hit.collider;
                // A successful placement clears the selected button, so each click puts a tower on
                // at most one tile.
                if (collider.name.Contains("TowerTile"))
                {
                    entityManager.PlaceTower(collider);
                    
                }
                else
                {
                    print("dont place tower");
                }
            }
        }
    }
}
