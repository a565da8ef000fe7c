/*
 * ApplyPreset fills this shop entry with a ButtonPreset's cost, name and tower prefab. Clicking it
 * asks LevelManager.BuyTower to charge the cost and add the prefab to the player's inventory.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShopButton : MonoBehaviour
{

    [SerializeField]
    private Image spriteImage;

    [SerializeField]
    private TMP_Text costText;

    [SerializeField]
    private TMP_Text nameText;

    [SerializeField]
    private GameObject levelManager;
    private LevelManager script;

    private int cost;

    [SerializeField] private Button button;
    private GameObject tower;

    // Start is called before the first frame update
    void Start()
    {
        script = levelManager.GetComponent<LevelManager>();
        button.onClick.AddListener(() => {
            BuyTower();
        });
    }

    public void ApplyPreset(ButtonPreset bp)
    {
       costText.text = "Cost: " + bp.Cost.ToString();
       nameText.text = bp.Name;
       cost = bp.Cost;
       tower = bp.Tower;
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    private void BuyTower()
    {
        // The result of the purchase is not used; if it fails, nothing here changes.
        script.BuyTower(this.cost, this.tower);
    }

    
}
