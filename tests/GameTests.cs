// One class, so that the tests run one at a time: the Unity stand-in's state is static.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test builds a fresh scene, but PlayerPrefs
    /// stay in memory for the whole run, so tests set the keys they check.
    /// </summary>
    Host host = new Host(Host.defaults);
    StringWriter log = new StringWriter();

    CustomButton Card(int i) => host.main.cards[i].GetComponent<CustomButton>();

    float Turn(int i) => Card(i).GetComponent<RectTransform>().eulerAngles.y;

    // The index of another card with card 0's picture, or with another picture.
    int Partner(bool same) => Enumerable.Range(1, 3).First(j => (Card(j).assignedImg == Card(0).assignedImg) == same);

    string Page() => host.pages.Single(page => page.activeSelf).name;

    void OpenGallery(string locked, string unlocked)
    {
        PlayerPrefs.SetInt(locked, 0);
        PlayerPrefs.SetInt(unlocked, 1);
        host.Do("click animals");
        host.Do("click gallery");
    }

    [Fact]
    public void PickingACategoryDealsItsPicturesInClosedPairs()
    {
        host.Do("click animals");
        host.Do("click card0");
        // Picking the category again after card 0 has opened must deal anew and turn card 0 back
        // to 0 degrees.
        host.Do("click animals");
        Assert.Equal(0, Turn(0));
        CatCollection animals = host.buttons["animals"].GetComponent<CatCollection>();
        Sprite[] dealt = Enumerable.Range(0, 4).Select(i => Card(i).assignedImg).ToArray();
        Assert.All(dealt, picture => Assert.Equal(2, dealt.Count(d => d == picture)));
        Assert.All(dealt, picture => Assert.Contains(picture, animals.categoryImages));
        Assert.All(host.main.cards, card => Assert.Equal("animals-back", card.GetComponent<Image>().sprite.name));
        Assert.Same(animals.gameObject, host.main.pickedCat);
    }

    [Fact]
    public void FindingEveryPairKeepsItOpenUnlocksItsPictureAndAtTheEndTheNextLevel()
    {
        PlayerPrefs.SetInt("Level1Button", 0);
        host.Do("click animals");
        int partner = Partner(true);
        int[] rest = Enumerable.Range(1, 3).Where(j => j != partner).ToArray();
        foreach (int[] pair in new[] { new[] { 0, partner }, rest })
        {
            // Cleared first so the check after the pair proves the find set it.
            PlayerPrefs.SetInt(Card(pair[0]).assignedImg.name, 0);
            host.Do("click card" + pair[0]);
            host.Do("click card" + pair[1]);
            Assert.Equal(1, PlayerPrefs.GetInt(Card(pair[0]).assignedImg.name));
            Assert.All(pair, i => Assert.Equal(180, Turn(i)));
            Assert.All(pair, i => Assert.False(host.buttons["card" + i].interactable));
            // The level key is set only when the second and last pair is found.
            Assert.Equal(pair == rest ? 1 : 0, PlayerPrefs.GetInt("Level1Button"));
        }
    }

    [Fact]
    public void ACardTurnsOpenAndAWrongPairTurnsBackAfterItsDelay()
    {
        host.Do("click animals");
        host.Do("click card0");
        int other = Partner(false);
        Button button = host.buttons["card" + other];
        EventSystem.Click(button);
        // The card turns 12 degrees a frame: 84 after 7 frames with the back still shown, the
        // picture from frame 8, and 180 by frame 42.
        Host.Frames(7);
        Assert.Equal(84, Turn(other));
        Assert.Equal("animals-back", button.image.sprite.name);
        Host.Frames(1);
        Assert.Equal(Card(other).assignedImg, button.image.sprite);
        Host.Frames(34);
        Assert.Equal(180, Turn(other));
        // On frame 43 card 0 has begun closing (176); the second card's button is off until frame
        // 60 and its card closed, back showing, by frame 87.
        Host.Frames(1);
        Assert.Equal(176, Turn(0));
        Assert.False(button.interactable);
        Host.Frames(17);
        Assert.True(button.interactable);
        Host.Frames(27);
        Assert.Equal(0, Turn(other));
        Assert.Equal("animals-back", button.image.sprite.name);
        // Unity's angles carry float rounding: a card closing from a little over 180 still stops.
        host.Do("click card0");
        // An angle just past 180 must still close to 0 within 0.01.
        Card(0).GetComponent<RectTransform>().eulerAngles = new Vector3(0, 180.001f);
        host.Do("click card" + other);
        Assert.Equal(0, Turn(0), 0.01);
    }

    [Fact]
    public void AnOpenCardAndATurningCardIgnoreClicks()
    {
        host.Do("click animals");
        host.Do("click card0");
        host.Do("click card0");
        Assert.Equal(180, Turn(0));
        int other = Partner(false);
        EventSystem.Click(host.buttons["card" + other]);
        // At frame 61 the button is clickable again but the card is still closing (it reaches 0 at
        // frame 87 above), so this click must be ignored; once closed, a fresh click opens it to
        // 180.
        Host.Frames(61);
        EventSystem.Click(host.buttons["card" + other]);
        Host.Frames(30);
        host.Do("click card" + other);
        Assert.Equal(180, Turn(other));
    }

    [Fact]
    public void ACategoryOfOnePictureIsStillDealtAfterItsWarning()
    {
        host = new Host(new[] { "stars=star" });
        Console.SetOut(log);
        host.Do("click stars");
        Assert.Contains("YOU NEED AT LEAST 2 PICTURES PER COLLECTION", log.ToString());
        // With one picture the dealer refills its list for each pair, so all four cards show star.
        Assert.All(Enumerable.Range(0, 4), i => Assert.Equal("star", Card(i).assignedImg.name));
    }

    [Fact]
    public void TheGalleryShowsThePicturesPageByPageLockedBlackAndOpensUnlockedOnesInThePopup()
    {
        OpenGallery("fox", "owl");
        Assert.Equal(new[] { "cat", "dog", "fox", "owl" }, Enumerable.Range(1, 4).Select(i => host.buttons["picture" + i].image.sprite.name));
        Assert.Equal(Color.black, host.buttons["picture3"].image.color);
        Assert.Equal(Color.white, host.buttons["picture4"].image.color);
        // onClick.Invoke skips EventSystem's clickable check, so the listener itself must keep a
        // locked picture's popup closed.
        host.buttons["picture3"].onClick.Invoke();
        Assert.False(host.popup.activeSelf);
        host.buttons["picture4"].onClick.Invoke();
        Assert.Equal("owl", host.popup.GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void OnlyUnlockedGalleryButtonsAreClickable()
    {
        OpenGallery("dog", "cat");
        host.Do("drag 300 100 100 100");
        Assert.True(host.buttons["picture1"].interactable);
        Assert.False(host.buttons["picture2"].interactable);
    }

    [Fact]
    public void HorizontalSwipesTurnThePagesAroundAndSteepOnesDoNothing()
    {
        OpenGallery("dog", "cat");
        Assert.Equal("page1", Page());
        // From page 1 a rightward swipe wraps to page 4 and a leftward one goes back; the last
        // swipe rises 200 over 100 across and is ignored.
        host.Do("touch 100 100 300 100");
        Assert.Equal("page4", Page());
        host.Do("drag 300 100 100 100");
        Assert.Equal("page1", Page());
        host.Do("drag 300 100 200 300");
        Assert.Equal("page1", Page());
    }

    [Fact]
    public void OnlyTheFirstLevelAndUnlockedLevelsAreClickable()
    {
        // Level n+1 opens on key "Level{n}Button", the key MainScript sets on finishing level n;
        // reload makes the level buttons read the new values.
        PlayerPrefs.SetInt("Level1Button", 0);
        PlayerPrefs.SetInt("Level2Button", 1);
        host.Do("reload");
        Assert.Equal(new[] { true, false, true }, new[] { "animals", "fruits", "toys" }.Select(name => host.buttons[name].interactable));
    }

    [Fact]
    public void TheEnvelopePlaysAndEachLinkOpensItsOwnAddress()
    {
        Console.SetOut(log);
        // Reloading after SetOut captures the new scene's log too; across it and the click,
        // exactly two Play = True lines must appear.
        host.Do("reload");
        host.Do("click envelope");
        for (int i = 1; i <= 4; i++)
        {
            host.Do("click link" + i);
        }
        string[] lines = log.ToString().Split(Environment.NewLine);
        Assert.Equal(2, lines.Count(line => line == "envelope Animator: Play = True"));
        Assert.Equal(Enumerable.Range(1, 4).Select(i => "OpenURL http://localhost/link" + i), lines.Where(line => line.StartsWith("OpenURL")));
    }
}
