/*
 * Each InventoryButton is one inventory slot. AssignTower fills it with a bought tower prefab and
 * its price and enables the button; clicking then selects it for EntityManager.PlaceTower.
 * Pressing E while the pointer is over a filled slot sells the tower back for its full price.
 * RemoveTower empties the slot and removes the prefab from the player's inventory, both when a
 * tower is placed and when it is sold.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InventoryButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

    public GameObject tower;
    [SerializeField]
    private Button button;
    [SerializeField]
    private EntityManager entityManager;
    [SerializeField] 
    private TMP_Text text;
    private bool hoveringOver;
    private int price;
    [SerializeField] private LevelManager levelManager;

    // Start is called before the first frame update
    void Start()
    {
        button.onClick.AddListener(() => {
            SetSelfAsCurrentTower();
        });
        this.text.text = "";
        // The button stays disabled until AssignTower fills the slot.
        this.button.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.E) && hoveringOver && IsOccupied())
        {
            this.levelManager.GivePlayerGold(price);
            RemoveTower();
            // The selection is dropped as well, so a later tile click does not use this emptied
            // slot.
            if (entityManager.currentSelectedButton == this)
            {
                entityManager.currentSelectedButton = null;
            }
        }
    }

    public void AssignTower(GameObject t, int price)
    {
        this.tower = t;
        this.text.text = t.name;
        this.price = price;
        this.button.enabled = true;
    }

    public bool IsOccupied()
    {
       return tower != null ? true : false;
    }

    public void SetSelfAsCurrentTower()
    {
        if (this.tower != null)
        {
            entityManager.currentSelectedButton = this;
        }
    }

    public void RemoveTower()
    {
        this.levelManager.TakePlayerTower(this.tower);
        this.tower = null;
        this.text.text = "";
        this.button.enabled = false;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        this.hoveringOver = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        this.hoveringOver = false;
    }
}
