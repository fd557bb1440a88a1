using System.Collections.Generic;
using UnityEngine;

public class MainScript : MonoBehaviour
{
    public GameObject[] cards;
    public GameObject pickedCat;
    private GameObject firstCard;
    private int foundPairs;

    // Deals a new round: each picture goes on two cards at random places.
    public void SettingImageCollection(List<Sprite> images)
    {
        firstCard = null;
        foundPairs = 0;
        List<GameObject> freeCards = new List<GameObject>(cards);
        List<Sprite> unusedImages = new List<Sprite>();
        for (int i = 0; i < cards.Length / 2; i++)
        {
            // Pictures repeat when the category has fewer than the board's pairs.
            if (unusedImages.Count == 0)
            {
                unusedImages.AddRange(images);
            }
            Sprite img = unusedImages[Random.Range(0, unusedImages.Count)];
            unusedImages.Remove(img);
            for (int j = 0; j < 2; j++)
            {
                GameObject card = freeCards[Random.Range(0, freeCards.Count)];
                freeCards.Remove(card);
                card.GetComponent<CustomButton>().assignedImg = img;
            }
        }
        foreach (GameObject card in cards)
        {
            card.GetComponent<CustomButton>().RestoreDefault();
        }
    }

    public void SettingClosedCardLooks(Sprite closedCardLooks)
    {
        foreach (GameObject card in cards)
        {
            card.GetComponent<CustomButton>().SetDefaultCard(closedCardLooks);
        }
    }

    public void InputReciving(GameObject card)
    {
        // The first card of the pair is ignored while it is open; found cards have their buttons off.
        if (card == firstCard)
        {
            return;
        }
        card.GetComponent<CustomButton>().FlipCard();
        if (firstCard == null)
        {
            firstCard = card;
            return;
        }
        CustomButton first = firstCard.GetComponent<CustomButton>();
        CustomButton second = card.GetComponent<CustomButton>();
        firstCard = null;
        if (first.assignedImg == second.assignedImg)
        {
            first.DisableButton();
            second.DisableButton();
            foundPairs++;
            PlayerPrefs.SetInt(second.assignedImg.name, 1);
            // The category buttons are the level buttons, siblings in level order.
            if (foundPairs == cards.Length / 2)
            {
                PlayerPrefs.SetInt("Level" + (pickedCat.transform.GetSiblingIndex() + 1) + "Button", 1);
            }
        }
        else
        {
            first.DelayedFlip();
            second.DelayedFlip();
        }
    }
}
