using UnityEngine;

public class TowerShop : MonoBehaviour
{
    [SerializeField]
    ShopButton[] buttons;
    [SerializeField]
    public ButtonPreset[] presets;

    ButtonPreset testPreset;

    // Start is called before the first frame update
    void Start()
    {
        // Needs at least five buttons and six presets; preset 4 is never assigned, and button 4
        // takes preset 5.
        buttons[0].ApplyPreset(presets[0]);
        buttons[1].ApplyPreset(presets[1]);
        buttons[2].ApplyPreset(presets[2]);
        buttons[3].ApplyPreset(presets[3]);
        buttons[4].ApplyPreset(presets[5]);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
