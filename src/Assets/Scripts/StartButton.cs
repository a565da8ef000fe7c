using UnityEngine;
using UnityEngine.UI ;
using UnityEngine.SceneManagement;

public class StartButton : MonoBehaviour
{
    [SerializeField]
    private Button button;

    // Start is called before the first frame update
    void Start()
    {
        button.onClick.AddListener(() => {
            StartClicked();
            });
    }

    private void StartClicked()
    {
        SceneManager.LoadScene("SampleScene");
    }
}
