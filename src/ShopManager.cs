/*
 * Runs a heart shop that stays alive across scenes. On start it sizes six price panels, the heart
 * and star counters, a footer and a close button from the size of the panels' parent rect, then
 * shows the saved lives and stars. Static ShowHeartShop finds the shop by tag, springs its panel
 * in and starts the heart animations. Closing shrinks the panel to zero, and a tween callback
 * restores the banner on the play screen. The Clicked handlers halve a price panel's scale, and
 * the Released handlers double it back and start a purchase. PurchaseComplete credits hearts and
 * refreshes whichever screen's counters the main camera holds.
 */
using UnityEngine;
using UnityEngine.Analytics;
using Stores;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class ShopManager : MonoBehaviour {

    /// <summary>
    /// Price panels in layout order: indices 0–2 form the lower row and 3–5 the upper row, left to
    /// right. Each Released handler buys registeredProducts at its own index. A panel's
    /// second-to-last child holds the price Text and its last child the "you get" strip. Panel
    /// names "1" to "100" pick prices and animations.
    /// </summary>
    public GameObject[] USD_Panels;
   

    public GameObject heartPanel, starPanel, footerPanel;

    public GameObject closeButton;

    [HideInInspector]
    public int framesPassed = 0;

    /// <summary>
    /// Appended to every analytics event name here, so events arrive as, for example,
    /// "usd1ClickedAndroid".
    /// </summary>
    static string platform = "Android";

    void Start()
    {
		// Persisting across scene loads lets the static methods find the shop by tag from later
		// scenes.
		DontDestroyOnLoad(gameObject);

        // Layout is computed once here from the canvas size; later size changes are not followed.
        ResizeAllPanels();

        GetHeartAndStars();
    }

    public static void ShowHeartShop()
    {
        // Throws if no object is tagged "Shop". The panel to animate is that object's first child.
        GameObject shop = GameObject.FindGameObjectWithTag("Shop");
        GameObject shopPanelObject = shop.transform.GetChild(0).gameObject;
        // The resting scale is set first because ScaleFrom animates from the given zero scale back
        // to the object's current scale. The panel therefore springs from nothing to 0.9 over half
        // a second.
        shopPanelObject.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        GUITween.ScaleFrom(shopPanelObject,GUITween.Hash
                    (
                        "scale", new Vector3(0f, 0f, 0f),
                        "time", 0.5f,
                        "easetype", GUITween.EaseType.spring
                    )
        );
        // This method is static, so the heart animations run through the instance found by tag.
        shop.GetComponent<ShopManager>().AnimateHeartsOfButtons();
        // The banner stays hidden while the shop is open; ScaledToZero shows it again on the play
        // screen.
        AllAdsManager.HideBanner();
        Analytics.CustomEvent("shopOpened" + platform);
    }

    void Update()
    {
        framesPassed+=1;
    }

    public void GetHeartAndStars()
    {
        // The text sits at child index 1 of each counter panel. Lives default to 10 and stars to 0
        // when nothing is saved, matching the default PurchaseComplete starts from.
        Text heartText = heartPanel.transform.GetChild(1).gameObject.GetComponent<Text>();
        heartText.text = "" + PlayerPrefs.GetInt("TotalLives", 10);
        Text starText = starPanel.transform.GetChild(1).gameObject.GetComponent<Text>();
        starText.text = "" + PlayerPrefs.GetInt("TotalStars", 0);

    }


    public void CloseButtonEvent()
    {
        // Shrinks the first child to zero with ease-in-back over half a second. The tween then
        // calls ScaledToZero by name on this object, so that method's name must stay in step with
        // the string.
        GUITween.ScaleTo(transform.GetChild(0).gameObject,GUITween.Hash
                    (
                        "scale", new Vector3(0f, 0f, 0f),
                        "time", 0.5f,
                        "easetype", GUITween.EaseType.easeInBack,
                        "oncomplete", "ScaledToZero",
                        "oncompletetarget", gameObject
                    )
        );
    }

    public void ScaledToZero()
    {
        
        // The banner returns only when the main camera carries MainCamPlayScreen.
        if (Camera.main.gameObject.GetComponent<MainCamPlayScreen>() != null)
        {
            AllAdsManager.ShowBanner();
        }
        
    }

    public void SetLocalPrice()
    {
        // The loop is fixed at six, so USD_Panels needs at least six entries. Prices are chosen by
        // panel name, not array position. The store controller is read directly, so this must run
        // only after it has been set.
        for (int index = 0; index < 6; index++)
        {
            GameObject USD_Panel = USD_Panels[index];
            // The second-to-last child is the price label, the same one ResizeAllPanels sizes.
            GameObject priceAndCents = USD_Panel.transform.GetChild(USD_Panels[index].transform.childCount - 2).gameObject;

            string pricString = null;
            switch (USD_Panel.name)
            {
                case "1":
                    // Names map to registered products in order: "1"→0, "5"→1, "10"→2, "25"→3,
                    // "50"→4, "100"→5. localizedPriceString is the store's formatted price for the
                    // player's region.
                    pricString = Purchaser.m_StoreController.products.WithID(Purchaser.Instance.registeredProducts[0]).metadata.localizedPriceString;
                    break;
                case "5":
                    pricString = Purchaser.m_StoreController.products.WithID(Purchaser.Instance.registeredProducts[1]).metadata.localizedPriceString;
                    break;
                case "10":
                    pricString = Purchaser.m_StoreController.products.WithID(Purchaser.Instance.registeredProducts[2]).metadata.localizedPriceString;
                    break;
                case "25":
                    pricString = Purchaser.m_StoreController.products.WithID(Purchaser.Instance.registeredProducts[3]).metadata.localizedPriceString;
                    break;
                case "50":
                    pricString = Purchaser.m_StoreController.products.WithID(Purchaser.Instance.registeredProducts[4]).metadata.localizedPriceString;
                    break;
                case "100":
                    pricString = Purchaser.m_StoreController.products.WithID(Purchaser.Instance.registeredProducts[5]).metadata.localizedPriceString;
                    break;
                default:
                    // Any other panel name shows a placeholder instead of a price.
                    pricString = "Loading...";
                    break;
            }

            priceAndCents.GetComponent<Text>().text = pricString;
        }
    }

    /// <summary>
    /// Press and release handlers pair up per panel. A press halves the scale and the release
    /// doubles it back, for example 1 → 0.5 → 1, so each release relies on a prior press to keep
    /// the scale at 1.
    /// </summary>
    public void USD_1_Clicked()
    {
        int index = 0;
        Vector3 scale = new Vector3(USD_Panels[index].transform.localScale.x, USD_Panels[index].transform.localScale.y, USD_Panels[index].transform.localScale.z);
        USD_Panels[index].transform.localScale = scale/2f;
    }

    public void USD_1_Released()
    {
        int index = 0;
        Vector3 scale = new Vector3(USD_Panels[index].transform.localScale.x, USD_Panels[index].transform.localScale.y, USD_Panels[index].transform.localScale.z);
        USD_Panels[index].transform.localScale = scale * 2f;

        // Only the release starts a purchase, using the product at the same index as the panel.
        Purchaser.Instance.BuyProductID(Purchaser.Instance.registeredProducts[0]);
        Analytics.CustomEvent("usd1Clicked" + platform);
    }

    public void USD_5_Clicked()
    {
        int index = 1;
        Vector3 scale = new Vector3(USD_Panels[index].transform.localScale.x, USD_Panels[index].transform.localScale.y, USD_Panels[index].transform.localScale.z);
        USD_Panels[index].transform.localScale = scale / 2f;
    }

    /// <summary>
    /// The index here, and 2–5 in the handlers below, ties the panel's array position to the
    /// product's position in registeredProducts.
    /// </summary>
    public void USD_5_Released()
    {
        int index = 1;
        Vector3 scale = new Vector3(USD_Panels[index].transform.localScale.x, USD_Panels[index].transform.localScale.y, USD_Panels[index].transform.localScale.z);
        USD_Panels[index].transform.localScale = scale * 2f;

        Purchaser.Instance.BuyProductID(Purchaser.Instance.registeredProducts[1]);
        Analytics.CustomEvent("usd5Clicked" + platform);
    }

    public void USD_10_Clicked()
    {
        int index = 2;
        Vector3 scale = new Vector3(USD_Panels[index].transform.localScale.x, USD_Panels[index].transform.localScale.y, USD_Panels[index].transform.localScale.z);
        USD_Panels[index].transform.localScale = scale / 2f;
    }

    public void USD_10_Released()
    {
        int index = 2;
        Vector3 scale = new Vector3(USD_Panels[index].transform.localScale.x, USD_Panels[index].transform.localScale.y, USD_Panels[index].transform.localScale.z);
        USD_Panels[index].transform.localScale = scale * 2f;

        Purchaser.Instance.BuyProductID(Purchaser.Instance.registeredProducts[2]);
        Analytics.CustomEvent("usd10Clicked" + platform);
    }

    public void USD_25_Clicked()
    {
        int index = 3;
        Vector3 scale = new Vector3(USD_Panels[index].transform.localScale.x, USD_Panels[index].transform.localScale.y, USD_Panels[index].transform.localScale.z);
        USD_Panels[index].transform.localScale = scale / 2f;
    }

    public void USD_25_Released()
    {
        int index = 3;
        Vector3 scale = new Vector3(USD_Panels[index].transform.localScale.x, USD_Panels[index].transform.localScale.y, USD_Panels[index].transform.localScale.z);
        USD_Panels[index].transform.localScale = scale * 2f;

        Purchaser.Instance.BuyProductID(Purchaser.Instance.registeredProducts[3]);
        Analytics.CustomEvent("usd25Clicked" + platform);
    }

    public void USD_50_Clicked()
    {
        int index = 4;
        Vector3 scale = new Vector3(USD_Panels[index].transform.localScale.x, USD_Panels[index].transform.localScale.y, USD_Panels[index].transform.localScale.z);
        USD_Panels[index].transform.localScale = scale / 2f;
    }

    public void USD_50_Released()
    {
        int index = 4;
        Vector3 scale = new Vector3(USD_Panels[index].transform.localScale.x, USD_Panels[index].transform.localScale.y, USD_Panels[index].transform.localScale.z);
        USD_Panels[index].transform.localScale = scale * 2f;

        Purchaser.Instance.BuyProductID(Purchaser.Instance.registeredProducts[4]);
        Analytics.CustomEvent("usd50Clicked" + platform);
    }

    public void USD_100_Clicked()
    {
        int index = 5;
        Vector3 scale = new Vector3(USD_Panels[index].transform.localScale.x, USD_Panels[index].transform.localScale.y, USD_Panels[index].transform.localScale.z);
        USD_Panels[index].transform.localScale = scale / 2f;
    }

    public void USD_100_Released()
    {
        int index = 5;
        Vector3 scale = new Vector3(USD_Panels[index].transform.localScale.x, USD_Panels[index].transform.localScale.y, USD_Panels[index].transform.localScale.z);
        USD_Panels[index].transform.localScale = scale * 2f;

        Purchaser.Instance.BuyProductID(Purchaser.Instance.registeredProducts[5]);
        Analytics.CustomEvent("usd100Clicked" + platform);
    }

    /// <summary>
    /// Adds the hearts for the bought pack to the saved lives and shows a success dialog. It then
    /// stores ads as removed and refreshes the counters on the shop and on the active screen.
    /// </summary>
    public void PurchaseComplete(string productIdentifier)
    {
        // Starts from the same default of 10 that GetHeartAndStars shows, so buying the smallest
        // pack on a fresh save stores 50.
        int totalLives = PlayerPrefs.GetInt("TotalLives", 10);
        switch (productIdentifier)
        {
            case "skater_smallest_pack":

                totalLives += 40;
                DialogManager.CreateDialogBox("Success.!", "Your purchase was successful. You have received 40 Hearts.\n\nAds are also removed.");
                break;
            case "skater_smaller_pack":

                totalLives += 210;
                DialogManager.CreateDialogBox("Success.!", "Your purchase was successful. You have received 210 Hearts.\n\nAds are also removed.");
                break;
            case "skater_small_pack":

                totalLives += 440;
                DialogManager.CreateDialogBox("Success.!", "Your purchase was successful. You have received 440 Hearts.\n\nAds are also removed.");
                break;
            case "skater_big_pack":

                totalLives += 1150;
                DialogManager.CreateDialogBox("Success.!", "Your purchase was successful. You have received 1150 Hearts.\n\nAds are also removed.");
                break;
            case "skater_bigger_pack":

                totalLives += 2400;
                DialogManager.CreateDialogBox("Success.!", "Your purchase was successful. You have received 2400 Hearts.\n\nAds are also removed.");
                break;
            case "skater_biggest_pack":

                totalLives += 5000;
                DialogManager.CreateDialogBox("Success.!", "Your purchase was successful. You have received 5000 Hearts.\n\nAds are also removed.");
                break;
            // An unrecognised identifier adds no hearts and opens no dialog.
            default:
                break;
        }

        // Saved before the refreshes below, because each GetHeartAndStars reads PlayerPrefs.
        PlayerPrefs.SetInt("TotalLives", totalLives);
        PlayerPrefs.SetInt("AdsRemoved", 1);

        GetHeartAndStars();

        // Only the first of these four screen controllers found on the main camera, in this order,
        // is refreshed. The log line runs when none is present.
        if (Camera.main.GetComponent<MainCamStartScene>() != null)
        {
            Camera.main.GetComponent<MainCamStartScene>().GetHeartAndStars();
        }
        else if (Camera.main.GetComponent<MainCamWorldSelect>() != null)
        {
            Camera.main.GetComponent<MainCamWorldSelect>().GetHeartAndStars();
        }
        else if (Camera.main.GetComponent<LevelSelect>() != null)
        {
            Camera.main.GetComponent<LevelSelect>().GetHeartAndStars();
        }
        else if (Camera.main.GetComponent<MainCamPlayScreen>() != null)
        {
            Camera.main.GetComponent<MainCamPlayScreen>().GetHeartAndStars();

            // With the fail panel showing, the save-me and skip buttons are re-checked after the
            // lives change.
            if (Camera.main.GetComponent<MainCamPlayScreen>().failPanel.activeSelf)
            {
                Camera.main.GetComponent<MainCamPlayScreen>().CheckAndEnableSaveMeButton();
                Camera.main.GetComponent<MainCamPlayScreen>().CheckAndEnableSkipLevelButton();
            }
        }
        else
        {
            Debug.Log("Store temporarily disabled");
        }
        
    }

    /// <summary>
    /// Refreshes the counters first. Panels "1" to "25" get their animation component once and are
    /// left alone on later openings. For "50" and "100", an existing component has its main and
    /// small heart animations replayed each time.
    /// </summary>
    void AnimateHeartsOfButtons()
    {
        GetHeartAndStars();

        for (int i = 0; i < USD_Panels.Length; i++)
        {
            GameObject usdPanel = USD_Panels[i];
            switch (usdPanel.name)
            {
                case "1":

                    if (usdPanel.GetComponent<USD_Animation1>() == null)
                    {
                        usdPanel.AddComponent<USD_Animation1>();
                    }

                    break;
                case "5":

                    if (usdPanel.GetComponent<USD_Animation5>() == null)
                    {
                        usdPanel.AddComponent<USD_Animation5>();
                    }

                    break;
                case "10":

                    if (usdPanel.GetComponent<USD_Animation10>() == null)
                    {
                        usdPanel.AddComponent<USD_Animation10>();
                    }

                    break;
                case "25":

                    if (usdPanel.GetComponent<USD_Animation25>() == null)
                    {
                        usdPanel.AddComponent<USD_Animation25>();
                    }


                    break;
                case "50":

                    if (usdPanel.GetComponent<USD_Animation50>() == null)
                    {
                        usdPanel.AddComponent<USD_Animation50>();
                    }
                    else
                    {
                        usdPanel.GetComponent<USD_Animation50>().AnimateMainHeart();
                        usdPanel.GetComponent<USD_Animation50>().AnimateSmallHearts();
                    }

                    break;
                case "100":

                    if (usdPanel.GetComponent<USD_Animation100>() == null)
                    {
                        usdPanel.AddComponent<USD_Animation100>();
                    }
                    else
                    {
                        usdPanel.GetComponent<USD_Animation100>().AnimateMainHeart();
                        usdPanel.GetComponent<USD_Animation100>().AnimateSmallHearts();
                    }

                    break;
            }
        }
    }

    /// <summary>
    /// Everything below is sized from the rect of the price panels' parent, so the layout scales
    /// with that rect. It needs USD_Panels[0] to exist and the row order described at USD_Panels.
    /// </summary>
    void ResizeAllPanels()
    {
        RectTransform rt = null;

        float cameraSizeX, cameraSizeY;
        // Shadow offset shared by all the text shadows. The loop overwrites it for each panel, so
        // the counters and close button use the last panel's value.
        float panelCurrentResolutionFontSize = 2f;

        cameraSizeY = USD_Panels[0].transform.parent.gameObject.GetComponent<RectTransform>().rect.height;
        cameraSizeX = USD_Panels[0].transform.parent.gameObject.GetComponent<RectTransform>().rect.width;


        for (int index = 0; index < USD_Panels.Length; index++)
        {
            rt = USD_Panels[index].GetComponent<RectTransform>();

            float panelToScreenSizeRatioX = 0.3f; //sizetScreenX * 0.3 = panelSize
            float panelToScreenSizeRatioY = 7f / 20f; //sizetScreenY * (7/20) = panelSize
            float panelToScreenMarginRatioX = 6f / 19f; //distance of  middle of x axis of panel
            float panelToScreenMarginRatioY = 5f / 16f; //distance of top or bottom of y axis of panel


            float xSizeOfPanel, ySizeOfPanel, xOfPanel, yOfPanel;

            // For a 1000×600 parent, each panel is 300×210, with offsets of about 315.8 across and
            // 187.5 up or down.
            xSizeOfPanel = cameraSizeX * panelToScreenSizeRatioX;
            ySizeOfPanel = cameraSizeY * panelToScreenSizeRatioY;

            xOfPanel = cameraSizeX * panelToScreenMarginRatioX;
            yOfPanel = cameraSizeY * panelToScreenMarginRatioY;

            // Indices 0–2 sit below centre and 3–5 above. Within a row, x is multiplied by −1, 0
            // or 1 for left, centre or right. In the example, index 0 lands at (−315.8, −187.5)
            // and index 4 at (0, 187.5). Indices past 5 keep the positive x.
            if (index >= 0 && index < 3)
            {
                yOfPanel *= -1;

                switch (index)
                {
                    case 0:
                        xOfPanel = xOfPanel * -1f;
                        break;

                    case 1:
                        xOfPanel = xOfPanel * 0f;
                        break;

                    case 2:
                        xOfPanel = xOfPanel * 1f;
                        break;
                }
            }
            else
            {
                yOfPanel *= 1;

                switch (index)
                {
                    case 3:
                        xOfPanel = xOfPanel * -1f;
                        break;

                    case 4:
                        xOfPanel = xOfPanel * 0f;
                        break;

                    case 5:
                        xOfPanel = xOfPanel * 1f;
                        break;
                }
            }

            rt.sizeDelta = new Vector2(xSizeOfPanel, ySizeOfPanel);
            rt.anchoredPosition = new Vector2(xOfPanel, yOfPanel);

            GameObject priceAndCents = USD_Panels[index].transform.GetChild(USD_Panels[index].transform.childCount - 2).gameObject;

            // The price font is 3/14 of the panel height (45 for a 210-high panel), and the label
            // is raised by half that size.
            float fontSizeOfPrice = ySizeOfPanel / (14f/3f);
            priceAndCents.GetComponent<Text>().fontSize = (int)fontSizeOfPrice;
            priceAndCents.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, fontSizeOfPrice/2);

            GameObject youGet = USD_Panels[index].transform.GetChild(USD_Panels[index].transform.childCount - 1).gameObject;

            // The "you get" strip spans the panel width at 13/56 of its height (48.75 in the
            // example) and is lowered by half its own height.
            float sizeYOFYouGet = ySizeOfPanel * (13f/56f);
            youGet.GetComponent<RectTransform>().sizeDelta = new Vector2(xSizeOfPanel, sizeYOFYouGet);
            youGet.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -1 * sizeYOFYouGet/2);

            GameObject youGetText = youGet.transform.GetChild(0).gameObject;
            // Blends panel width and strip height, then halves: (300·10/107 + 48.75·8/13)/2 ≈ 29
            // in the example.
            float fontSizeYouGetText = xSizeOfPanel* (10f / 107f) + sizeYOFYouGet * (8f / 13f);
            fontSizeYouGetText /= 2;
            youGetText.GetComponent<Text>().fontSize = (int)fontSizeYouGetText;

            // Grows with the strip, about 2 units for a 48.75-high strip, and is applied to the
            // right and downward.
            panelCurrentResolutionFontSize = sizeYOFYouGet/24f;
            youGetText.GetComponent<Shadow>().effectDistance = new Vector2(panelCurrentResolutionFontSize, -1 * panelCurrentResolutionFontSize);
            priceAndCents.GetComponent<Shadow>().effectDistance  = new Vector2(panelCurrentResolutionFontSize, -1 * panelCurrentResolutionFontSize);
        }

        //resizing toppanel means heart and star panel
        float heightOfHeartPanel          = cameraSizeY / (80f/7f); 
        // Counter panels are 7/80 of the height tall and four times as wide: 52.5×210 in the
        // example. Hearts sit at x = 1000/3.56 ≈ 280.9 and stars at the mirrored x, both 37.5
        // below their anchor.
        float widthOfHeartPanel           = heightOfHeartPanel * (4f);
        float xPositionOfHeartPanel       = cameraSizeX / 3.56f;
        float yPositionOfHeartPaneAndStar = cameraSizeY / (-16f);

        heartPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(widthOfHeartPanel, heightOfHeartPanel);
        heartPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(xPositionOfHeartPanel, yPositionOfHeartPaneAndStar);
        // The icon scale and font follow the width relative to 280: 0.6·210/280 = 0.45, giving
        // font size 54.
        float scaleFactor = 0.6f * (widthOfHeartPanel / 280);
        heartPanel.transform.GetChild(0).transform.localScale    = new Vector3(scaleFactor, scaleFactor, scaleFactor);
        heartPanel.transform.GetChild(1).gameObject.GetComponent<Text>().fontSize = (int)(scaleFactor*120f);
        heartPanel.transform.GetChild(1).gameObject.GetComponent<Shadow>().effectDistance = new Vector2(panelCurrentResolutionFontSize, -1 * panelCurrentResolutionFontSize);

        float heightOfStarPanel          = cameraSizeY / (80f/7f);
        float widthOfStarPanel           = heightOfStarPanel * (4f);
        float xPositionOfStarPanel       = -1f* cameraSizeX / 3.56f;

        
        starPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(widthOfStarPanel, heightOfStarPanel);
        starPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(xPositionOfStarPanel, yPositionOfHeartPaneAndStar);
        scaleFactor = 0.6f * (widthOfStarPanel / 280);
        // The star icon gets twice the heart icon's scale, 0.9 in the example.
        starPanel.transform.GetChild(0).transform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor)*2f;
        starPanel.transform.GetChild(1).gameObject.GetComponent<Text>().fontSize = (int)(scaleFactor * 120f);
        starPanel.transform.GetChild(1).gameObject.GetComponent<Shadow>().effectDistance = new Vector2(panelCurrentResolutionFontSize, -1 * panelCurrentResolutionFontSize);

        // The footer font and the close button's side are both a tenth of the height, 60 in the
        // example. The footer is raised by half its font size; the button stays at its anchor.
        float fontSizeOfFooterPanel = cameraSizeY / (40f/4f);
        footerPanel.GetComponent<Text>().fontSize = (int)fontSizeOfFooterPanel;
        float xOfFooterPanel = 0f;
        float yOfFooterPanel = fontSizeOfFooterPanel/2;
        footerPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(xOfFooterPanel, yOfFooterPanel);

        float heightOfCloseButton = cameraSizeY / (40f / 4f);
        float widthOfCloseButton = heightOfCloseButton;
        float xOfCloseButton = 0f;
        float yOfCloseButton = 0f;

        closeButton.GetComponent<RectTransform>().sizeDelta    = new Vector2(widthOfCloseButton, heightOfCloseButton);
        closeButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(xOfCloseButton, yOfCloseButton);

        // The close label's font is 4/5 of the button height, 48 in the example.
        float fontSizeOfCloseButton = heightOfCloseButton * (4f / 5f);
        closeButton.transform.GetChild(0).gameObject.GetComponent<Text>().fontSize = (int)fontSizeOfCloseButton;
        closeButton.transform.GetChild(0).gameObject.GetComponent<Shadow>().effectDistance = new Vector2(panelCurrentResolutionFontSize, -1 * panelCurrentResolutionFontSize);
    }

    /// <summary>
    /// The static wrappers below forward to the SocialManager singleton, so its Awake must already
    /// have run.
    /// </summary>
    public static void ShowSuperstarLeaderboard()
    {
        SocialManager.Instance.ShowLeaderBoardsUI();
    }

    public static void ReportStarsToLeaderboard()
    {
        int totalStars = PlayerPrefs.GetInt("TotalStars", 0);
        // Sends the saved star total, 0 if none, to a fixed leaderboard id. SocialManager skips
        // the report unless sign-in succeeded.
        SocialManager.Instance.ReportScorToLeaderboard("superstar_leaderboard", totalStars);
    }

    public static void UnlockAchievement(int achievemnetIndexFromSocialManagerArray)
    {
        // The index addresses SocialManager's Android achievement list.
        SocialManager.Instance.UnloackAchievement(achievemnetIndexFromSocialManagerArray);
    }
}
