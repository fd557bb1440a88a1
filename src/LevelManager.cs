using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public Button[] buttons;
    int levelReached;
    // Start is called before the first frame update
    void Start()
    {
        // Starts at 1, so the first button is never changed and stays available.
        for(int i = 1; i < buttons.Length; i++) {
            // Button i unlocks when key "Level{i}Button" holds 1, e.g. "Level2Button" for
            // buttons[2].
            if(PlayerPrefs.GetInt("Level" + i + "Button") == 1) {
                buttons[i].interactable = true;
            }
            else {
                buttons[i].interactable = false;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
