/*
 * Builds the level play scene object by object: the play GUI and camera scripts, the endless
 * segment generator, a starting floor with its start marker, the rider, a chain of floors, placed
 * obstacles and wall textures. Level runs its helpers in a set order because later steps reach
 * objects that earlier steps made, either by name or by fixed child index. The floor, obstacle and
 * wall steps hand sprites and prefabs to the level tools, then call the same creation methods that
 * a designer's buttons would. The layout that results therefore comes from those tools.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// "&lt;World&gt;_Level_&lt;N&gt;": the play screen's camera and GUI, the rider, and a level laid out the way
/// a designer does it, by pressing the buttons of the level tools in src/.
/// </summary>
public static partial class Scenes
{
    /// <summary>Height of the first floors' pivots; their top is 2.675 above.</summary>
    public const float FloorY = -3f;

    static void Level()
    {
        // PlayGui must run first. The camera script and the rider read its children by fixed
        // index, so reordering its children breaks these wirings.
        GameObject gui = PlayGui();
        GameObject cam = MainCamera();
        cam.AddComponent<AudioSource>();
        cam.AddComponent<GetNameNumberCamRatio>();
        MainCamPlayScreen play = cam.AddComponent<MainCamPlayScreen>();
        Transform t = gui.transform;
        // Children 0, 3 and 4 are the pause, move and jump buttons. The same three buttons go into
        // both arrays.
        play.buttonsToDisableOnPause = new[] { t.GetChild(0).gameObject, t.GetChild(3).gameObject, t.GetChild(4).gameObject };
        play.disableOnComplete = new[] { t.GetChild(0).gameObject, t.GetChild(3).gameObject, t.GetChild(4).gameObject };
        play.winImage = Art("Skater Wins", 1, 2.6f);
        // Child 11 is the fail panel, and its child 3 is the "Save Me" holder, which comes after
        // the "Level Failed" label, Score and Best. The holder's child 1 is the pressable image
        // that carries the EventTrigger.
        EventTrigger saveMe = t.GetChild(11).GetChild(3).GetChild(1).GetComponent<EventTrigger>();
        // Down and up are separate entries, so a press that fires down and then up reaches both
        // handlers.
        Entry(saveMe, EventTriggerType.PointerDown, play.FailSaveMeClicked);
        Entry(saveMe, EventTriggerType.PointerUp, play.FailSaveMeReleased);
        Segments(cam);

        // The marker sits 6.4 left of the floor's centre at FloorY + 2.5 = -0.5. The floor's top
        // is at -3 + 2.675 = -0.325.
        GameObject start = Node("Starting Segment", null);
        Node("Start_Marker", start.transform, -6.4f, FloorY + 2.5f);
        GameObject floor = Node("Floor", start.transform, 0, FloorY);
        floor.tag = "Ground";
        floor.AddComponent<SpriteRenderer>().sprite = Art("Full Wall", 12.5f, 6);
        // The edge spans the full 12.5 sprite width (±6.25) along the floor's top, 2.675 above its
        // pivot.
        floor.AddComponent<EdgeCollider2D>().points = new[] { new Vector2(-6.25f, 2.675f), new Vector2(6.25f, 2.675f) };

        // Rider must come after the start segment, because SkaterScript is given "Start_Marker" by
        // a name lookup.
        Rider(t);
        Floors();
        Obstacles();
        GameObject walls = Node("Wall Textures Creator", null);
        WallTexturesScript wallTool = walls.AddComponent<WallTexturesScript>();
        wallTool.wallTexture1 = Art("Wall Texture 1", 4, 4);
        wallTool.wallTexture2 = Art("Wall Texture 2", 4, 4);
        wallTool.CreateWallTexturesNow();
    }

    /// <summary>
    /// The play GUI; MainCamPlayScreen finds its parts by these child indices.
    /// 0 pause button, 1 counters (lives, trophies, stars), 2 progress bar (red marks, face),
    /// 3 move, 4 jump, 5 tap to start, 6 score, 7 heart shop, 8 trick texts, 9 pause panel,
    /// 10 complete panel, 11 fail panel.
    /// </summary>
    static GameObject PlayGui()
    {
        // Each top-level call below that passes t adds the next child index, in the order listed
        // in the summary.
        GameObject gui = UI("GamePlay GUI", null, 0, 0, 1280, 720);
        Transform t = gui.transform;
        ButtonObject("Pause", t, -600, 320);
        GameObject counters = UI("Counters", t, -300, 320);
        // Each counter is a picture that holds its "X 0" label as a child.
        foreach (string name in new[] { "Lives", "Trophies", "Stars" })
            Label(name + " Text", Picture(name, counters.transform).transform, "X 0");
        GameObject bar = UI("Progress Bar", t, 0, 320, 545, 20);
        Picture("First Red Mark", bar.transform);
        Picture("Second Red Mark", bar.transform);
        // The face marker starts at -272.5, which is half the bar's 545 width left of centre: the
        // bar's left end.
        Picture("Face Marker", bar.transform, -272.5f);
        // Move sits bottom right and jump bottom left, both drawn at 0.6 scale.
        ButtonObject("Move", t, 500, -250).transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        ButtonObject("Jump", t, -500, -250).transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        Label("Tap To Start", t, "TAP TO START");
        GameObject score = UI("Score", t, 500, 320);
        Picture("Score Background", score.transform);
        Label("Score Text", score.transform);
        ButtonObject("Heart Shop", t, 600, 250);
        GameObject tricks = UI("Tricks", t);
        foreach (string trick in new[] { "OLLIE", "SHOVE IT", "KICK FLIP", "SLIDE" })
            Label(trick, tricks.transform, trick).gameObject.SetActive(false);

        GameObject pause = UI("Pause Panel", t, 0, 0, 600, 400);
        Label("Paused", pause.transform, "PAUSED");
        foreach (string name in new[] { "Resume", "Restart", "Home" }) ButtonObject(name, pause.transform);
        // Panels are built and then deactivated, so play starts with none showing. Program's
        // lookups and screen text skip inactive objects.
        pause.SetActive(false);

        GameObject complete = UI("Complete Panel", t, 0, 0, 900, 600);
        Label("Level Complete", complete.transform, "LEVEL COMPLETE");
        foreach (string name in new[] { "All Trophies", "No Slam", "All Stars" })
        {
            // Each result row holds a label, an icon, a frame and a heart that starts hidden.
            GameObject row = UI(name, complete.transform);
            Label(name + " Label", row.transform, name.ToUpper());
            Picture(name + " Icon", row.transform);
            Picture(name + " Frame", row.transform);
            Picture(name + " Heart", row.transform).SetActive(false);
        }
        Label("Win Score", UI("Score", complete.transform).transform);
        Label("Win Best", UI("Best", complete.transform).transform);
        foreach (string name in new[] { "Replay", "Home", "Next", "More", "Share" }) ButtonObject(name, complete.transform);
        Counter("Hearts", complete.transform, "Win Hearts");
        Counter("Stars", complete.transform, "Win Stars");
        complete.SetActive(false);

        GameObject fail = UI("Fail Panel", t, 0, 0, 900, 600);
        Label("Level Failed", fail.transform, "LEVEL FAILED");
        Label("Fail Score", UI("Score", fail.transform).transform);
        Label("Fail Best", UI("Best", fail.transform).transform);
        // Save Me must stay at fail-panel child 3, where Level wires its EventTrigger. Adding a
        // child before it shifts that index.
        PriceButton("Save Me", fail.transform);
        foreach (string name in new[] { "Share", "Restart", "Home", "More" }) ButtonObject(name, fail.transform);
        Counter("Hearts", fail.transform, "Fail Hearts");
        Counter("Stars", fail.transform, "Fail Stars");
        PriceButton("Skip Level", fail.transform);
        fail.SetActive(false);
        return gui;
    }

    /// <summary>A priced button: a label, then the pressable image with its coin and price.</summary>
    static void PriceButton(string name, Transform parent)
    {
        // Child order matters here: the label is child 0 and the button is child 1, which Level
        // reads for the Save Me trigger.
        GameObject holder = UI(name, parent);
        Label(name + " Label", holder.transform, name.ToUpper());
        GameObject button = Picture(name + " Button", holder.transform);
        Picture(name + " Coin", button.transform);
        Label(name + " Price", button.transform);
        // The trigger starts with no entries. Level adds them for Save Me only.
        button.AddComponent<EventTrigger>();
    }

    static void Rider(Transform gui)
    {
        // The rider starts at FloorY + 3 = 0, above the floor top at -0.325. The box, offset up by
        // 1 and 2.2 tall, spans -0.1 to 2.1 around the pivot.
        GameObject rider = Node("Skater", null, 0, FloorY + 3f);
        rider.tag = "Player";
        rider.AddComponent<SpriteRenderer>().sprite = Art("Skater", 1, 2.2f);
        rider.AddComponent<Animator>();
        rider.AddComponent<Rigidbody2D>();
        BoxCollider2D box = rider.AddComponent<BoxCollider2D>();
        box.offset = new Vector2(0, 1);
        box.size = new Vector2(1, 2.2f);
        Movement movement = rider.AddComponent<Movement>();
        // These are GUI children 3 and 4, the move and jump buttons; child 5 is the tap-to-start
        // label.
        movement.moveBtn = gui.GetChild(3).gameObject;
        movement.jumpBtn = gui.GetChild(4).gameObject;
        movement.Jump1 = new AnimationClip("Jump 1", 0.6f);
        movement.Jump2 = new AnimationClip("Jump 2", 0.6f);
        movement.Jump3 = new AnimationClip("Jump 3", 0.6f);
        movement.MoveClip = new AnimationClip("Push", 0.4f);
        movement.slopeEndImage = Art("Slope End", 1.93f, 6);
        SkaterScript skater = rider.AddComponent<SkaterScript>();
        skater.startMarker = GameObject.Find("Start_Marker");
        skater.tapToStartText = gui.GetChild(5).gameObject;

        // The detector is a trigger box on a child of the rider, so it moves with the rider. The
        // shine starts hidden and is handed to the detector.
        GameObject detector = Node("Rail Detector", rider.transform);
        detector.AddComponent<BoxCollider2D>().isTrigger = true;
        GameObject shine = Node("Shine", rider.transform);
        shine.SetActive(false);
        detector.AddComponent<RailDetector>().m_shine = shine;
    }

    /// <summary>
    /// The floors, chained by the level creator from the starting segment: a high run, two down
    /// slopes, a low run, an up slope (with the designer's offset so the next floor sits on its
    /// top) and a last run. Then the floor tools add, trim and trigger the colliders.
    /// </summary>
    static void Floors()
    {
        GameObject creatorObject = Node("City Level Creator", null);
        LevelCreatorScript creator = creatorObject.AddComponent<LevelCreatorScript>();
        // Sprite widths: full wall 12.5, start and end 2.6, middle 2.82, slope and stairs 1.93,
        // all 6 tall.
        creator.fullWall = Art("Full Wall", 12.5f, 6);
        creator.startWall = Art("Start Wall", 2.6f, 6);
        creator.middleWall = Art("Middle Wall", 2.82f, 6);
        creator.endWall = Art("End Wall", 2.6f, 6);
        creator.slopeImage = Art("Slope", 1.93f, 6);
        creator.stairsImage = Art("Stairs", 1.93f, 6);
        creator.autoResetOffset = true;
        creator.RefreshLastGameObject();

        Run(creator, 8);
        creator.CreateDownSlope();
        creator.CreateDownSlope();
        Run(creator, 10);
        creator.CreateUpSlope();
        creator.offset = new Vector2(0, 0.99f);
        Run(creator, 3);

        // The object is found by name, so the creator calls above must already have produced "All
        // Floors".
        AllFloorsScript floors = GameObject.Find("All Floors").AddComponent<AllFloorsScript>();
        // The collider steps run in this order: add, then trim, then slope triggers.
        floors.AddCollidersNow();
        floors.TrimColliders();
        floors.CreateSlopeTriggers();
    }

    static void Run(LevelCreatorScript creator, int middles)
    {
        // Each run is a start piece, then n middles, then an end piece. For 8 middles the sprite
        // widths add to 2.6 + 8 × 2.82 + 2.6 = 27.76.
        creator.CreateWallStart();
        for (int i = 0; i < middles; i++) creator.CreateWallMiddle();
        creator.CreateWallEnd();
    }

    /// <summary>
    /// Stars, a trophy, two checkpoints, obstacles before and after the first checkpoint, a rail,
    /// a car, a bus and the end point, placed with the obstacle creator under "Environment".
    /// </summary>
    static void Obstacles()
    {
        // Railings, bus and truck are plain sprites. The other items are prefabs kept out of the
        // scene, and their scripts are attached here before they go to the creator.
        ObstacleCreatorScript creator = Node("Obstacle Creator", null).AddComponent<ObstacleCreatorScript>();
        creator.horizontalRailings = Art("Horizontal Railings", 9, 0.4f);
        creator.inclinedRailings = Art("Inclined Railings", 4, 2);
        creator.bus = Art("Bus", 6, 3.25f);
        creator.truck = Art("Truck", 6, 3.4f);
        creator.checkPointMarker = Prefab("Checkpoint", 1, 6);
        creator.checkPointMarker.AddComponent<CheckPointScript>();
        creator.endPointMarker = Prefab("End Point", 1, 6);
        creator.pot1 = Prefab("Pot 1", 1, 1);
        creator.pot1.AddComponent<ObstacleScript>();
        creator.pot2 = Prefab("Pot 2", 1, 1);
        creator.pot2.AddComponent<ObstacleScript>();
        creator.pot3 = Prefab("Pot 3", 1, 1);
        creator.pot3.AddComponent<ObstacleScript>();
        creator.drum = Prefab("Drum", 1, 1.2f);
        creator.drum.AddComponent<ObstacleScript>();
        creator.star = Prefab("Star", 1, 1);
        creator.star.AddComponent<StarScript>().starCollectedparticle = Prefab("Star Particles", 1, 1);
        creator.trophy = Prefab("Trophy", 1, 1);
        TrophyScript trophy = creator.trophy.AddComponent<TrophyScript>();
        trophy.backgroundPartcile = Prefab("Trophy Glow", 1, 1);
        trophy.trophyCollectedPartcile = Prefab("Trophy Particles", 1, 1);
        creator.car = Prefab("Car", 3, 1.5f);
        creator.car.AddComponent<BusTruckScript>();

        // high is the first floors' top, -0.325. low is 1.98 below it, -2.305, for the run after
        // the two down slopes. For example, the first star goes at high + 1 = 0.675.
        float high = FloorY + 2.675f, low = high - 1.98f;
        Place(creator, creator.CreateStar, 12, high + 1);
        Place(creator, creator.CreateStar, 14, high + 1);
        Place(creator, creator.CreateTrophy, 17, high + 1);
        Place(creator, creator.CreateDrum, 21, high + 0.6f);
        Place(creator, creator.CreateCheckPoint, 25, high + 1.5f);
        Place(creator, creator.CreatePotOne, 29, high + 0.5f);
        Place(creator, creator.CreateCheckPoint, 45, low + 1.5f);
        Place(creator, creator.CreateHorizontalRailings, 54, low + 1.1f);
        // The car is 1.5 tall, so low + 0.75 lifts it by half its height.
        Place(creator, creator.CreateCar, 64, low + 0.75f);
        // The bus is 3.25 tall, so 1.625 is half its height above high - 1, giving y = 0.3.
        Place(creator, creator.CreateBus, 77, high - 1 + 1.625f);
        Place(creator, creator.CreateEndMarker, 83, high - 1 + 1.5f);

        GameObject environment = GameObject.Find("Environment");
        // The bus is plain art rather than a prefab, so each placed "Bus" gets its BusTruckScript
        // here after placement. The car prefab already carries one.
        for (int i = 0; i < environment.transform.childCount; i++)
        {
            GameObject item = environment.transform.GetChild(i).gameObject;
            if (item.name == "Bus") item.AddComponent<BusTruckScript>();
        }
        // CreateRailings runs only after every item has been placed.
        environment.AddComponent<EnvironmentScript>().CreateRailings();
    }

    static void Place(ObstacleCreatorScript creator, System.Action create, float x, float y)
    {
        // The creation methods take no arguments, so the position must be set before each call.
        creator.positionToCreate = new Vector3(x, y, 0);
        create();
    }

    /// <summary>A prefab: an object with a sprite and a trigger box, kept out of the scene.</summary>
    static GameObject Prefab(string name, float width, float height)
    {
        GameObject go = Engine.KeepOutOfScene(new GameObject(name));
        go.AddComponent<SpriteRenderer>().sprite = Art(name, width, height);
        // Every prefab gets a trigger box, so it detects overlaps instead of blocking the rider.
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        return go;
    }

    /// <summary>The endless segments: one in the scene and three prefabs, one per difficulty.</summary>
    static void Segments(GameObject cam)
    {
        // The generator lives on the camera. The scene segment at y -20 is easy, 10 long, and is
        // set as the last segment so the generator starts from it.
        ObstacleGenerator generator = cam.AddComponent<ObstacleGenerator>();
        GameObject first = Node("Segment", null, 0, -20);
        SegmentScript segment = first.AddComponent<SegmentScript>();
        segment.segmentDifficulty = SegmentScript.Difficulty.EASY;
        segment.segmentLength = 10;
        generator.lastSegment = first;
        // One prefab per difficulty list, with lengths 10, 12 and 14 for easy, medium and hard.
        generator.easySegments.Add(SegmentPrefab("Easy Segment", SegmentScript.Difficulty.EASY, 10));
        generator.mediumSegments.Add(SegmentPrefab("Medium Segment", SegmentScript.Difficulty.MEDIUM, 12));
        generator.hardSegments.Add(SegmentPrefab("Hard Segment", SegmentScript.Difficulty.HARD, 14));
    }

    static GameObject SegmentPrefab(string name, SegmentScript.Difficulty difficulty, float length)
    {
        GameObject go = Engine.KeepOutOfScene(new GameObject(name));
        SegmentScript segment = go.AddComponent<SegmentScript>();
        segment.segmentDifficulty = difficulty;
        segment.segmentLength = length;
        return go;
    }
}
