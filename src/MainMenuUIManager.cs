/*
 * Drives the main menu: on start it reads saved progress, audio levels, currency and map scroll
 * offsets from PlayerPrefs, locks or unlocks chapter and subchapter buttons, and may schedule
 * one-off popups. Chapter buttons zoom the main map into a chapter map through ChapterButtonAnim,
 * and the back path reverses that through BackButtonToMainMap. While a transition runs,
 * panelRestrictBackButton blocks Escape. An integer stored under the "BackButton" key records
 * which screen is open, so Escape handling in Update knows what to close and which code to fall
 * back to. Other handlers load the Armory or level scenes and spend gems or coins.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuUIManager : MonoBehaviour
{

    public GameObject chaptersMenu, subchaptersMenu;
    public GameObject[] subLevelMenus, MainChapters;
    public GameObject prizePanel;
    public GameObject[] subChapters;
    public GameObject levelSelectionPanel, panelNoLives, settingsPanel;
    public int currentChapterNum, currentSubchapterNum, currentSubchapterLevelCount;
    public Text warningLevelSelection;
    public string currentChapterName, currentSubchapterName;
    public int currentChapterLevelCount;
    public GameObject loadingScreen;
    public Text heroHealth;
    public string jailLevels, mountainLevels, castleLevels;
    /// <summary>
    /// Per-chapter gate read by OnClickChapterButton, where a zero entry lets the chapter open;
    /// Start creates it with three zero entries, so chapter numbers must be 0 to 2.
    /// </summary>
    int[] totChapter;
    public Text totalGemsCount, totalLivesCount, totalCoinsCount;
    public Text gemsCount, livesCount;
    public string chapterName;
    public Image[] lockPic;
    public Sprite FinishedSubImage;
    public Slider settingsBgmSlider, settingsSfxSlider;
    public ArmorySoundManager audioManager;
    public SubChapterSelection subchapterSelectionManager;
    public GameObject panelInApp;
    public MainChapterAnims mainChapterAnims;
    public GameObject rateusPanel;
    public int rateYesClicked;
    public GameObject rewardsImage;
    public GameObject comingsoon;
    public RectTransform PrisonContent, MountainContent;
    public GameObject mainMap, prisonMap1, prisonMap2, mountainMap1, mountainMap2;
    /// <summary>
    /// True from Start until a chapter button zooms the map in. BackButtonToMainMap uses it to
    /// choose between the reverse-zoom trigger and the plain "On" trigger, because a chapter opened
    /// directly by InitializeDefaultUI never played a zoom.
    /// </summary>
    bool isSceneLoaded;
    public GameObject panelarmoryPopup;
    public GameObject panelInitPopup;
    /// <summary>
    /// While this panel is active, Update ignores Escape; it is raised at the start of transitions
    /// and lowered when ChapterButtonAnim or HideComingSoonText finishes.
    /// </summary>
    public GameObject panelRestrictBackButton;

    // Use this for initialization
    void Start()
    {
        Input.multiTouchEnabled = false;
        panelRestrictBackButton.SetActive(true);
        PlayerPrefs.SetInt("ShowTutOnce", 0);
        isSceneLoaded = true;
        // Code 3 marks the main chapter map as the open screen; CheckBackButtonUpdate and
        // OnClickSettingsPanel move between the codes.
        PlayerPrefs.SetInt("BackButton", 3);
        // The intro popup appears 3 seconds after load on every visit until EndInitPopupPanel
        // stores 1 under "InitPopup".
        int init = PlayerPrefs.GetInt("InitPopup", 0);
        if (init == 0)
        {
            Invoke("OpenInitPopupPanel", 3);
        }
        chapterName = string.Empty;
        loadingScreen.SetActive(false);
        // Must exist before any chapter button is pressed, since OnClickChapterButton indexes it.
        totChapter = new int[3];        
        // Menus are shown first, then ChaptersUIUpdate sets button states and may raise the
        // rate-us panel.
        InitializeDefaultUI();
        ChaptersUIUpdate();
        GetBGMVal();
        GetSFXVal();
        GetPrizeUpdateVal();
        // Each chapter map's saved horizontal scroll is restored, defaulting to its current
        // position; y and z are reset to 0.
        float prisonMapLeft = PlayerPrefs.GetFloat("prisonMapLeft", PrisonContent.anchoredPosition.x);
        float mountainMapLeft = PlayerPrefs.GetFloat("mountainMapLeft", MountainContent.anchoredPosition.x);        
        PrisonContent.anchoredPosition3D = new Vector3(prisonMapLeft, 0, 0);
        MountainContent.anchoredPosition3D = new Vector3(mountainMapLeft, 0, 0);

        int totalCoinValue = PlayerPrefs.GetInt("TotalCoins");
        int armoryPopup = PlayerPrefs.GetInt("ArmoryPopupOnce", 0);
        // The armory popup is scheduled the first time the player holds at least 1000 coins;
        // OpenArmoryPopupPanel sets the flag that stops it repeating.
        if (totalCoinValue >= 1000 && armoryPopup == 0)
        {
            Invoke("OpenArmoryPopupPanel", 3);
        }
    }

    public void EndInitPopupPanel()
    {
        mainChapterAnims.InitPopupContinuePanel();
        PlayerPrefs.SetInt("InitPopup", 1);
    }

    void OpenInitPopupPanel()
    {
        panelInitPopup.SetActive(true);
    }

    void OpenArmoryPopupPanel()
    {
        panelarmoryPopup.SetActive(true);
        PlayerPrefs.SetInt("ArmoryPopupOnce", 1);
    }

    // Update is called once per frame
    void Update()
    {
        if (!panelRestrictBackButton.activeSelf)
        {
            CheckBackButtonUpdate();
        }
    }

    /// <summary>
    /// Acts on the current "BackButton" code: 3 goes home, and 4 resets to 3 and then goes home.
    /// Codes 5 and 6 close settings and return to 3 or 4, matching how OnClickSettingsPanel raised
    /// them. Code 7 closes level selection and returns to 4, and code 20 closes the no-lives panel
    /// while leaving the code unchanged. Any other code is ignored.
    /// </summary>
    void CheckBackButtonUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (PlayerPrefs.GetInt("BackButton") == 3)
            {
                OnClickBackButtonToHome();
            }
            else if (PlayerPrefs.GetInt("BackButton") == 4)
            {
                PlayerPrefs.SetInt("BackButton", 3);
                OnClickBackButtonToHome();
            }
            else if (PlayerPrefs.GetInt("BackButton") == 5)
            {
                PlayerPrefs.SetInt("BackButton", 3);
                OnClickCloseSettingsPanel();
            }
            else if (PlayerPrefs.GetInt("BackButton") == 6)
            {
                PlayerPrefs.SetInt("BackButton", 4);
                OnClickCloseSettingsPanel();
            }
            else if (PlayerPrefs.GetInt("BackButton") == 7)
            {
                PlayerPrefs.SetInt("BackButton", 4);
                subchapterSelectionManager.OnClickCloseLevelSelection();
            }
            else if (PlayerPrefs.GetInt("BackButton") == 20)
            {
                subchapterSelectionManager.OnClickClosePanelNoLifes();
            }
        }
    }

    /// <summary>
    /// Stores the slider value and applies it at once, so the saved level and the playing volume
    /// match.
    /// </summary>
    public void SetBGMVal()
    {
        PlayerPrefs.SetFloat("BGM", settingsBgmSlider.value);
        audioManager.SetBGMSound(settingsBgmSlider.value);
    }

    public void SetSFXVal()
    {
        PlayerPrefs.SetFloat("SFX", settingsSfxSlider.value);
        audioManager.SetSFXSound(settingsSfxSlider.value);
    }

    void GetBGMVal()
    {
        // Defaults to full volume (1) when nothing is saved; only the slider is set here, whereas
        // GetSFXVal also passes its value to the audio manager.
        float val = PlayerPrefs.GetFloat("BGM", 1);
        settingsBgmSlider.value = val;
    }

    void GetSFXVal()
    {
        float val = PlayerPrefs.GetFloat("SFX", 1);
        settingsSfxSlider.value = val;
        audioManager.SetSFXSound(val);
    }

    /// <summary>
    /// With "DefaultUI" at 0, the chapter overview is shown and every chapter map is hidden.
    /// Otherwise the menu opens straight onto the map of the chapter saved under "MainChapters",
    /// which must be a valid index into subLevelMenus.
    /// </summary>
    void InitializeDefaultUI()
    {
        int defaultUI = PlayerPrefs.GetInt("DefaultUI", 0);       
        if (defaultUI == 0)
        {
            chaptersMenu.SetActive(true);
            for (int i = 0; i < subLevelMenus.Length; i++)
            {
                subLevelMenus[i].SetActive(false);
            }
        }
        else
        {
            chaptersMenu.SetActive(false);            
            int chapVal = PlayerPrefs.GetInt("MainChapters");
            subLevelMenus[chapVal].SetActive(true);
        }
    }

    /// <summary>
    /// Resets progress to the first chapter and first subchapter, then refreshes the buttons from
    /// those values.
    /// </summary>
    void PlayerPrefInitialization()
    {
        PlayerPrefs.SetInt("MainChapters", 0);
        PlayerPrefs.SetInt("Subchapters", 0);
        ChaptersUIUpdate();
    }

    /// <summary>
    /// Chapter i is unlocked when i is at most the saved "MainChapters" value. For example, a value
    /// of 1 unlocks chapters 0 and 1 and shows the lock image on chapter 2. MainChapters and
    /// lockPic need at least three entries.
    /// </summary>
    void ChaptersUIUpdate()
    {
        int chaptersVal = PlayerPrefs.GetInt("MainChapters");
        int subChaptersVal = PlayerPrefs.GetInt("Subchapters");
        for (int i = 0; i < 3; i++)
        {
            if (i <= chaptersVal)
            {
                MainChapters[i].GetComponent<Button>().interactable = true;
                lockPic[i].gameObject.SetActive(false);
            }
            else
            {
                MainChapters[i].GetComponent<Button>().interactable = false;
                lockPic[i].gameObject.SetActive(true);
            }
        }
        // Every branch makes the same call with the saved subchapter progress, so the button
        // states depend only on that value; a "MainChapters" value outside 0 to 2 leaves them
        // untouched.
        for (int i = 0; i < 2; i++)
        {
            if (chaptersVal == 0)
            {
                CheckSubChapters(subChaptersVal);
            }
            else if (chaptersVal == 1)
            {
                CheckSubChapters(subChaptersVal);
            }
            else if (chaptersVal == 2)
            {
                CheckSubChapters(subChaptersVal);
            }
        }
        // Each tenth subchapter milestone, from 10 to 40, offers the rate-us panel until
        // OnRateUsYesClicked stores 1 under "rate".
        if (subChaptersVal == 10 || subChaptersVal == 20 || subChaptersVal == 30 || subChaptersVal == 40)
        {
            rateYesClicked = PlayerPrefs.GetInt("rate", 0);
            if (rateYesClicked == 0)
            {
                rateusPanel.SetActive(true);
            }
        }
    }

    public void GetObjPos(RectTransform obj)
    {
    }

    /// <summary>
    /// Sets 50 subchapter buttons from the progress value: entries below it get the finished
    /// sprite, the entry equal to it is enabled at full opacity, and later entries are disabled.
    /// With a value of 3, entries 0 to 2 show as finished, 3 is playable and 4 to 49 are locked.
    /// subChapters needs at least 50 entries: 0 to 24 for the first chapter map and 25 to 49 for
    /// the second, as BackButtonToMainMap uses them.
    /// </summary>
    void CheckSubChapters(int chapterVal)
    {
        for (int i = 0; i < 50; i++)
        {            
            if (i <= chapterVal)
            {
                int subChapVal = PlayerPrefs.GetInt("Subchapters");
                if (i < subChapVal)
                {
                    subChapters[i].GetComponent<Button>().interactable = true;
                    subChapters[i].GetComponent<Image>().sprite = FinishedSubImage;
                }
                else
                {
                    subChapters[i].GetComponent<Button>().interactable = true;
                    subChapters[i].GetComponent<Image>().color = new Color(1, 1, 1, 1f);
                }
            }
            else
            {
                subChapters[i].GetComponent<Button>().interactable = false;
            }
        }
    }

    /// <summary>
    /// Reloads the Mainmenu scene, which runs Start again and rebuilds the menu from PlayerPrefs.
    /// </summary>
    public void DeleteAll()
    {
        SceneManager.LoadScene("Mainmenu");
        loadingScreen.SetActive(false);
    }

    /// <summary>
    /// Stores chapter index 2 so all three chapters open, and subchapter progress 2, then refreshes
    /// the buttons.
    /// </summary>
    public void UnlockAll()
    {
        PlayerPrefs.SetInt("MainChapters", 2);
        PlayerPrefs.SetInt("Subchapters", 2);
        ChaptersUIUpdate();
    }

    public void ResetPlayerHealth()
    {
        PlayerPrefs.SetInt("HeroHealth", 10);
        heroHealth.text = PlayerPrefs.GetInt("HeroHealth").ToString();
    }

    /// <summary>
    /// Counts the active chapter maps. If one is open, the chapter overview is re-enabled and
    /// BackButtonToMainMap animates back to it; if none is open, the main chapter animation is
    /// reversed instead. The restrict panel goes up first so Escape cannot start a second
    /// transition meanwhile.
    /// </summary>
    public void OnClickBackButtonToHome()
    {
        panelRestrictBackButton.gameObject.SetActive(true);
        audioManager.PlayButtonSound();
        int val = 0;
        for (int i = 0; i < subLevelMenus.Length; i++)
        {
            if (subLevelMenus[i].activeSelf)
            {
                val++;
            }
        }
        if (val > 0)
        {
            chaptersMenu.SetActive(true);
            StartCoroutine(BackButtonToMainMap());
        }
        else
        {
            mainChapterAnims.ReverseMainChapterAnim();
        }
    }
    /// <summary>
    /// Finds the open chapter map (the last active one if several), hides its two map halves and
    /// its 25 subchapter buttons in a staggered sequence, then deactivates it and brings back the
    /// main map and the prize panel. Index 0 takes the first branch with buttons 0 to 24; any other
    /// index takes the second branch with buttons 25 to 49 and longer waits. It only starts after
    /// OnClickBackButtonToHome has found an active map, so subChapVal does not stay at -1.
    /// </summary>
    IEnumerator BackButtonToMainMap()
    {
        int subChapVal = -1;
        prizePanel.GetComponent<Animator>().SetTrigger("Out");
        for (int i = 0; i < subLevelMenus.Length; i++)
        {
            if (subLevelMenus[i].activeSelf)
            {
                subChapVal = i;
                yield return new WaitForSeconds(0.1f);                
            }
        }
        if (subChapVal == 0)
        {
            prisonMap1.GetComponent<Animator>().SetTrigger("RevealOff");
            prisonMap2.GetComponent<Animator>().SetTrigger("RevealOff");
            for (int i = 0; i < 25; i++)
            {
                subChapters[i].GetComponent<Animator>().SetTrigger("RevealOff");
                // A 0.01 second gap between triggers makes the buttons vanish one after another.
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(0.5f);
            subLevelMenus[subChapVal].SetActive(false);
            if (!isSceneLoaded)
            {
                mainMap.GetComponent<Animator>().SetTrigger("PzReverse");
            }
            else
            {
                mainMap.GetComponent<Animator>().SetTrigger("On");
            }            
            yield return new WaitForSeconds(0.5f);            
            prizePanel.GetComponent<Animator>().SetTrigger("In");
            yield return new WaitForSeconds(0.5f);
            mainChapterAnims.ReverseAnimFromSunChapters();
        }
        else
        {
            mountainMap1.GetComponent<Animator>().SetTrigger("RevealOff");
            mountainMap2.GetComponent<Animator>().SetTrigger("RevealOff");
            for (int i = 25; i < 50; i++)
            {
                subChapters[i].GetComponent<Animator>().SetTrigger("RevealOff");
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(1f);
            subLevelMenus[subChapVal].SetActive(false);
            if (!isSceneLoaded)
            {
                mainMap.GetComponent<Animator>().SetTrigger("MzReverse");
            }
            else
            {
                mainMap.GetComponent<Animator>().SetTrigger("On");
            }            
            yield return new WaitForSeconds(1f);            
            prizePanel.GetComponent<Animator>().SetTrigger("In");
            yield return new WaitForSeconds(0.5f);
            mainChapterAnims.ReverseAnimFromSunChapters();
        }
    }

    /// <summary>
    /// Changes code 3 to 5 or code 4 to 6, so a later Escape closes settings and restores the
    /// earlier screen's code; other codes are left as they are.
    /// </summary>
    public void OnClickSettingsPanel()
    {
        settingsPanel.GetComponent<Image>().enabled = true;
        settingsPanel.transform.GetChild(0).GetComponent<Animator>().SetTrigger("SOn");
        if (PlayerPrefs.GetInt("BackButton") == 3)
        {
            PlayerPrefs.SetInt("BackButton", 5);
        }
        else if (PlayerPrefs.GetInt("BackButton") == 4)
        {
            PlayerPrefs.SetInt("BackButton", 6);
        }
        audioManager.PlayButtonSound();        
        settingsPanel.SetActive(true);
    }

    /// <summary>
    /// Plays the closing animation and removes the backdrop image; the panel object itself stays
    /// active.
    /// </summary>
    public void OnClickCloseSettingsPanel()
    {
        settingsPanel.transform.GetChild(0).GetComponent<Animator>().SetTrigger("SOff");
        audioManager.PlayButtonSound();
        settingsPanel.GetComponent<Image>().enabled = false;
    }

    /// <summary>
    /// Returns to the overview instantly, without the animated path of OnClickBackButtonToHome.
    /// </summary>
    public void OnClickBackButtonToChapterMainScreen()
    {
        audioManager.PlayButtonSound();
        chaptersMenu.SetActive(true);
        for (int i = 0; i < subLevelMenus.Length; i++)
        {
            subLevelMenus[i].SetActive(false);
        }
    }

    /// <summary>
    /// Hides every menu panel behind the loading screen; it indexes three entries of both
    /// subLevelMenus and MainChapters.
    /// </summary>
    public void DeActivateAllPanelsForLoading()
    {
        levelSelectionPanel.SetActive(false);
        panelNoLives.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            subLevelMenus[i].SetActive(false);
            MainChapters[i].SetActive(false);
        }
        loadingScreen.SetActive(true);
        prizePanel.SetActive(false);
    }

    /// <summary>
    /// Chapters 0 and 1 set the one-letter scene prefix used by LoadSubchapters, record that the
    /// map was entered by zooming, and start the zoom animation; chapter 2 only shows a notice for
    /// two seconds. The name is saved under "chapterName" in every case, so for chapter 2 it keeps
    /// whatever value was set before.
    /// </summary>
    public void OnClickChapterButton(int chapterNum)
    {
        panelRestrictBackButton.SetActive(true);
        PlayerPrefs.SetInt("BackButton", 4);
        audioManager.PlayButtonSound();
        if (totChapter[chapterNum] == 0)
        {
            if (chapterNum == 0)
            {                
                chapterName = "J";
                isSceneLoaded = false;
                for (int i = 0; i < 3; i++)
                {
                    if (chapterNum != 0)
                    {
                        subLevelMenus[i].SetActive(false);
                    }
                    else
                    {
                        // chapterNum does not change inside the loop, so this branch runs on each
                        // of the three passes and ChapterButtonAnim is started three times.
                        StartCoroutine(ChapterButtonAnim(chapterNum));
                    }
                }
            }
            else if (chapterNum == 1)
            {
                chapterName = "M";
                isSceneLoaded = false;
                for (int i = 0; i < 3; i++)
                {
                    if (chapterNum != 1)
                    {
                        subLevelMenus[i].SetActive(false);
                    }
                    else
                    {
                        StartCoroutine(ChapterButtonAnim(chapterNum));
                    }
                }
            }
            else if (chapterNum == 2)
            {
                comingsoon.SetActive(true);
                // HideComingSoonText also lowers the restrict panel that was raised at the top of
                // this method.
                Invoke("HideComingSoonText", 2);
            }
        }
        else
        {
            print("UNLOCK PREVIOUS CHAPTER TO PLAY");
        }
        PlayerPrefs.SetString("chapterName", chapterName);
    }

    void HideComingSoonText()
    {
        comingsoon.SetActive(false);
        panelRestrictBackButton.SetActive(false);
    }

    /// <summary>
    /// Fades all main chapter buttons, zooms the main map toward the chosen chapter and slides the
    /// prize panel out. After 2 seconds the chapter map appears and Escape works again; then the
    /// prize panel returns and every subchapter button is activated.
    /// </summary>
    IEnumerator ChapterButtonAnim(int chapNum)
    {
        for (int i = 0; i < MainChapters.Length; i++)
        {
            MainChapters[i].GetComponent<Animator>().SetTrigger("Off");
        }
        if (chapNum == 0)
        {
            mainMap.GetComponent<Animator>().SetTrigger("PrisonZoom");
        }
        else if (chapNum == 1)
        {
            mainMap.GetComponent<Animator>().SetTrigger("MountainZoom");
        }

        prizePanel.GetComponent<Animator>().SetTrigger("Out");
        yield return new WaitForSeconds(2f);
        subLevelMenus[chapNum].SetActive(true);
        panelRestrictBackButton.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        prizePanel.GetComponent<Animator>().SetTrigger("In");
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < subChapters.Length; i++)
        {
            subChapters[i].SetActive(true);
        }
    }

    /// <summary>
    /// Both branches store the same tab index, so val passes through unchanged before the Armory
    /// scene loads.
    /// </summary>
    public void OnClickOpenInAppPanel(int val)
    {
        if (val == 0)
        {
            PlayerPrefs.SetInt("ArmourTabVal", val);
        }
        else
        {
            PlayerPrefs.SetInt("ArmourTabVal", val);
        }
        audioManager.PlayButtonSound();
        SceneManager.LoadScene("Armory");
    }

    /// <summary>
    /// Also stores val under "ArmourPopup", which OnClickOpenInAppPanel does not do.
    /// </summary>
    public void OpenArmoryScene(int val)
    {
        PlayerPrefs.SetInt("ArmourTabVal", val);
        PlayerPrefs.SetInt("ArmourPopup", val);
        SceneManager.LoadScene("Armory");
    }

    public void OnClickCloseInAppPanel()
    {
        audioManager.PlayButtonSound();
        prizePanel.SetActive(true);
        panelInApp.SetActive(false);
        GetPrizeUpdateVal();
    }

    /// <summary>
    /// Copies the saved gem and coin totals into the labels; the purchase methods below change
    /// PlayerPrefs only, so the labels refresh when this runs.
    /// </summary>
    void GetPrizeUpdateVal()
    {
        totalGemsCount.text = PlayerPrefs.GetInt("TotalGems").ToString();
        totalCoinsCount.text = PlayerPrefs.GetInt("TotalCoins").ToString();
    }

    /// <summary>
    /// With health above zero, the loading screen is shown at once, and the loop starts
    /// LoadSubchapters only when subchapterNum is 0 to 4.
    /// </summary>
    public void OnClickSubChapterButton(int subchapterNum)
    {
        audioManager.PlayButtonSound();
        int health = PlayerPrefs.GetInt("HeroHealth");
        if (health > 0)
        {
            loadingScreen.SetActive(true);
            for (int i = 0; i < 5; i++)
            {
                if (subchapterNum == i)
                {
                    StartCoroutine(LoadSubchapters(subchapterNum + 1));
                }
            }
        }
        else
        {
            print("Buy More Life To Play");
        }
    }

    /// <summary>
    /// The scene name is chapterName followed by 1, for example "J1", and subchapNum is only
    /// printed. After the asynchronous load completes, the loading screen is hidden and the same
    /// scene is loaded again by name.
    /// </summary>
    IEnumerator LoadSubchapters(int subchapNum)
    {
        yield return new WaitForSeconds(0.5f);
        print("subchapNum = " + subchapNum);
        AsyncOperation async = SceneManager.LoadSceneAsync(chapterName + 1);
        yield return async;
        loadingScreen.SetActive(false);
        SceneManager.LoadScene(chapterName + 1);
    }

    /// <summary>
    /// Adds the given gems to the saved total with no cost check.
    /// </summary>
    public void GemsPurchase(int totGems)
    {
        audioManager.PlayButtonSound();
        int plyrPrefGems = PlayerPrefs.GetInt("TotalGems");
        plyrPrefGems = plyrPrefGems + totGems;
        PlayerPrefs.SetInt("TotalGems", plyrPrefGems);
    }

    /// <summary>
    /// Each 10 gold costs one gem, using integer division: 500 gold costs 50 gems, 15 gold costs 1
    /// and 5 gold costs none. When gems fall short, nothing is saved.
    /// </summary>
    public void GoldPurchase(int totGold)
    {
        audioManager.PlayButtonSound();
        int playerPrefGold = PlayerPrefs.GetInt("TotalCoins");
        int playerPrefGem = PlayerPrefs.GetInt("TotalGems");
        if (playerPrefGem >= totGold / 10)
        {
            playerPrefGem = playerPrefGem - (totGold / 10);
            playerPrefGold = playerPrefGold + totGold;
            PlayerPrefs.SetInt("TotalCoins", playerPrefGold);
            PlayerPrefs.SetInt("TotalGems", playerPrefGem);
        }
    }

    public void OnClickCloseRateUsPanel()
    {
        rateusPanel.SetActive(false);
    }

    /// <summary>
    /// Storing 1 under "rate" stops ChaptersUIUpdate from showing this panel again.
    /// </summary>
    public void OnRateUsYesClicked()
    {
        rateusPanel.SetActive(false);
        rateYesClicked = 1;
        PlayerPrefs.SetInt("rate", 1);
        Application.OpenURL("market://details?id=YOUR_PACKAGE_ID");
        print("android rate");
    }
}
