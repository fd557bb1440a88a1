/*
 * Passes this category's sprite list and closed-card sprite to the MainScript on the main camera
 * and records this object as the picked category there. It then gives the same list to the
 * ImageEnable on the pages object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CatCollection : MonoBehaviour
{
    public List<Sprite> categoryImages = new List<Sprite>();
    public Sprite closedCardLooks;
    public GameObject pages;

    public void PickThisCategory()
    {
        // A list with fewer than two sprites only logs a message; the calls below still run.
        if (categoryImages.Count < 2)
        {
            Debug.Log("YOU NEED AT LEAST 2 PICTURES PER COLLECTION");
        }

        Camera.main.GetComponent<MainScript>().SettingImageCollection(categoryImages);
        Camera.main.GetComponent<MainScript>().SettingClosedCardLooks(closedCardLooks);
        Camera.main.GetComponent<MainScript>().pickedCat = this.gameObject;
        pages.GetComponent<ImageEnable>().takeImages(categoryImages);
    }
}
