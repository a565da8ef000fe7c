using UnityEngine;

public class InventoryUI : MonoBehaviour
{

    [SerializeField]
    private InventoryButton[] buttons;
    [SerializeField]
    private BasePlayer player;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void UpdateTowers(GameObject tower, int p)
    {
        foreach(var btn in buttons)
        {
            
            if (btn.IsOccupied() == false)
            {
                btn.AssignTower(tower, p);
                return;
            }
        }
        return;
    }
}
