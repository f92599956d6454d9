using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class LevelBoxScript : MonoBehaviour {

    //Locked level image
    public Sprite lockedLevelImage;

	// Use this for initialization
	void Start () {

        //Scale down box for wide screens
        if ((float)Screen.width / (float)Screen.height > 1.65f)
        {
            transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
        }
        else
        {
            transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
        }

        //Check lock
        switch (SceneManager.GetActiveScene().name)
        {
            //CITY
            case "City_Level_Select":
                CityCheckLock();
                break;
            //FOREST
            case "Forest_Level_Select":
                ForestCheckLock();
                break;
            //DESERT
            case "Desert_Level_Select":
                DesertCheckLock();
                break;
            default:
                Debug.Log("Scene is invalid");
                break;
        }

        //Add click listeners
        AddClickListeners();

	}

    void AddClickListeners()
    {
        //Adding an Event Trigger UI component to GameObject, via script
        EventTrigger trigger = gameObject.AddComponent<EventTrigger>();

        //Adding trigger for click
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((eventData) => { LevelBoxClicked(); });
        trigger.triggers.Add(entry);

        //Adding trigger for released
        EventTrigger.Entry entry2 = new EventTrigger.Entry();
        entry2.eventID = EventTriggerType.PointerUp;
        entry2.callback.AddListener((eventData) => { LevelBoxReleased(); });
        trigger.triggers.Add(entry2);
    }

    public void LevelBoxClicked() 
    {
        // Halving on press and doubling on release restores the scale only when each PointerDown
        // is matched by one PointerUp on this tile; a pulsing tile is also being scaled by the
        // tween at the same time.
        transform.localScale = transform.localScale / 2f;
        SoundManager.PlayButtonClickSound();
    }

    public void LevelBoxReleased() 
    {
        transform.localScale = transform.localScale * 2f;

        if (GetComponent<Image>().sprite != lockedLevelImage)
        {
            // The banner is shown before the fade starts so it is up while the level loads.
            AllAdsManager.ShowBanner();
            //Load scene
            SimpleSceneFader.ChangeSceneWithFade(SceneManager.GetActiveScene().name.Replace("Select", "") + gameObject.name);
        }
        else
        {
            Debug.Log("Please complete last level to unlock this level.!");
        }

    }

    void CityCheckLock()
    {
        //Check if first level
        if (gameObject.name == "1")
        {
            //Unlock first level
            PlayerPrefs.SetInt("City1Unlocked", 1);
        }

        // Keys are built from the world and the tile name, e.g. tile "3" reads "City3Unlocked";
        // any value other than 1 counts as locked.
        if (PlayerPrefs.GetInt("City" + (gameObject.name) + "Unlocked", 0) == 1)
        {
            //Level is unlocked, check achievements
            if (PlayerPrefs.GetInt("City" + (gameObject.name) + "AllStars", 0) != 1)
            {
                //Hide star icon
                transform.GetChild(0).gameObject.SetActive(false);
            }

            if (PlayerPrefs.GetInt("City" + (gameObject.name) + "AllTrophies", 0) != 1)
            {
                //Hide trophy icon
                transform.GetChild(1).gameObject.SetActive(false);
            }

            if (PlayerPrefs.GetInt("City" + (gameObject.name) + "NoSlam", 0) != 1)
            {
                //Hide touch icon
                transform.GetChild(2).gameObject.SetActive(false);
            }

            // int.Parse throws if the tile's name is not an integer, so tiles must be named "1",
            // "2", and so on.
            int level = int.Parse(gameObject.name);

            //Check if next level is not unlocked, animate this one for attract
            if (PlayerPrefs.GetInt("City" + (level + 1) + "Unlocked", 0) == 0)
            {
                //Do animation
                Vector3 bigScale = transform.localScale + transform.localScale / 7.5f;
                // ScaleFrom starts at bigScale (one 7.5th larger, e.g. 0.4 becomes about 0.453)
                // and eases back to the current scale, ping-ponging every 2 seconds.
                Hashtable ht = GUITween.Hash("scale", bigScale, "time", 2f, "looptype", GUITween.LoopType.pingPong, "easetype", GUITween.EaseType.spring, "islocal", true);
                GUITween.ScaleFrom(gameObject, ht);
            }
        }
        else //Level not unlocked, use lock image
        {
            //Set locked image
            this.GetComponent<Image>().sprite = lockedLevelImage;
            //Hide all icons
            for (int child = 0; child < 3; child++)
            {
                transform.GetChild(child).gameObject.SetActive(false);
            }
        }
    }

    void ForestCheckLock()
    {
        //Check if first level
        if (gameObject.name == "1")
        {
            //Unlock first level
            PlayerPrefs.SetInt("Forest1Unlocked", 1);
        }

        if (PlayerPrefs.GetInt("Forest" + (gameObject.name) + "Unlocked", 0) == 1)
        {
            //Level is unlocked, check achievements
            if (PlayerPrefs.GetInt("Forest" + (gameObject.name) + "AllStars", 0) != 1)
            {
                //Hide star icon
                transform.GetChild(0).gameObject.SetActive(false);
            }

            if (PlayerPrefs.GetInt("Forest" + (gameObject.name) + "AllTrophies", 0) != 1)
            {
                //Hide trophy icon
                transform.GetChild(1).gameObject.SetActive(false);
            }

            if (PlayerPrefs.GetInt("Forest" + (gameObject.name) + "NoSlam", 0) != 1)
            {
                //Hide touch icon
                transform.GetChild(2).gameObject.SetActive(false);
            }

            int level = int.Parse(gameObject.name);

            //Check if next level is not unlocked, animate this one for attract
            if (PlayerPrefs.GetInt("Forest" + (level + 1) + "Unlocked", 0) == 0)
            {
                //Do animation
                Vector3 bigScale = transform.localScale + transform.localScale / 7.5f;
                Hashtable ht = GUITween.Hash("scale", bigScale, "time", 2f, "looptype", GUITween.LoopType.pingPong, "easetype", GUITween.EaseType.spring, "islocal", true);
                GUITween.ScaleFrom(gameObject, ht);
            }
        }
        else //Level not unlocked, use lock image
        {
            //Set locked image
            this.GetComponent<Image>().sprite = lockedLevelImage;
            //Hide all icons
            for (int child = 0; child < 3; child++)
            {
                transform.GetChild(child).gameObject.SetActive(false);
            }
        }
    }

    void DesertCheckLock()
    {
        //Check if first level
        if (gameObject.name == "1")
        {
            //Unlock first level
            PlayerPrefs.SetInt("Desert1Unlocked", 1);
        }

        if (PlayerPrefs.GetInt("Desert" + (gameObject.name) + "Unlocked", 0) == 1)
        {
            //Level is unlocked, check achievements
            if (PlayerPrefs.GetInt("Desert" + (gameObject.name) + "AllStars", 0) != 1)
            {
                //Hide star icon
                transform.GetChild(0).gameObject.SetActive(false);
            }

            if (PlayerPrefs.GetInt("Desert" + (gameObject.name) + "AllTrophies", 0) != 1)
            {
                //Hide trophy icon
                transform.GetChild(1).gameObject.SetActive(false);
            }

            if (PlayerPrefs.GetInt("Desert" + (gameObject.name) + "NoSlam", 0) != 1)
            {
                //Hide touch icon
                transform.GetChild(2).gameObject.SetActive(false);
            }

            int level = int.Parse(gameObject.name);

            //Check if next level is not unlocked, animate this one for attract
            if (PlayerPrefs.GetInt("Desert" + (level + 1) + "Unlocked", 0) == 0)
            {
                //Do animation
                Vector3 bigScale = transform.localScale + transform.localScale / 7.5f;
                Hashtable ht = GUITween.Hash("scale", bigScale, "time", 2f, "looptype", GUITween.LoopType.pingPong, "easetype", GUITween.EaseType.spring, "islocal", true);
                GUITween.ScaleFrom(gameObject, ht);
            }
        }
        else //Level not unlocked, use lock image
        {
            //Set locked image
            this.GetComponent<Image>().sprite = lockedLevelImage;
            //Hide all icons
            for (int child = 0; child < 3; child++)
            {
                transform.GetChild(child).gameObject.SetActive(false);
            }
        }
    }
}
