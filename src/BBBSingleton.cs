/*
 * Persistent object that holds game-wide settings and progress in static fields and loads and
 * saves them with PlayerPrefs. Awake keeps the first instance across scene loads and destroys
 * later copies. Start initializes the Soomla store and applies the audio settings through the
 * BBBAudioManager on the same object. The change methods update a static field and then write all
 * five saved settings through setSaveData. characterPurchaseChecker counts down rentCounter for
 * characters 4 to 6. Once the counter runs out and the item isn't owned, it falls back to base
 * characters 1 to 3.
 */
using UnityEngine;
using Soomla.Store.Example;

public class BBBSingleton : MonoBehaviour
{
	static BBBSingleton _instance;

    /// <summary>
    /// Precondition: a BBBSingleton must be in the scene on first access, because the lookup result
    /// is dereferenced right away.
    /// </summary>
    public static BBBSingleton instance
    {
        get
        {
            //If _instance hasn't been set yet, we grab it from the scene!
            //This will only happen the first time this reference is used.
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<BBBSingleton>();
                DontDestroyOnLoad(_instance.gameObject);
            }
                

            return _instance;
        }
    }

    /// <summary>
    /// A value of 1 means muted, as read by checkAudioSetting and toggled by changeSound and
    /// changeMusic.
    /// </summary>
    public static int muteSound;
    public static int muteMusic;

    /// <summary>
    /// Character numbers start at 1, and other classes index their arrays with chosenChar - 1.
    /// </summary>
    public static int chosenChar = 1;
    public static int controlType = 1;

    public static int currentChapter = 1;

    public static int retryCount = 1;

    public static int enemyKilled1;
    public static int enemyKilled2;
    public static int enemyKilled3;

    public static int highScored1;
    public static int highScored2;
    public static int highScored3;

    public static int levelPlayed;

    /// <summary>
    /// Remaining uses of a rented character. CharacterSelector lets characters 4 to 6 be picked
    /// while it is above 0.
    /// </summary>
    public static int rentCounter;

    void Awake()
    {
        //If _instance hasn't been set yet, we grab it from the scene!
        //This will only happen the first time this reference is used.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
            // Saved settings load once, only for the first instance, so duplicates in later scenes
            // don't reread them.
            getSaveData();
        }
        else if (this != _instance)
            //If _instance has already been set, and it isn't us, we destroy this instance!
            Destroy(this.gameObject);

    }

    void Start()
    {
        Soomla.Store.SoomlaStore.Initialize(new MuffinRushAssets());

        GetComponent<BBBAudioManager>().checkAudioSetting();
    }

    public static float GlobalBallSpeed = 1.5f;

    public static void adjustCurrency(int adjustCount)
    {
        
    }

    public static void getSaveData()
    {
        muteSound = PlayerPrefs.GetInt("muteSound", 0);
        muteMusic = PlayerPrefs.GetInt("muteMusic", 0);
        chosenChar = PlayerPrefs.GetInt("chosenChar", 1);

        // A stored 0 is raised to 1 so that chosenChar - 1 stays a valid index.
        if (chosenChar == 0)
        {
            chosenChar = 1;
        }
        
        controlType = PlayerPrefs.GetInt("controlType", 1);
        currentChapter = PlayerPrefs.GetInt("currentChapter", 1);
    }

    /// <summary>
    /// Writes defaults to PlayerPrefs only; the static fields keep their values until getSaveData
    /// runs again.
    /// </summary>
    public static void resetData()
    {
        PlayerPrefs.SetInt("muteSound", 0);
        PlayerPrefs.SetInt("muteMusic", 0);
        PlayerPrefs.SetInt("chosenChar", 1);

        PlayerPrefs.SetInt("controlType", 1);
        PlayerPrefs.SetInt("currentChapter", 1);
    }

    /// <summary>
    /// Every call writes all five settings, whichever one changed.
    /// </summary>
    public static void setSaveData()
    {

        PlayerPrefs.SetInt("muteSound", muteSound);
        PlayerPrefs.SetInt("muteMusic", muteMusic);
        PlayerPrefs.SetInt("chosenChar", chosenChar);

        PlayerPrefs.SetInt("controlType", controlType);
        PlayerPrefs.SetInt("currentChapter", currentChapter);
    }

    public int lastLevelStar = 1;
    public int baseCocoaCount = 5;

    /// <summary>
    /// scoreType 1 to 3 selects highScore1 to highScore3, and other values are ignored. A score is
    /// stored only if it is strictly greater, so a stored 120 stays when 120 is scored again.
    /// </summary>
    public static void checkHighScore(int scoreType, int scoreValue)
    {
        switch (scoreType)
        {
            case 1:
                if (scoreValue > PlayerPrefs.GetInt("highScore1", 0))
                {
                    PlayerPrefs.SetInt("highScore1", scoreValue);
                }
                break;
            case 2:
                if (scoreValue > PlayerPrefs.GetInt("highScore2", 0))
                {
                    PlayerPrefs.SetInt("highScore2", scoreValue);
                }
                break;
            case 3:
                if (scoreValue > PlayerPrefs.GetInt("highScore3", 0))
                {
                    PlayerPrefs.SetInt("highScore3", scoreValue);
                }
                break;
        }
    }

    /// <summary>
    /// Saves and returns true only when the value actually changes; setting the same value returns
    /// false and writes nothing.
    /// </summary>
    public static bool changeControlType(int controlNumber)
    {
        if (controlType != controlNumber)
        {
            controlType = controlNumber;
            setSaveData();
            return true;
        }

        return false;
    }

    public static bool changeChosenChar(int charNumber)
    {
        if (chosenChar != charNumber)
        {
            chosenChar = charNumber;
            setSaveData();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Each call uses one rental. With rentCounter 3 it drops to 2 and returns true without checks.
    /// With 1 or 0 it drops to 0 or -1, and the ownership check runs.
    /// </summary>
    public static bool characterPurchaseChecker()
    {
        bool returnValue = true;

        rentCounter--;

        if (rentCounter <= 0)
        {
            // An unowned rental falls back from 4 to 1, 5 to 2 and 6 to 3 and returns false.
            // Characters 1 to 3 and other numbers return true.
            switch (chosenChar)
            {
                case 4:
                    if (Soomla.Store.StoreInventory.GetItemBalance("bbb_thunderstorm") == 1)
                    {
                        returnValue = true; rentCounter++;
                    }
                    else
                    {
                        Debug.Log("Renting Finished 1");
                        changeChosenChar(1); returnValue = false;
                    }
                    break;
                case 5:
                    if (Soomla.Store.StoreInventory.GetItemBalance("bbb_quake") == 1)
                    {
                        returnValue = true; rentCounter++;
                    }
                    else
                    {
                        Debug.Log("Renting Finished 2");
                        changeChosenChar(2); returnValue = false;
                    }
                    break;
                case 6:
                    if (Soomla.Store.StoreInventory.GetItemBalance("bbb_cyclone") == 1)
                    {
                        returnValue = true; rentCounter++;
                    }
                    else
                    {
                        Debug.Log("Renting Finished 3");
                        changeChosenChar(3); returnValue = false;
                    }
                    break;
                default:
                    if (chosenChar == 1)
                        returnValue = true;
                    if (chosenChar == 2)
                        returnValue = true;
                    if (chosenChar == 3)
                        returnValue = true;
                    break;
            }

            // Resets to 0 after any check, so the counter never stays negative and the increments
            // above have no lasting effect.
            rentCounter = 0;
        }
        
        
        return returnValue;
    }

    /// <summary>
    /// Any value other than 1 becomes 1, and 1 becomes 0. The result is always true.
    /// </summary>
    public static bool changeSound()
    {
        if (muteSound == 1)
        {
            muteSound = 0;
        }
        else
        {
            muteSound = 1;
        }

        setSaveData();

        Debug.Log("adjusting sound");

        return true;
    }

    public static bool changeMusic()
    {
        if (muteMusic == 1)
        {
            muteMusic = 0;
        }
        else
        {
            muteMusic = 1;
        }

        setSaveData();

        Debug.Log("adjusting music");

        return true;
    }

    public static bool alreadyPlayed;
}
