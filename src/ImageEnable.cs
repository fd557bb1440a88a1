using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ImageEnable : MonoBehaviour
{
    List<Sprite> imgCollection = new List<Sprite>();

    public GameObject[] pickMenus;
    public GameObject popupWindow;
    int lenght;
    List<Button> allButtons;
    CatCollection drawing;
    public Image popupImage;

    float height;
    float weight;

    /// <summary>
    /// Must run before Start, because Start reads this list to fill the buttons.
    /// </summary>
    public void takeImages(List<Sprite> list) {
        imgCollection = list;
    }
    void Start()
    {
        lenght = 0;
        allButtons = new List<Button>();

        //aici caut sa gasesc toate butoanele din cele 4 pagini

        //FOLOSIT DOAR PENTRU TOATE CATEGORIILE

        for (int i = 0; i < pickMenus.Length; i++) {
            var buttons = pickMenus[i].GetComponentsInChildren<Button>();
            // Buttons are collected page by page in hierarchy order, which sets which picture each
            // one gets.
            lenght += buttons.Length;
            allButtons.AddRange(buttons);
        }

        //pun imaginile in butoane, in ordinea lor

        var listButtons = allButtons.ToArray();
        

        for (int i = 0; i < listButtons.Length; i++) {
            // Needs at least as many pictures as buttons, or indexing throws.
            listButtons[i].image.sprite = imgCollection[i];
        }

        for (int i = 0; i < pickMenus.Length; i++) {
            // The query is repeated here to read the sprites just assigned above.
            var buttons = pickMenus[i].GetComponentsInChildren<Button>();
            for (int j = 0; j < buttons.Length; j++) {
                
                //aici ma uit pt fiecare buton si vad daca e blocat

                if (PlayerPrefs.GetInt(buttons[j].image.sprite.name) != 1) {
                    
                    buttons[j].image.color = Color.black;
                }

                //aici e deblocat
                else {
                    buttons[j].image.color = Color.white;
                    // The name is copied into a local so each listener keeps its own value.
                    string imggname = buttons[j].image.sprite.name;
                    buttons[j].onClick.AddListener(() => showPopup(imggname));
                }
            }
        }

    }

    //arata imaginea popup
    void showPopup(string imgName) {
        popupWindow.SetActive(true);
        // Matches by name, so duplicate names show the last match.
        for(int i =0; i < imgCollection.Count; i++) {
            if (imgCollection[i].name == imgName) {
                popupImage.sprite = imgCollection[i];
                
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
