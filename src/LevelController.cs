/*
 * Runs the level and environment select menu, keeping all progress in PlayerPrefs: "OpenLevels"
 * decides which level locks are hidden, "YourTotalScore" is the coin total shown every frame, and
 * "LakeSide"/"SkyScapers" flag bought environments. Buying an environment takes two clicks: a
 * lock-click or environment method stores price and environment in fields and opens the enough or
 * not-enough panel, then UnLock reads those same fields to charge coins and set the flags.
 * GamePlay puts the chosen LevelManager into the shared singleton before loading the next scene.
 * The control-mode buttons write "setting" and hide the panel tagged "Setting".
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelController : MonoBehaviour {
	public GameObject[] Locks;
	public GameObject cost2500;
	public GameObject cost3500;
	public GameObject Loading;
	public GameObject setting;
	public GameObject GetFreeCoinsBg;
	public GameObject EnoughCoinsUnLockBg;
	public GameObject DoNotEnoughCoinsUnLockBg;
	public GameObject residentail;
	public GameObject skyscrapers;
	public GameObject lakeside;
	public GameObject LockSkyScrapers;
	public GameObject LockLakeSide;
	int levelsLength;
	/// <summary>
	/// Shared between calls: the lock-click and environment methods set these, and UnLock reads
	/// them later, so UnLock acts on whichever was clicked last; environment 2 is lakeside and
	/// anything else is skyscrapers.
	/// </summary>
	int price;
	int environment;
	/// <summary>
	/// GamePlay indexes this with levelNum - 1, so level buttons pass 1-based numbers.
	/// </summary>
	public LevelManager[] levels;
    public Text coins;
    public AudioClip OnButtonClick;
    public AudioSource audio;
	
	// Use this for initialization
    void Start() 
    {
        // GetInt returns 0 for a missing key, so on a first run level 1 counts as open.
        if (PlayerPrefs.GetInt("OpenLevels") == 0)
        {
            PlayerPrefs.SetInt("OpenLevels", 1);
        }


        // Caps progress at 20 open levels.
        if (PlayerPrefs.GetInt("OpenLevels") >= 20)
        {
            PlayerPrefs.SetInt("OpenLevels", 20);
        }


        // Hides the first OpenLevels - 1 locks; with OpenLevels = 3 this deactivates Locks[0] and
        // Locks[1].
        for (int i = 1; i < PlayerPrefs.GetInt("OpenLevels"); i++)
        {
            Locks[i - 1].SetActive(false);
        }

        if (PlayerPrefs.GetInt("LakeSide") == 1)
        {
        }
        if (PlayerPrefs.GetInt("SkyScapers") == 1)
        {
        }
        levelsLength = levels.Length; 
	}
	
	// Update is called once per frame
	void Update () {
        // Read again every frame so a deduction in UnLock shows at once.
        coins.text = "" + PlayerPrefs.GetInt("YourTotalScore");

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape goes to the scene one build index back.
            Application.LoadLevel(Application.loadedLevel - 1);
        }
    }

    public void Vehicle()
    {

        Application.LoadLevel(1);
    }
	//this function is called on mouse click
	public void GamePlay(int levelNum){
        Loading.SetActive(true);
        // Set before the scene change so the next scene can get the chosen level and its number
        // through LevelManager.Instance.
        LevelManager.Instance.currentLevel = levels[levelNum - 1];
        LevelManager.Instance.currentLevel.LevelNumber = levelNum;
        
        Application.LoadLevel(Application.loadedLevel + 1);
    }
    public void Residential()
    {
        PlayerPrefs.SetInt("vehicle", 0);
    }

    public void SkyScrapers()
    {
        // Once bought, a click only selects the area by writing "vehicle" = 2; otherwise it
        // attempts the purchase.
        if (PlayerPrefs.GetInt("SkyScapers") != 1)
        {
            price = 3000;
            environment = 1;
            // With enough coins this sets the flag and hides cost2500 directly; the coin total is
            // not changed in this method.
            if (PlayerPrefs.GetInt("YourTotalScore") >= price)
            {
                print("Buying");
                // price was just set to 3000, so this branch is always the one taken.
                if (price == 3000)
                {
                    cost2500.SetActive(false);
                    PlayerPrefs.SetInt("SkyScapers", 1);
                }
                else
                {
                }
            }
            else
            {
                DoNotEnoughCoinsUnLockBg.SetActive(true);
                if (price == 3000)
                {
                    cost2500.SetActive(true);
                }
                else
                {
                    cost3500.SetActive(true);
                }
            }
        }
        else
        {
            PlayerPrefs.SetInt("vehicle", 2);
        }
    }


    public void LakeSide()
    {
        // Same flow as SkyScrapers, but with environment 2, cost3500 hidden on success and
        // "vehicle" = 1.
        if (PlayerPrefs.GetInt("LakeSide") != 1)
        {
            price = 3000;
            environment = 2;

            if (PlayerPrefs.GetInt("YourTotalScore") >= price)
            {
                print("Buying");
                if (price == 3000)
                {
                    cost3500.SetActive(false);
                    PlayerPrefs.SetInt("LakeSide", 1);
                }
                else
                {
                }
            }
            else
            {
                DoNotEnoughCoinsUnLockBg.SetActive(true);
                if (price == 3000)
                {
                    cost2500.SetActive(true);
                }
                else
                {
                    cost3500.SetActive(true);
                }
            }
        }
        else
        {
            PlayerPrefs.SetInt("vehicle", 1);
        }
    }

    public void Setting()
    {
        setting.SetActive(true);
    }
    public void Steering()
    {
        audio.PlayOneShot(OnButtonClick);
        PlayerPrefs.SetString("setting", "Steering");
        // Control modes stored under "setting": 2 steering, 1 accelerometer, 0 left/right.
        PlayerPrefs.SetInt("setting", 2);
        // FindWithTag finds only active objects, so the "Setting" panel must be open or this call
        // has nothing to deactivate.
        GameObject.FindWithTag("Setting").SetActive(false);
    }

    public void Accelerometer()
    {
        audio.PlayOneShot(OnButtonClick);
        PlayerPrefs.SetInt("setting", 1);
        GameObject.FindGameObjectWithTag("Setting").SetActive(false);
    }

    public void LeftRight()
    {
        audio.PlayOneShot(OnButtonClick);
        PlayerPrefs.SetInt("setting", 0);
        GameObject.FindWithTag("Setting").SetActive(false);
    }

    public void GetCoins()
    {
        audio.PlayOneShot(OnButtonClick);
        GetFreeCoinsBg.SetActive(true);
    }
    public void GetFreeCoin()
    {
        audio.PlayOneShot(OnButtonClick);
        GetFreeCoinsBg.SetActive(false);
    }
    public void UnLock()
    {
        audio.PlayOneShot(OnButtonClick);
        // Uses the price from the last lock click; with 5000 coins and price 3000, 2000 coins
        // remain.
        if (PlayerPrefs.GetInt("YourTotalScore") >= price)
        {
            print("you have enough Coins to buy this");
            PlayerPrefs.SetInt("YourTotalScore", PlayerPrefs.GetInt("YourTotalScore") - price);
            // environment is 0 until a click sets it, and 0 falls into the skyscrapers branch.
            if (environment == 2)
            {
                PlayerPrefs.SetInt("LakeSide", 1);
                PlayerPrefs.SetInt("vehicle", 1);
                LockLakeSide.SetActive(false);
            }
            else
            {
                PlayerPrefs.SetInt("SkyScapers", 1);
                PlayerPrefs.SetInt("vehicle", 2);
                LockSkyScrapers.SetActive(false);
            }
            // Records which environment was just bought.
            PlayerPrefs.SetInt("environment", environment);
            EnoughCoinsUnLockBg.SetActive(false);
            cost2500.SetActive(false);
            cost3500.SetActive(false);
        }
        else
        {
            print("you have not enough Coins");
            // Not enough coins: all purchase popups are simply closed.
            DoNotEnoughCoinsUnLockBg.SetActive(false);
            EnoughCoinsUnLockBg.SetActive(false);
            cost2500.SetActive(false);
            cost3500.SetActive(false);
        }
    }
    /// <summary>
    /// Close button for every popup at once.
    /// </summary>
    public void Cross()
    {
        audio.PlayOneShot(OnButtonClick);
        GetFreeCoinsBg.SetActive(false);
        EnoughCoinsUnLockBg.SetActive(false);
        DoNotEnoughCoinsUnLockBg.SetActive(false);
        cost2500.SetActive(false);
        cost3500.SetActive(false);

    }
    public void ClickOnLakeSideLock()
    {
        audio.PlayOneShot(OnButtonClick);
        price = 3000;
        environment = 2;
        // price is fixed at 3000 here, so cost2500 is the label shown in either panel.
        if (PlayerPrefs.GetInt("YourTotalScore") >= price)
        {
            EnoughCoinsUnLockBg.SetActive(true);
            if (price == 3000)
            {
                cost2500.SetActive(true);
            }
            else
            {
                cost3500.SetActive(true);
            }
        }
        else
        {
            DoNotEnoughCoinsUnLockBg.SetActive(true);
            if (price == 3000)
            {
                cost2500.SetActive(true);
            }
            else
            {
                cost3500.SetActive(true);
            }
        }
    }

    public void ClickOnSkyScrapersLock()
    {
        audio.PlayOneShot(OnButtonClick);
        price = 3000;
        environment = 1;
        if (PlayerPrefs.GetInt("YourTotalScore") >= price)
        {
            EnoughCoinsUnLockBg.SetActive(true);
            if (price == 3000)
            {
                cost2500.SetActive(true);
            }
            else
            {
                cost3500.SetActive(true);
            }
        }
        else
        {
            DoNotEnoughCoinsUnLockBg.SetActive(true);
            if (price == 3000)
            {
                cost2500.SetActive(true);
            }
            else
            {
                cost3500.SetActive(true);
            }
        }
    }
}
