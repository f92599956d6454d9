/*
 * Builds the world-select and level-select screens. Each one gets a main camera that carries the
 * screen's script, a 1280×720 GUI, next and previous arrows, heart and star counters, and a
 * heart-shop button, with the script's fields pointing at the objects made here. World select lays
 * out four scaled cards. Level select lays out thirty tiles inside one container wider than the
 * screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>World select and the three level selects.</summary>
public static partial class Scenes
{
    static void WorldSelect()
    {
        GameObject background = Node("Background", null);
        background.AddComponent<SpriteRenderer>().sprite = Art("City Background", 16, 9);
        WS_Background bg = background.AddComponent<WS_Background>();
        // The renderer shows the city art first, and the script holds all three world backgrounds.
        bg.city_bg = Art("City Background", 16, 9);
        bg.forest_bg = Art("Forest Background", 16, 9);
        bg.desert_bg = Art("Desert Background", 16, 9);
        background.AddComponent<FitSpriteToScreen>();

        GameObject cam = MainCamera();
        GameObject gui = UI("World Select GUI", null, 0, 0, 1280, 720);
        MainCamWorldSelect select = cam.AddComponent<MainCamWorldSelect>();
        select.nextBtn = ButtonObject("Next", gui.transform, 550, 0);
        // The previous button is handed over only as its Image. Back and previous art are passed
        // to the script separately.
        select.prevBtnObjImageComponent = ButtonObject("Previous", gui.transform, -550, 0).GetComponent<Image>();
        select.backImage = Art("Back");
        select.previousImage = Art("Previous");
        select.blackDot = Picture("Black Dot", gui.transform, -60, -320);
        select.heartPanel = Counter("Hearts Counter", gui.transform, "Hearts");
        select.starPanel = Counter("Stars Counter", gui.transform, "Stars");
        ButtonObject("Heart Shop", gui.transform, 500, 300);

        // Cards 400 apart, each a step smaller away from the centre; the stats Text sits at child
        // 1, then child 0, and the forest and desert cards' locks at child 2.
        string[] names = { "City", "Forest", "Desert", "More" };
        // Card positions and scales run City x 0 scale 0.5, Forest 400 and 0.3, Desert 800 and
        // 0.225, More 1200 and 0.16875.
        float[] scales = { 0.5f, 0.3f, 0.225f, 0.16875f };
        select.allLevelDemos = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Each card's picture is child 0, then Stats, then a lock on the forest and desert
            // cards only.
            GameObject card = Picture(names[i], gui.transform, 400 * i, 0);
            card.transform.localScale = new Vector3(scales[i], scales[i], scales[i]);
            Picture(names[i] + " Picture", card.transform);
            Label(names[i] + " Stats", UI("Stats", card.transform).transform, names[i] == "More" ? "MORE GAMES" : "LOCKED");
            if (i == 1 || i == 2) Picture(names[i] + " Lock", card.transform);
            select.allLevelDemos[i] = card;
        }
    }

    /// <summary>Thirty tiles named "1" to "30", two pages of fifteen 800 apart.</summary>
    static void LevelSelectScene()
    {
        GameObject cam = MainCamera();
        GameObject gui = UI("Level Select GUI", null, 0, 0, 1280, 720);
        LevelSelect select = cam.AddComponent<LevelSelect>();
        // The container is 1600 wide, so it holds both 800-apart pages of tiles.
        select.allLevels = UI("All Levels", gui.transform, 0, 0, 1600, 720);
        select.blackDot = Picture("Black Dot", gui.transform, -20, -320);
        select.nextBtn = ButtonObject("Next", gui.transform, 550, 0);
        select.prevBtnObjImageComponent = ButtonObject("Previous", gui.transform, -550, 0).GetComponent<Image>();
        select.backImage = Art("Back");
        select.previousImage = Art("Previous");
        select.heartPanel = Counter("Hearts Counter", gui.transform, "Hearts");
        select.starPanel = Counter("Stars Counter", gui.transform, "Stars");
        ButtonObject("Heart Shop", gui.transform, 500, 300);

        for (int level = 1; level <= 30; level++)
        {
            // Example: level 23 gives index 22, page 1, row 7 / 5 = 1, column 2, so x = 800 and y
            // = 0. Level 1 gives x = -300 and y = 150.
            int index = level - 1, page = index / 15, row = index % 15 / 5, column = index % 5;
            GameObject tile = UI(level.ToString(), select.allLevels.transform, page * 800 + (column - 2) * 150, 150 - row * 150);
            // Tiles start with the open sprite. Program counts a tile as locked only when its
            // sprite equals lockedLevelImage.
            tile.AddComponent<Image>().sprite = Art("Level Tile");
            // Star, trophy and no-slam icons are children 0 to 2, which Program's tile text reads
            // by index.
            Picture("Star Icon", tile.transform);
            Picture("Trophy Icon", tile.transform);
            Picture("No Slam Icon", tile.transform);
            tile.AddComponent<LevelBoxScript>().lockedLevelImage = Art("Locked Tile");
        }
    }
}
