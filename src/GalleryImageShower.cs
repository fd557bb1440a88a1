/*
 * Locks or unlocks this button by its sprite's name in PlayerPrefs. A stored 1 shows the image
 * white and clickable; any other value, including a missing key, which reads as 0, blacks it out
 * and disables it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

public class GalleryImageShower : MonoBehaviour
{

    Button button;

    // Start is called before the first frame update
    void Start()
    {
        button = this.GetComponent<Button>();

        if (PlayerPrefs.GetInt(button.GetComponent<Image>().sprite.name) != 1)
        {
            this.GetComponent<Image>().color = Color.black;
            button.interactable = false;
        }

        else if(PlayerPrefs.GetInt(button.GetComponent<Image>().sprite.name) == 1) {
            this.GetComponent<Image>().color = Color.white;
            button.interactable = true;
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
