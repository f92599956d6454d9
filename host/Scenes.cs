/*
 * Builds every scene's objects in code each time the scene manager reports a load. Install
 * registers the scenes of the build and hooks sceneLoaded. Build first adds the managers every
 * scene carries, then picks a builder from the pattern of the scene name. Node, UI, Label,
 * Picture, ButtonObject and Counter build on one another: a button is a RectTransform object with
 * an Image and a Button, and a counter is a panel whose child order the scripts rely on. The art
 * cache is static, so a sprite of a given name is the same object in every load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// The scenes as the engine would load them: only the objects, names, tags, child orders and field
/// values the scripts look up. Art is blank placeholder sprites. Every scene also brings its own
/// copy of the persistent managers, so the game's own duplicate removal runs.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Sprites cached by name; because the class is static they outlive scene loads, and Art fills
    /// the cache on first request.
    /// </summary>
    static readonly Dictionary<string, Sprite> art = new Dictionary<string, Sprite>();

    public static void Install()
    {
        // Start, World_Select, then for each of the three worlds its level select and levels 1 to
        // 30: 2 + 3 × 31 = 95 names, and SceneManager.LoadScene refuses any name missing from this
        // list.
        SceneManager.scenesInBuild = new List<string> { "Start", "World_Select" };
        foreach (string world in new[] { "City", "Forest", "Desert" })
        {
            SceneManager.scenesInBuild.Add(world + "_Level_Select");
            for (int n = 1; n <= 30; n++) SceneManager.scenesInBuild.Add(world + "_Level_" + n);
        }
        // Each load fills the freshly emptied scene from its name inside this handler.
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
    }

    static void Build(string name)
    {
        // The managers are made before the scene's own objects, so they come first among the roots
        // this load adds.
        Persistent();
        // The EndsWith test has to come before Contains: "City_Level_Select" also contains
        // "_Level_" and would otherwise be built as a level.
        if (name == "Start") StartScene();
        else if (name == "World_Select") WorldSelect();
        else if (name.EndsWith("_Level_Select")) LevelSelectScene();
        else if (name.Contains("_Level_")) Level();
        else Debug.Log("No scene named " + name);
    }

    /// <summary>One blank sprite per name, so sprite comparisons by asset work.</summary>
    public static Sprite Art(string name, float width = 1f, float height = 1f)
    {
        // Width and height count only on the first request for a name; later calls return the
        // cached sprite whatever size they pass.
        if (!art.ContainsKey(name)) art[name] = new Sprite(name, width, height);
        return art[name];
    }

    static GameObject Node(string name, Transform parent, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        // Parenting comes before the position, so x and y are relative to the parent; a null
        // parent leaves the object a scene root.
        if (parent != null) go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Like Node, but with a RectTransform sized w by h, 100 by 100 unless given.
    /// </summary>
    static GameObject UI(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 100)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        ((RectTransform)go.transform).sizeDelta = new Vector2(w, h);
        return go;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        // The Text gets the default 100 by 100 box at the parent's origin, and a Shadow component
        // goes on the same object.
        Text t = UI(name, parent).AddComponent<Text>();
        t.text = text;
        t.gameObject.AddComponent<Shadow>();
        return t;
    }

    static GameObject Picture(string name, Transform parent, float x = 0, float y = 0)
    {
        GameObject go = UI(name, parent, x, y);
        // The sprite is the shared Art of the object's own name, so every Picture named "Heart"
        // carries one and the same sprite.
        go.AddComponent<Image>().sprite = Art(name);
        return go;
    }

    static GameObject ButtonObject(string name, Transform parent, float x = 0, float y = 0)
    {
        GameObject go = Picture(name, parent, x, y);
        // No click listener is added here; the button only gets an Image and a Button.
        go.AddComponent<Button>();
        return go;
    }

    /// <summary>A counter: an icon at child 0 and its Text at child 1.</summary>
    static GameObject Counter(string name, Transform parent, string textName)
    {
        GameObject panel = UI(name, parent);
        Picture(name + " Icon", panel.transform);
        // textName, not name, names the Text, so the start screen's "Hearts" and the shop's "Shop
        // Hearts" have different Text names.
        Label(textName, panel.transform);
        return panel;
    }

    /// <summary>Wires an EventTrigger the way the editor does: press and release handlers.</summary>
    static EventTrigger Trigger(GameObject go, Action down, Action up)
    {
        EventTrigger trigger = go.AddComponent<EventTrigger>();
        // A null handler leaves that event out; StartScene passes null for the press, so only the
        // release fires.
        if (down != null) Entry(trigger, EventTriggerType.PointerDown, down);
        if (up != null) Entry(trigger, EventTriggerType.PointerUp, up);
        return trigger;
    }

    static void Entry(EventTrigger trigger, EventTriggerType type, Action call)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = type;
        // The event data is dropped, because the handlers take no arguments.
        entry.callback.AddListener(data => call());
        trigger.triggers.Add(entry);
    }

    static GameObject MainCamera()
    {
        GameObject cam = Node("Main Camera", null, 0, 0);
        // The MainCamera tag is what Camera.main looks up.
        cam.tag = "MainCamera";
        // z = -10 sets the camera in front of the z = 0 plane that the helpers place objects on.
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        return cam;
    }

    /// <summary>The managers every scene carries.</summary>
    static void Persistent()
    {
        GameObject ads = Node("AdsManager", null);
        ads.tag = "AdsManager";
        // The consent panel is a 1280 by 720 child of the ads object, hidden before the manager is
        // added; the gdpr field below is its only link.
        GameObject consent = UI("Consent Panel", ads.transform, 0, 0, 1280, 720);
        Label("Consent Text", consent.transform, "We care about your privacy. Can we use your data to show you ads that suit you?");
        ButtonObject("Agree", consent.transform, -200, -200);
        ButtonObject("Do Not Agree", consent.transform, 200, -200);
        ButtonObject("Privacy Policy", consent.transform, 0, -300);
        consent.SetActive(false);
        // During a load the engine holds Awake until the sceneLoaded handler returns, so gdpr is
        // already set when AllAdsManager wakes.
        ads.AddComponent<AllAdsManager>().gdpr = consent;

        Shop();
        Dialog();

        GameObject sound = Node("SoundManager", null);
        sound.tag = "SoundManager";
        sound.AddComponent<AudioSource>();
        SoundManager sm = sound.AddComponent<SoundManager>();
        sm.buttonClickSound = new AudioClip("click", 0.2f);
        sm.pushForwardSound = new AudioClip("push", 0.4f);
        sm.jumpSound = new AudioClip("jump", 0.5f);
        sm.enteredRailing = new AudioClip("rail", 0.3f);
        sm.onRailingSound = new AudioClip("slide", 1f);
        sm.dieSound = new AudioClip("slam", 0.8f);
        sm.winSound = new AudioClip("win", 2f);
        sm.failSound = new AudioClip("fail", 2f);
        sm.rebornSound = new AudioClip("reborn", 0.6f);
        sm.starCollectSound = new AudioClip("star", 0.6f);
        sm.trophyCollectSound = new AudioClip("trophy", 0.8f);
        sm.dialogBoxSound = new AudioClip("dialog", 0.3f);

        // Six product ids, as many as the shop has pack panels.
        Node("Purchaser", null).AddComponent<Purchaser>().registeredProducts = new[]
        {
            "skater_smallest_pack", "skater_smaller_pack", "skater_small_pack",
            "skater_big_pack", "skater_bigger_pack", "skater_biggest_pack"
        };

        SocialManager social = Node("SocialManager", null).AddComponent<SocialManager>();
        social.androidLeaderboards = new[] { "superstar_leaderboard" };
        social.androidAchievements = new[] { "achievement_level_5", "achievement_level_10", "achievement_level_15", "achievement_level_20", "achievement_level_25", "achievement_level_30" };
        // The iOS fields reuse the same arrays, so both platforms see identical ids, and a change
        // to one array shows in the other.
        social.iOSLeaderboards = social.androidLeaderboards;
        social.iOSAchievements = social.androidAchievements;

        Node("NativeShare", null).AddComponent<NativeShare>();
    }

    /// <summary>
    /// The heart shop: child 0 is the panel (hidden at scale 0) with the six pack panels. Each pack
    /// holds its hearts, then the price Text, then the "you get" box with its Text.
    /// </summary>
    static void Shop()
    {
        GameObject shop = UI("Shop", null, 0, 0, 1280, 720);
        shop.tag = "Shop";
        GameObject panel = UI("Shop Panel", shop.transform, 0, 0, 1280, 720);
        // Scale 0 hides the panel while it stays active; showing it means scaling it up.
        panel.transform.localScale = Vector3.zero;

        // The three arrays go by one index: pack i is named packs[i], holds hearts[i] Heart images
        // and offers gets[i]; i = 4 gives panel "50" with five hearts, a Main Heart and "GET 2400
        // HEARTS".
        string[] packs = { "1", "5", "10", "25", "50", "100" };
        int[] hearts = { 1, 3, 1, 2, 5, 10 };
        int[] gets = { 40, 210, 440, 1150, 2400, 5000 };
        GameObject[] panels = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            GameObject pack = UI(packs[i], panel.transform, 0, 0, 475, 310);
            for (int h = 0; h < hearts[i]; h++) Picture("Heart", pack.transform);
            // Only the two largest packs get the extra Main Heart after their plain hearts, which
            // moves their Price Text one child later.
            if (packs[i] == "50" || packs[i] == "100") Picture("Main Heart", pack.transform);
            Label("Price", pack.transform, "Loading...");
            // Per pack the child order is hearts, optional Main Heart, Price, You Get; pack "5"
            // with three hearts has Price at child 3 and You Get at child 4.
            GameObject youGet = UI("You Get", pack.transform);
            Label("You Get Text", youGet.transform, "GET " + gets[i] + " HEARTS");
            panels[i] = pack;
        }

        ShopManager manager = shop.AddComponent<ShopManager>();
        manager.USD_Panels = panels;
        // Both shop counters sit inside the hidden panel, so they appear only with it.
        manager.heartPanel = Counter("Hearts Counter", panel.transform, "Shop Hearts");
        manager.starPanel = Counter("Stars Counter", panel.transform, "Shop Stars");
        // footerPanel gets the Label's GameObject, not its Text.
        manager.footerPanel = Label("Footer", panel.transform, "Every pack removes the ads.").gameObject;
        GameObject close = ButtonObject("Close", panel.transform);
        // The X Text is a child of the button, and closeButton holds the button object itself.
        Label("Close Text", close.transform, "X");
        manager.closeButton = close;
    }

    /// <summary>The dialog: child 0 is the box (hidden at scale 0) with title, text, OK and close.</summary>
    static void Dialog()
    {
        GameObject dialog = UI("DialogBox", null, 0, 0, 1280, 720);
        dialog.tag = "DialogBox";
        GameObject box = UI("Box", dialog.transform, 0, 0, 800, 500);
        // Hidden by scale like the shop panel, so the box stays active while unseen.
        box.transform.localScale = Vector3.zero;
        Label("Title", box.transform);
        Label("Description", box.transform);
        ButtonObject("OK", box.transform, 150, -150);
        ButtonObject("Cancel", box.transform, -150, -150);
        // DialogManager goes on the root, not on the box, once the box and all its children exist.
        dialog.AddComponent<DialogManager>();
    }

    static void StartScene()
    {
        GameObject music = Node("Start Music", null);
        music.tag = "StartMusic";
        music.AddComponent<AudioSource>();

        GameObject cam = MainCamera();
        GameObject gui = UI("Start GUI", null, 0, 0, 1280, 720);
        // The start-screen script sits on the camera, and its fields point into the GUI root made
        // just before it.
        MainCamStartScene start = cam.AddComponent<MainCamStartScene>();
        start.soundOnImage = Art("Sound On");
        start.soundOffImage = Art("Sound Off");
        start.playBtn = ButtonObject("Play", gui.transform, 0, -100);
        start.soundBtn = ButtonObject("Sound", gui.transform, -500, -300);
        start.leaderboardBtn = ButtonObject("Leaderboard", gui.transform, -300, -300);
        // moreGamesBtn is given the object named Share.
        start.moreGamesBtn = ButtonObject("Share", gui.transform, 300, -300);
        start.heartPanel = Counter("Hearts Counter", gui.transform, "Hearts");
        start.starPanel = Counter("Stars Counter", gui.transform, "Stars");
        // The Heart Shop button is assigned to no field here.
        ButtonObject("Heart Shop", gui.transform, 500, 300);
        GameObject free = ButtonObject("Free Heart", gui.transform, -550, -300);
        // BottomLeftFreeHeartButton sits on the same object that freeHeartBtn refers to.
        free.AddComponent<BottomLeftFreeHeartButton>();
        start.freeHeartBtn = free;

        // The skater picture slides in; the title pops in and a press dismisses it; the splash
        // goes after three seconds.
        UI("Character", gui.transform, 0, 0, 400, 600).AddComponent<RepositionCharacter>();
        GUIMainCamera effects = cam.AddComponent<GUIMainCamera>();
        GameObject title = Picture("Game Title", gui.transform, 0, 250);
        // popUpStartValue is left at 0, so ScaleFrom starts the title from localScale × 0, zero
        // size, and springs it back to its full scale.
        title.AddComponent<GUIEffects>().isPopUp = true;
        // A release on the title calls ButtonDismissExample on the camera's GUIMainCamera; a press
        // does nothing.
        Trigger(title, null, effects.ButtonDismissExample);
        // The splash is made after every other GUI child, so it is the last sibling and draws over
        // them until it is removed.
        Picture("Splash", gui.transform).AddComponent<DestroyAfterTime>().destroyAfterThisTIme = 3f;
        cam.AddComponent<FPSDisplay>();
    }
}
