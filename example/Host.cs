// The host's part, which the Unity engine plays in the game: it builds the scene with the real scripts and
// their fields as the editor would, runs its frames and hands the player's typed lines to it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Host
{
    /// <summary>
    /// Each entry reads "name=picture,picture,...": "animals=cat,dog,fox,owl" gives a level button
    /// keyed "animals" whose category holds sprites cat, dog, fox and owl and whose card back is
    /// named "animals-back".
    /// </summary>
    public static readonly string[] defaults = { "animals=cat,dog,fox,owl", "fruits=apple,pear,plum,kiwi", "toys=ball,kite,doll,drum" };
    /// <summary>
    /// This holds every button MakeButton made, by name. A later button of the same name replaces
    /// the earlier entry, so a category named like another button takes over its key.
    /// </summary>
    public Dictionary<string, Button> buttons = new Dictionary<string, Button>();
    public MainScript main;
    public GameObject[] pages = new GameObject[4];
    public GameObject popup;
    string[] categories;

    /// <summary>
    /// The loop starts with an empty line, which matches no command, so the first pass only runs
    /// frames and prints the starting scene. It then echoes and runs each typed line until ReadLine
    /// returns null at the end of input.
    /// </summary>
    public static void Main(string[] args)
    {
        Host host = new Host(args.Length > 0 ? args : defaults);
        for (string line = ""; line != null; line = Console.ReadLine())
        {
            Console.WriteLine("> " + line);
            host.Do(line);
            host.Show();
        }
    }

    public Host(string[] categories)
    {
        this.categories = categories;
        Build();
    }

    GameObject Make(string name, GameObject parent)
    {
        GameObject made = new GameObject(name);
        made.transform.SetParent(parent.transform);
        return made;
    }

    Button MakeButton(string name, GameObject parent)
    {
        GameObject made = Make(name, parent);
        made.AddComponent<Image>();
        // The Image goes on before the Button so that Button.image finds it when Show and the
        // tests read sprites and colours.
        return buttons[name] = made.AddComponent<Button>();
    }

    void Build()
    {
        // Clearing the old scene's objects and pending invokes lets "reload" rebuild from scratch;
        // PlayerPrefs are kept, so the new scripts see earlier unlocks.
        SceneManager.LoadScene();
        buttons.Clear();
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        main = camera.AddComponent<MainScript>();
        GameObject canvas = new GameObject("Canvas");
        main.cards = Enumerable.Range(0, 4).Select(i => MakeButton("card" + i, canvas).gameObject).ToArray();
        foreach (GameObject card in main.cards)
        {
            card.GetComponent<Button>().onClick.AddListener(card.AddComponent<CustomButton>().SendInputMainScript);
        }

        // The gallery: a page a picture button, shown by the gallery button.
        GameObject gallery = Make("Gallery", canvas);
        ImageEnable imageEnable = gallery.AddComponent<ImageEnable>();
        CollectionMenuController menu = gallery.AddComponent<CollectionMenuController>();
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i] = Make("page" + (i + 1), gallery);
            MakeButton("picture" + (i + 1), pages[i]).gameObject.AddComponent<GalleryImageShower>();
        }
        // The menu and the image enabler share one array instance, so both hold the same page
        // objects.
        menu.pages = imageEnable.pickMenus = pages;
        menu.pages1 = pages.Select(page => page.transform).ToArray();
        popup = Make("Popup", canvas);
        imageEnable.popupWindow = popup;
        imageEnable.popupImage = popup.AddComponent<Image>();
        // The scene starts behaviours only on active objects, so the gallery's ImageEnable and
        // CollectionMenuController get Start on the first frame after the gallery button shows it.
        popup.SetActive(false);
        gallery.SetActive(false);
        MakeButton("gallery", canvas).onClick.AddListener(() => gallery.SetActive(true));

        // The level select: a category button a level, each given as "name=picture,picture,...".
        GameObject levels = Make("Levels", canvas);
        // Each entry must contain '='; text after a second '=' is dropped. Buttons keep the
        // entries' order as siblings under Levels, which MainScript turns into level numbers with
        // GetSiblingIndex.
        levels.AddComponent<LevelManager>().buttons = categories.Select(category => category.Split('=')).Select(parts =>
        {
            Button button = MakeButton(parts[0], levels);
            CatCollection cat = button.gameObject.AddComponent<CatCollection>();
            cat.categoryImages = parts[1].Split(',').Select(name => new Sprite { name = name }).ToList();
            cat.closedCardLooks = new Sprite { name = parts[0] + "-back" };
            cat.pages = gallery;
            button.onClick.AddListener(cat.PickThisCategory);
            return button;
        }).ToArray();

        // The envelope, and a link button for each of LinkScript's goTo… methods, as the scene's listeners name them.
        Button envelope = MakeButton("envelope", canvas);
        envelope.gameObject.AddComponent<Animator>();
        LinkScript linkScript = envelope.gameObject.AddComponent<LinkScript>();
        linkScript.envelopeButton = envelope;
        envelope.onClick.AddListener(linkScript.continueAnim);
        // Link button i+1 calls the i-th goTo method in GetMethods order, and links[i] is numbered
        // alike, so the printed address shows which entry a button reached.
        var goTo = typeof(LinkScript).GetMethods().Where(method => method.Name.StartsWith("goTo")).ToArray();
        linkScript.links = new string[goTo.Length];
        for (int i = 0; i < goTo.Length; i++)
        {
            var method = goTo[i];
            linkScript.links[i] = "http://localhost/link" + (i + 1);
            // The method is copied into a per-iteration local because the for loop's i is one
            // variable shared by every lambda.
            MakeButton("link" + (i + 1), canvas).onClick.AddListener(() => method.Invoke(linkScript, null));
        }
        SceneManager.RunFrame();
    }

    // "click NAME", "drag X1 Y1 X2 Y2" (mouse), "touch X1 Y1 X2 Y2" or "reload"; then 1.5 s of frames.
    public void Do(string line)
    {
        // Only the first word picks the command, and click takes the last word as the button name;
        // an unknown, inactive or unclickable button does nothing. Every line ends with 90 frames,
        // 1.5 s at 60 frames a second.
        string[] words = line.Split(' ');
        if (words[0] == "click" && buttons.TryGetValue(words[^1], out Button button))
        {
            EventSystem.Click(button);
        }
        if (words[0] == "drag" || words[0] == "touch")
        {
            // Four integers must follow: start x and y, then end x and y.
            int[] at = words.Skip(1).Select(int.Parse).ToArray();
            // Press and release take two frames, since RunFrame clears the input after each.
            Press(words[0] == "drag", TouchPhase.Began, new Vector3(at[0], at[1]));
            Press(words[0] == "drag", TouchPhase.Ended, new Vector3(at[2], at[3]));
        }
        if (words[0] == "reload")
        {
            Build();
        }
        Frames(90);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            SceneManager.RunFrame();
        }
    }

    void Press(bool mouse, TouchPhase phase, Vector3 position)
    {
        // As in Unity, a touch is reported as the mouse too.
        Input.mouseButtonDown = phase == TouchPhase.Began;
        Input.mouseButtonUp = phase == TouchPhase.Ended;
        Input.mousePosition = position;
        Input.touches = mouse ? new Touch[0] : new[] { new Touch(phase, position) };
        SceneManager.RunFrame();
    }

    public void Show()
    {
        foreach (Button b in buttons.Values.Where(b => b.gameObject.activeInHierarchy))
        {
            Console.WriteLine($"  {b.name}: {b.image.sprite?.name ?? "-"}, {(b.image.color == Color.black ? "black" : "white")}, turned {b.GetComponent<RectTransform>().eulerAngles.y}, {(b.interactable ? "clickable" : "off")}");
        }
        // Pages are checked with activeInHierarchy, so a hidden gallery prints "closed" even
        // though one page stays activeSelf.
        Console.WriteLine($"  gallery: {pages.FirstOrDefault(page => page.activeInHierarchy)?.name ?? "closed"}, popup: {(popup.activeSelf ? popup.GetComponent<Image>().sprite.name : "closed")}");
    }
}
