/*
 * Drives the level-design tools the way a designer would, through host commands passed to Game.Do:
 * "edit" opens the level, "call", "set" and "add" act on named objects, and "play" starts it. The
 * tests then read the resulting hierarchy: the floor chain under "All Floors", edge-collider
 * points, the trigger parents and the creator's own fields. Each test starts with Game.Start, so
 * pieces made by one test never reach the next. The Facts walk whole editing sessions, and the
 * Theories check the join, refuse, trigger and trim rules one case at a time.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The level-design tools, pressed in the editor on the laid-out "City_Level_1" as a
/// designer presses their buttons; then the rules those buttons rest on.
/// </summary>
public class LevelToolsTests
{
    /// <summary>
    /// Resets every static, boots the app and opens the laid-out level in the editor, so piece
    /// counts and positions are always measured against the level's own layout.
    /// </summary>
    static void Edit() { Game.Start(); Game.Do("edit City_Level_1"); }

    static void Create(params string[] methods)
    {
        // Each name is called on "City Level Creator". Game.Do asserts the engine logged no error
        // after each call, so a refused join must also pass silently.
        foreach (string method in methods) Game.Do("call City Level Creator " + method);
    }

    /// <summary>
    /// The parent is looked up by name on every use, so the helper always sees the children as they
    /// are after the last edit.
    /// </summary>
    static Transform Floors() { return GameObject.Find("All Floors").transform; }

    /// <summary>The floor piece this many places before the last one.</summary>
    static GameObject Piece(int fromEnd) { Transform t = Floors(); return t.GetChild(t.childCount - 1 - fromEnd).gameObject; }

    /// <summary>
    /// The expected values are float sums such as 2.38 + 2.8, so exact equality would fail on
    /// rounding; this compares within 0.0005.
    /// </summary>
    static void Near(float expected, float actual) { Assert.Equal(expected, actual, 0.0005); }

    /// <summary>
    /// Only the first two points are checked, x before y for each, in the order the collider stores
    /// them.
    /// </summary>
    static void Points(EdgeCollider2D edge, float x0, float y0, float x1, float y1)
    {
        Vector2[] p = edge.points;
        Near(x0, p[0].x); Near(y0, p[0].y); Near(x1, p[1].x); Near(y1, p[1].y);
    }

    /// <summary>
    /// Comparing this count before and after a tool runs shows that the tool added no new top-level
    /// object.
    /// </summary>
    static int Roots() { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects().Length; }

    [Fact]
    public void LevelCreator_JoinsMirrorsOffsetsRefusesDeletesRefreshesMovesMeasuresAndRandomizes()
    {
        Edit();
        LevelCreatorScript creator = Game.Find<LevelCreatorScript>("City Level Creator");
        // The level's last piece before any creation; the expected positions below are offsets
        // from it.
        Vector3 end = Piece(0).transform.position;
        float origin = GameObject.Find("Starting Segment").transform.GetChild(0).position.x;
        int count = Floors().childCount;

        // Three calls but only two new pieces, because a full wall after a wall middle is refused
        // (see the RefusedJoin rows). The middle lands 2.38 + 2.8 = 5.18 past the old end, and the
        // 2.8 matches the start-to-middle row of the Join table.
        Create("CreateWallStart", "CreateWallMiddle", "CreateFullWall");
        Assert.Equal(count + 2, Floors().childCount);
        GameObject middle = Piece(0);
        Near(end.x + 2.38f + 2.8f, middle.transform.position.x);

        // A mirrored wall end after a middle lands 2.38 further on, flipped to scale x −1, and one
        // sorting order below the middle, as in the mirrored middle-to-end Join row.
        Game.Do("set City Level Creator mirrorThisCreation true");
        Create("CreateWallEnd");
        Near(middle.transform.position.x + 2.38f, Piece(0).transform.position.x);
        Assert.Equal(-1f, Piece(0).transform.localScale.x);
        Assert.Equal(middle.GetComponent<SpriteRenderer>().sortingOrder - 1, Piece(0).GetComponent<SpriteRenderer>().sortingOrder);

        Game.Do("set City Level Creator mirrorThisCreation false");
        Create("CreateWallStart");
        Vector3 start = Piece(0).transform.position;
        Game.Do("set City Level Creator offset 0.5 0.25");
        Create("CreateFullWall");
        Near(start.x + 7.4f + 0.5f, Piece(0).transform.position.x);
        Near(start.y + 0.25f, Piece(0).transform.position.y);
        Assert.Equal(Vector2.zero, creator.offset);
        Assert.Equal("Ground", Piece(0).tag);
        Near(Piece(0).transform.position.x - origin, creator.lengthOfStage);

        // The chain grew by 2, 1, 1 and 1, so count + 5 pieces; deleting the full wall leaves
        // count + 4. lastCreated then follows the new end, and the stage length is measured from
        // the start piece again.
        Create("DeleteLastGameObject");
        Assert.Equal(count + 4, Floors().childCount);
        Assert.Same(Piece(0), creator.lastCreated);
        Near(start.x - origin, creator.lengthOfStage);
        // Setting lastCreated to another floor and then refreshing restores the last child, so the
        // refresh reads the chain rather than keeping the field.
        Game.Do("set City Level Creator lastCreated Middle Floor#3", "call City Level Creator RefreshLastGameObject");
        Assert.Same(Piece(0), creator.lastCreated);

        Transform slopeUp = Game.Find<Transform>("Slope Up"), endBefore = Game.Find<Transform>("End Floor#2");
        float upX = slopeUp.position.x, endX = endBefore.position.x, lastX = Piece(0).transform.position.x;
        Game.Do("set City Level Creator refferenceGameObject Slope Up", "set City Level Creator refferenceXvalue 2",
            "set City Level Creator resetRefferenceAfterMoving true", "call City Level Creator MoveGameObjects",
            "call City Level Creator MoveGameObjects");
        Near(upX + 2, slopeUp.position.x);
        Near(lastX + 2, Piece(0).transform.position.x);
        Near(endX, endBefore.position.x);
        Assert.Null(creator.refferenceGameObject);

        // A fixed seed makes the random layout repeatable. The test only requires that 1 to 50
        // pieces were added and that lastCreated follows the new end.
        Random.InitState(7);
        count = Floors().childCount;
        Create("RandomlyGenerateLevel");
        Assert.InRange(Floors().childCount - count, 1, 50);
        Assert.Same(Piece(0), creator.lastCreated);
    }

    [Fact]
    public void FloorTools_ColliderByNameTrimTriggersNudgesSlopeEndStairsToSlope_AndTheMirroredCopyAtPlay()
    {
        Edit();
        GameObject oldEnd = Piece(0);
        // Counted from the end: 0 wall start, 1 second down slope, 2 down stairs, 3 first down
        // slope, 4 wall end, 5 up slope.
        Create("CreateUpSlope", "CreateWallEnd", "CreateDownSlope", "CreateDownStairs", "CreateDownSlope", "CreateWallStart");
        GameObject up = Piece(5), end = Piece(4), downSlope = Piece(3), stairs = Piece(2), start = Piece(0);
        int roots = Roots();
        // The colliders are added first, then trimmed, then the slope triggers are built, the same
        // order the Trim theory uses.
        Game.Do("call All Floors AddCollidersNow", "call All Floors TrimColliders", "call All Floors CreateSlopeTriggers");

        Points(oldEnd.GetComponents<EdgeCollider2D>()[1], -1.4f, 2.675f, 1.2f, 2.675f);
        Points(up.GetComponent<EdgeCollider2D>(), 0.965f, 1.685f, -0.965f, 2.675f);
        // The wall end follows the up slope. Its left point moves in by 86 steps of 0.005 plus
        // 0.003, from −1.4 to −0.967, and its right point moves in by 3 steps.
        Points(end.GetComponent<EdgeCollider2D>(), -1.4f + 86 * 0.005f + 0.003f, 2.675f, 1.2f - 3 * 0.005f, 2.675f);
        // The wall start follows a down slope, so its left point moves in by only 3 steps: −1.2 +
        // 0.015 = −1.185.
        Points(start.GetComponent<EdgeCollider2D>(), -1.2f + 3 * 0.005f, 2.675f, 1.4f, 2.675f);
        Assert.True(stairs.GetComponent<EdgeCollider2D>().isTrigger);
        Assert.NotNull(stairs.GetComponent<ObstacleScript>());
        Assert.Equal("Obstacle", stairs.tag);

        Assert.Equal(roots, Roots());
        Transform triggers = GameObject.Find("Slope Triggers").transform;
        // Six triggers in all; the two checked here are the last ones built. Child 4 sits on the
        // up slope, flipped to x −1. Child 5 covers the run of slope, stairs and slope, counts 3,
        // and refers to the stairs, which are the run's middle piece.
        Assert.Equal(6, triggers.childCount);
        Assert.Equal(up.transform.position, triggers.GetChild(4).position);
        Assert.Equal(-1f, triggers.GetChild(4).localScale.x);
        SetEdgeColliderValues down = triggers.GetChild(5).GetComponent<SetEdgeColliderValues>();
        Assert.Equal(3f, down.numberOfSlopes);
        Assert.Equal(new[] { stairs }, down.refferenceGameObjects);
        Assert.Equal(RotatePlayerOnSlope.SlopeType.DOWN, down.GetComponent<RotatePlayerOnSlope>().type);

        Game.Do("call Middle Floor#2 FirstPointPlus", "set Middle Floor#2 functionToCall SECOND_POINT_MINUS",
            "set Middle Floor#2 howManyTimes 10", "call Middle Floor#2 MassChanges");
        // The checked result: the first point goes from −1.4 to −1.405, and after ten
        // SECOND_POINT_MINUS changes the second point reads 1.36.
        Points(Game.Find<EdgeCollider2D>("Middle Floor#2"), -1.405f, 2.675f, 1.36f, 2.675f);
        Game.Do("call Slope Down#3 FirstPointMinus", "add Slope Down#3 AdjustSlopeEndScript", "call Slope Down#3 AdjustNow");
        // After AdjustNow, the first point lies 26 steps of (−0.00965, +0.00495) out from (−0.965,
        // 2.545), and the second point stays at (0.965, 1.555).
        Points(downSlope.GetComponent<EdgeCollider2D>(), -0.965f - 26 * 0.00965f, 2.545f + 26 * 0.00495f, 0.965f, 1.555f);
        // AdjustSlopeEndScript removes itself once it has run, so it never stays on the piece.
        Assert.Null(downSlope.GetComponent<AdjustSlopeEndScript>());

        Game.Do("add Stairs Down ConvertStairToSlopeScript", "call Stairs Down ConvertToDownSlope");
        Assert.Equal("Slope Down", stairs.name);
        Assert.Equal("Ground", stairs.tag);
        Assert.Same(Game.Find<LevelCreatorScript>("City Level Creator").slopeImage, stairs.GetComponent<SpriteRenderer>().sprite);
        Assert.False(stairs.GetComponent<EdgeCollider2D>().isTrigger);
        Assert.Null(stairs.GetComponent<ObstacleScript>());

        // On play, a copy of the floors appears with as many children as the original. Each copy
        // sits 6 units lower, is flipped to y −1 and has no edge collider, and AllFloorsScript is
        // removed from the original.
        Game.Do("play");
        Transform copy = GameObject.Find("All Floors - Duplicate").transform;
        Assert.Equal(Floors().childCount, copy.childCount);
        Transform startCopy = copy.GetChild(copy.childCount - 1);
        Assert.Equal(start.transform.position - new Vector3(0, 6, 0), startCopy.position);
        Assert.Equal(new Vector3(1, -1, 0), startCopy.localScale);
        Assert.Null(startCopy.GetComponent<EdgeCollider2D>());
        Assert.Null(Floors().GetComponent<AllFloorsScript>());
    }

    [Fact]
    public void ObstacleCreator_PlacesUnderEnvironmentTaggedWithATriggerBox_CountsDeletesLastAndRefreshes()
    {
        Edit();
        ObstacleCreatorScript creator = Game.Find<ObstacleCreatorScript>("Obstacle Creator");
        // The reset flag is set after the pot is made, so only the railing's position is reset to
        // zero. The counters then read 1 pot, 2 railings and 13 in total.
        Game.Do("set Obstacle Creator positionToCreate 30 0.5", "call Obstacle Creator CreatePotTwo",
            "set Obstacle Creator resetPositionAfterCreation true", "set Obstacle Creator positionToCreate 36 1",
            "call Obstacle Creator CreateHorizontalRailings");
        GameObject rail = (GameObject)creator.lastCreated;
        Assert.Equal("Environment", rail.transform.parent.name);
        Assert.Equal("Obstacle", rail.tag);
        Assert.Equal(new Vector3(36, 1, 0), rail.transform.position);
        Assert.True(rail.GetComponent<BoxCollider2D>().isTrigger);
        Assert.Equal(Vector3.zero, creator.positionToCreate);
        Assert.Equal(new[] { 1, 2, 13 }, new[] { creator.pot2Created, creator.horizontalRailingCreated, creator.totalCreated });

        Game.Do("call Obstacle Creator CreateTree");
        // The tree call added nothing: Environment still holds 13 children, matching totalCreated,
        // and lastCreated is still the railing.
        Assert.Equal(13, GameObject.Find("Environment").transform.childCount);
        Assert.Same(rail, creator.lastCreated);

        Game.Do("call Obstacle Creator DeleteLastCreatedGameObject");
        // The == operator is used because the destroyed railing compares equal to null even though
        // the C# reference is not null.
        Assert.True(rail == null);
        // Deleting moves lastCreated back to the pot and lowers the railing count and the total by
        // one each.
        Assert.Equal("Pot 2(Clone)", creator.lastCreated.name);
        Assert.Equal(new[] { 1, 12 }, new[] { creator.horizontalRailingCreated, creator.totalCreated });
        // As with the floors, the refresh ignores the value set by hand and picks the pot again.
        Game.Do("set Obstacle Creator lastCreated Drum(Clone)", "call Obstacle Creator RefreshLastGameObject");
        Assert.Equal("Pot 2(Clone)", creator.lastCreated.name);
    }

    [Fact]
    public void Environment_RailsGetSolidCollidersAndDieTriggers_EndPointsTheirScript_BusesAndTrucksGround_CarsDrive()
    {
        Edit();
        int roots = Roots();
        Game.Do("set Obstacle Creator positionToCreate 60 -1", "call Obstacle Creator CreateHorizontalRailings");
        GameObject rail = (GameObject)Game.Find<ObstacleCreatorScript>("Obstacle Creator").lastCreated;
        Object.DestroyImmediate(rail.GetComponent<BoxCollider2D>());
        // Three inclined railings, at x 40, 42 and 50. After CreateRailings, the first keeps a
        // solid edge collider, and the second has no edge collider but is tagged "Rail".
        foreach (string place in new[] { "40 0", "42 1", "50 1" })
            Game.Do("set Obstacle Creator positionToCreate " + place, "call Obstacle Creator CreateInclinedRailings");
        Game.Do("set Obstacle Creator positionToCreate 70 0.4", "call Obstacle Creator CreateTruck", "add Truck BusTruckScript",
            "set Obstacle Creator positionToCreate 90 0.2", "call Obstacle Creator CreateEndMarker");
        Game.Do("call Environment CreateRailings");

        Assert.Equal(roots, Roots());
        Assert.Equal("Rail", rail.tag);
        Assert.False(rail.GetComponent<BoxCollider2D>().isTrigger);
        Transform triggers = GameObject.Find("Railing Triggers").transform;
        // Five trigger children. Child 2 is the "die" trigger at (55.5, −1). Children 3 and 4 sit
        // at 38.3 and 48.3, that is 1.7 before the railings at 40 and 50, and each is sized 0.75
        // by 1.
        Assert.Equal(5, triggers.childCount);
        Transform die = triggers.GetChild(2);
        Assert.Equal(new Vector3(55.5f, -1, 0), die.position);
        Assert.Equal("Obstacle", die.tag);
        Assert.True(die.GetComponent<BoxCollider2D>().isTrigger);
        Assert.NotNull(die.GetComponent<ObstacleScript>());
        Near(38.3f, triggers.GetChild(3).position.x);
        Near(48.3f, triggers.GetChild(4).position.x);
        Assert.Equal(new Vector2(0.75f, 1), triggers.GetChild(4).GetComponent<BoxCollider2D>().size);
        Assert.False(Game.Find<EdgeCollider2D>("Inclined Railings").isTrigger);
        Assert.Null(Game.Find<EdgeCollider2D>("Inclined Railings#2"));
        Assert.Equal("Rail", Game.Find<Transform>("Inclined Railings#2").tag);
        Assert.NotNull(Game.Find<EndPointScript>("End Point(Clone)#2"));

        // After 0.1 s of play, the bus and truck are solid ground with their own collider offsets,
        // and the car uses a polygon trigger with ObstacleScript instead of a box collider.
        Game.Do("play", "wait 0.1");
        foreach (string name in new[] { "Bus", "Truck" })
        {
            Assert.Equal("Ground", Game.Find<Transform>(name).tag);
            Assert.False(Game.Find<BoxCollider2D>(name).isTrigger);
            Assert.Equal(new Vector2(name == "Bus" ? 0.5f : -0.4f, 0), Game.Find<BoxCollider2D>(name).offset);
        }
        GameObject car = Game.Find<Transform>("Car(Clone)").gameObject;
        Assert.NotNull(car.GetComponent<CarScript>());
        Assert.Null(car.GetComponent<BoxCollider2D>());
        Assert.True(car.GetComponent<PolygonCollider2D>().isTrigger);
        Assert.NotNull(car.GetComponent<ObstacleScript>());
    }

    [Fact]
    public void WallTextures_OneEveryTenUnitsOfTheStage_UnderOneParent_NudgedByATenth()
    {
        Edit();
        Transform walls = GameObject.Find("All Wall Textures").transform;
        // The nine textures sit at x 0, 10, … 80, each with a "Wall Texture" sprite and a scale x
        // between 0.5 and 2.
        Assert.Equal(9, walls.childCount);
        for (int i = 0; i < 9; i++)
        {
            Transform wall = walls.GetChild(i);
            Assert.Equal(new Vector3(10 * i, 0, 0), wall.position);
            Assert.StartsWith("Wall Texture ", wall.GetComponent<SpriteRenderer>().sprite.name);
            Assert.InRange(wall.localScale.x, 0.5f, 2f);
        }

        // Each nudge moves the texture by 0.1. Texture #2 goes right twice and down once, to
        // (10.2, −0.1); #3 goes left once and up once, to (19.9, 0.1).
        Game.Do("call Wall Texture#2 XPlus", "call Wall Texture#2 XPlus", "call Wall Texture#2 YMinus",
            "call Wall Texture#3 XMinus", "call Wall Texture#3 YPlus");
        Near(10.2f, walls.GetChild(1).position.x);
        Near(-0.1f, walls.GetChild(1).position.y);
        Near(19.9f, walls.GetChild(2).position.x);
        Near(0.1f, walls.GetChild(2).position.y);

        Create("CreateWallStart", "CreateWallMiddle", "CreateWallMiddle", "CreateWallEnd");
        // After the stage is lengthened, the call appends ten textures and keeps the old nine, so
        // there are 19 children. The last one is at x 90 and carries WallTexturePositionScript.
        Game.Do("call Wall Textures Creator CreateWallTexturesNow");
        Assert.Equal(9 + 10, walls.childCount);
        Assert.Equal(new Vector3(90, 0, 0), walls.GetChild(18).position);
        Assert.NotNull(walls.GetChild(18).GetComponent<WallTexturePositionScript>());
    }

    /// <summary>
    /// dx and dy are the new piece's offset from the previous piece, and order is the change in
    /// sorting order. Example rows: a wall start after a down slope steps down 0.99 when unmirrored
    /// but stays level when mirrored, and an up slope after a full wall is flipped to x −1 either
    /// way.
    /// </summary>
    [Theory]
    [InlineData("CreateFullWall", "CreateFullWall", false, 12.5f, 0f, 1f, 1)]
    [InlineData("CreateWallStart", "CreateWallMiddle", false, 2.8f, 0f, 1f, 1)]
    [InlineData("CreateWallMiddle", "CreateWallEnd", true, 2.38f, 0f, -1f, -1)]
    [InlineData("CreateWallEnd", "CreateWallMiddle", false, 2.4f, 0f, 1f, 1)]
    [InlineData("CreateDownSlope", "CreateWallStart", false, 2.15f, -0.99f, 1f, 1)]
    [InlineData("CreateDownSlope", "CreateWallStart", true, 2.15f, 0f, -1f, -1)]
    [InlineData("CreateFullWall", "CreateUpSlope", false, 6.75f, 0.99f, -1f, 1)]
    [InlineData("CreateFullWall", "CreateUpSlope", true, 7.2f, 0.99f, -1f, -1)]
    [InlineData("CreateDownSlope", "CreateDownSlope", true, 1.93f, 0.99f, -1f, -1)]
    [InlineData("CreateWallEnd", "CreateUpStairs", false, 1.7f, 0.99f, -1f, 1)]
    [InlineData("CreateDownStairs", "CreateFullWall", false, 7.2f, -0.99f, 1f, 1)]
    [InlineData("CreateDownStairs", "CreateWallMiddle", true, 2.15f, 0f, -1f, 1)]
    [InlineData("CreateWallMiddle", "CreateDownSlope", true, 2.15f, 0.99f, -1f, 1)]
    [InlineData("CreateDownSlope", "CreateWallEnd", false, 2.15f, -0.99f, 1f, -1)]
    public void Join_StepHeightFacingAndSortOrder_FollowThePreviousSprite(string previous, string create, bool mirror,
        float dx, float dy, float scaleX, int order)
    {
        // Game.Start runs first so that only the two pieces made here follow the level's own end.
        Edit();
        Create(previous);
        GameObject last = Piece(0);
        Game.Do("set City Level Creator mirrorThisCreation " + mirror.ToString().ToLower());
        Create(create);
        Near(last.transform.position.x + dx, Piece(0).transform.position.x);
        Near(last.transform.position.y + dy, Piece(0).transform.position.y);
        Assert.Equal(scaleX, Piece(0).transform.localScale.x);
        Assert.Equal(last.GetComponent<SpriteRenderer>().sortingOrder + order, Piece(0).GetComponent<SpriteRenderer>().sortingOrder);
    }

    /// <summary>
    /// Each pair is a join the creator turns down, either unmirrored or mirrored.
    /// </summary>
    [Theory]
    [InlineData("CreateWallMiddle", "CreateFullWall", false, 0.5f)]
    [InlineData("CreateWallStart", "CreateFullWall", false, 0f)]
    [InlineData("CreateWallMiddle", "CreateWallStart", false, 0f)]
    [InlineData("CreateWallStart", "CreateWallStart", false, 0f)]
    [InlineData("CreateWallEnd", "CreateFullWall", true, 0.5f)]
    public void RefusedJoin_AddsNothing_AndKeepsTheChainAndTheOffset(string previous, string create, bool mirror, float offsetX)
    {
        Edit();
        LevelCreatorScript creator = Game.Find<LevelCreatorScript>("City Level Creator");
        Create(previous);
        int count = Floors().childCount;
        float length = creator.lengthOfStage;
        // The offset is formatted with the invariant culture so the command reads "0.5", never
        // "0,5".
        Game.Do("set City Level Creator mirrorThisCreation " + mirror.ToString().ToLower(),
            "set City Level Creator offset " + offsetX.ToString(System.Globalization.CultureInfo.InvariantCulture) + " 0");
        Create(create);
        Assert.Equal(count, Floors().childCount);
        Assert.Same(Piece(0), creator.lastCreated);
        Assert.Equal(length, creator.lengthOfStage);
        Assert.Equal(new Vector2(offsetX, 0), creator.offset);
    }

    /// <summary>
    /// middle lists the run's middle positions, counted from its first slope: one for an odd run,
    /// two for an even run, whose average gives the trigger's position. For example, 4 slopes with
    /// {1, 2} map to Piece(2) and Piece(1).
    /// </summary>
    [Theory]
    [InlineData("CreateUpSlope", 1, new[] { 0 }, 0.2895f)]
    [InlineData("CreateDownSlope", 2, new[] { 0, 1 }, -2.0265f)]
    [InlineData("CreateDownSlope", 3, new[] { 1 }, -2.9915f)]
    [InlineData("CreateUpSlope", 4, new[] { 1, 2 }, -2.6055f)]
    public void SlopeTrigger_OnePerRun_SitsAtTheRunsMiddlePiece_AndSpansTheRun(string create, int slopes, int[] middle, float firstX)
    {
        Edit();
        for (int i = 0; i < slopes; i++) Create(create);
        Transform triggers = GameObject.Find("Slope Triggers").transform;
        int before = triggers.childCount;
        Game.Do("call All Floors CreateSlopeTriggers");
        // The trigger count goes from before to 2 × before + 1, so the earlier triggers stay and a
        // second set, one longer, is appended after them.
        Assert.Equal(2 * before + 1, triggers.childCount);

        SetEdgeColliderValues trigger = triggers.GetChild(triggers.childCount - 1).GetComponent<SetEdgeColliderValues>();
        Assert.Equal(slopes, trigger.numberOfSlopes);
        Vector3 sum = Vector3.zero;
        for (int i = 0; i < middle.Length; i++)
        {
            Assert.Same(Piece(slopes - 1 - middle[i]), trigger.refferenceGameObjects[i]);
            sum = sum + trigger.refferenceGameObjects[i].transform.position;
        }
        Near(sum.x / middle.Length, trigger.transform.position.x);
        Near(sum.y / middle.Length, trigger.transform.position.y);
        // firstX is the x of the first edge point of the new trigger.
        Near(firstX, trigger.GetComponent<EdgeCollider2D>().points[0].x);
    }

    /// <summary>
    /// Each row names two pieces, whether the second is mirrored, which piece to read (0 is the
    /// later one), which point, and the expected x. Example: after a down slope, a wall start's
    /// point 0 moves from −1.2 in by 3 steps to −1.185.
    /// </summary>
    [Theory]
    [InlineData("CreateDownSlope CreateWallStart", false, 0, 0, -1.2f + 3 * 0.005f)]
    [InlineData("CreateDownSlope CreateWallStart", true, 0, 1, 1.4f - 3 * 0.005f)]
    [InlineData("CreateWallEnd CreateUpSlope", false, 1, 1, 1.2f - 93 * 0.005f)]
    [InlineData("CreateWallEnd CreateDownSlope", false, 1, 1, 1.2f - 3 * 0.005f)]
    [InlineData("CreateUpSlope CreateWallStart", false, 0, 0, -1.2f + 86 * 0.005f + 0.003f)]
    [InlineData("CreateUpSlope CreateWallEnd", true, 0, 1, 1.2f - 43 * 0.005f)]
    public void Trim_StepsTheFloorEndThatMeetsASlope(string pieces, bool mirrorLast, int fromEnd, int point, float x)
    {
        Edit();
        string[] methods = pieces.Split(' ');
        Create(methods[0]);
        Game.Do("set City Level Creator mirrorThisCreation " + mirrorLast.ToString().ToLower());
        Create(methods[1]);
        Game.Do("call All Floors AddCollidersNow", "call All Floors TrimColliders");
        Near(x, Piece(fromEnd).GetComponent<EdgeCollider2D>().points[point].x);
        // Every case also checks that the step used is the piece's EdgeAdjusterScript offsetValue
        // of 0.005.
        Assert.Equal(0.005f, Piece(fromEnd).GetComponent<EdgeAdjusterScript>().offsetValue);
    }
}
