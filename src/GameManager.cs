/*
 * Runs one level scene: it sets up tutorial slides, lighting, audio and the HUD at load, and turns
 * the Escape key into panel navigation through a "BackButton" value stored in PlayerPrefs. A death
 * goes through EndShow, a delayed failed panel and a countdown that falls back to the menu. A paid
 * continue goes through OnClickContinueCheckPoint, then a one-second coroutine that resets hero,
 * villains, enemies and obstacles to the checkpoint, then a three-step countdown. A finish goes
 * through LevelEndFinal and banks coins, gems and lives. Gem and coin totals live in PlayerPrefs
 * and are re-read at each step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;
using UnityEngine.Analytics;
using UnityEngine.SocialPlatforms.GameCenter;


public class GameManager : MonoBehaviour
{

    public LevelUIManager myLevelUIManager;
    public InputScript inputManager;
    public CameraShake myCamShake;
    public GameObject bgmAudioSource;
    public MyCam myMainCam;
    public HeroScript hero;
    public bool isLevelFailed;
    public bool isEnemyChasingHero;

    public int coinCount;

    public GameObject brokenBridge;

    public GameObject coinPowerup;
    public bool shieldPowerup;
    public GameObject gameEndDist;

    public float powerUpTimer;
    public float curTimer;
    public float maxTime;

    public Text powerupText;
    public Image powerupImg;

    public CheckPoint myCheckPoint;
    public Text checkpointCounterText;

    public bool isSoldiersInScene;
    public SoldierManagerScript soldierManager;

    public ChaseVillain prisonVillain;
    public EscapeVillain mountainVillain;

    public bool isObstOnScene;
    public ObstacleManager obstManager;
    private int totCoins;
    private int totLives;
    private int totGems;
    private int panelTimer;

    public LifeManagerScript lifeManager;
    public Texture[] heroArmory;

    public Sprite magnet;
    public Sprite shield;
    public Text[] gemIngameValues;
    public int[] gemValues;
    public Text[] gemPurchaseVals;
    public Image[] tutImages;

    public GameObject panelSlides;
    public GameObject[] SlideLevels;
    public int currentSubChapterVal;
    public bool isTutSlideOn;

    public GameObject prisonLight = null;
    public GameObject mountainLight = null;
    public bool isCapturingScreenshot = false;

    /// <summary>
    /// The first call to TutSlidesPanels stores "ShowTutOnce" as 1 whether or not this sub-chapter
    /// has slides, so later scenes skip the slide check entirely. Attack is switched off before the
    /// slides and comes back through ActivateHeroInputController once a slide panel closes.
    /// </summary>
    void Awake()
    {              
        PlayerPrefs.SetInt("SHOWSKIPADD", 1);
        isCapturingScreenshot = false;
        CheckLight();
        Input.multiTouchEnabled = false;
        int ShowSlides = PlayerPrefs.GetInt("ShowTutOnce");
        panelSlides.SetActive(false);
        isTutSlideOn = false;
        inputManager.enabled = true;

        if (ShowSlides == 0)
        {
            hero.canAttack = false;
            TutSlidesPanels();
        }

        if (GameObject.Find("BGM"))
        {
            GameObject audio = GameObject.Find("BGM");
            Destroy(audio);
        }

        // Awake sets isEnemyChasingHero when the prison villain is assigned and Start clears it
        // when it is not, so the flag mirrors whether prisonVillain is set.
        if (prisonVillain != null)
        {
            isEnemyChasingHero = true;
        }
    }

    /// <summary>
    /// Sub-chapters above 24 get the mountain light and all others the prison light; for example,
    /// 25 turns mountainLight on and 24 keeps prisonLight. Both lights must be assigned, because
    /// SetActive is called on each in either branch.
    /// </summary>
    private void CheckLight()
    {
        if (currentSubChapterVal > 24)
        {
            prisonLight.SetActive(false);
            mountainLight.SetActive(true);
        }
        else
        {
            prisonLight.SetActive(true);
            mountainLight.SetActive(false);
        }
    }

    /// <summary>
    /// Only sub-chapters 0, 11, 18 and 25 have slides, opening SlideLevels[0] to SlideLevels[3].
    /// Each freezes the hero (and the escape villain on 25), disables input and stops the hero's
    /// run sound until OnCloseTutSlidePanels runs, so SlideLevels needs at least four entries.
    /// </summary>
    private void TutSlidesPanels()
    {
        print("currentSubChapterVal = " + currentSubChapterVal);
        if (currentSubChapterVal == 0)
        {
            isTutSlideOn = true;
            panelSlides.SetActive(true);
            SlideLevels[0].SetActive(true);
            hero.heroMoveSpeed = 0;
            inputManager.enabled = false;
            hero.GetComponent<AudioSource>().Stop();
        }
        else if (currentSubChapterVal == 11)
        {
            isTutSlideOn = true;
            panelSlides.SetActive(true);
            SlideLevels[1].SetActive(true);
            hero.heroMoveSpeed = 0;
            inputManager.enabled = false;
            hero.GetComponent<AudioSource>().Stop();
        }
        else if (currentSubChapterVal == 18)
        {
            isTutSlideOn = true;
            panelSlides.SetActive(true);
            SlideLevels[2].SetActive(true);
            hero.heroMoveSpeed = 0;
            inputManager.enabled = false;
            hero.GetComponent<AudioSource>().Stop();
        }
        else if (currentSubChapterVal == 25)
        {
            isTutSlideOn = true;
            panelSlides.SetActive(true);
            SlideLevels[3].SetActive(true);
            hero.heroMoveSpeed = 0;
            hero.escVillain.speed = 0;
            inputManager.enabled = false;
            hero.GetComponent<AudioSource>().Stop();
        }
        PlayerPrefs.SetInt("ShowTutOnce", 1);
    }

    /// <summary>
    /// Undoes TutSlidesPanels, then restarts the enemy-run sound that matches the sub-chapter.
    /// Input and attack return 0.2 s later through Invoke by method name, so renaming
    /// ActivateHeroInputController breaks that call without a compile error.
    /// </summary>
    public void OnCloseTutSlidePanels()
    {
        hero.heroMoveSpeed = 7; // stops forever because tut level speed is 7
        if (currentSubChapterVal == 25)
        {
            hero.escVillain.speed = 7;
        }
        isTutSlideOn = false;
        panelSlides.SetActive(false);
        hero.PlayRunSoundBack();
        if (currentSubChapterVal == 11)
        {
            hero.audioManager.PlayPrisonEnemyRun();
        }
        else if (currentSubChapterVal == 25)
        {
            hero.audioManager.PlayMountainEnemyRun();
        }    
        Invoke("ActivateHeroInputController",0.2f);
    }

    private void ActivateHeroInputController()
    {
        hero.canAttack = true;
        inputManager.enabled = true;
    }

    public void PlayUIButtonClickSoun()
    {
        hero.audioManager.PlayButtonClickSound();        
    }

    /// <summary>
    /// Start runs after Awake, so the tutorial flag set there is already known when deciding
    /// whether to play the enemy sound.
    /// </summary>
    void Start()
    {
        myCamShake =Camera.main.GetComponent<CameraShake>();
        myMainCam =Camera.main.GetComponent<MyCam>();
        Application.targetFrameRate = 60; // set targeted FPS
        // Stores 8 so that the first Escape press opens the pause menu through case 8 below.
        PlayerPrefs.SetInt("BackButton", 8);                      
        if (prisonVillain == null)
        {
            isEnemyChasingHero = false;           
        }        
        panelTimer = 11;
        checkpointCounterText.text = String.Empty;
        powerupText.text = String.Empty;        
        // The shield duration falls back to 5 seconds when no "ShieldTimer" is stored, and
        // curTimer starts full.
        maxTime = PlayerPrefs.GetFloat("ShieldTimer", 5f);
        curTimer = maxTime;
        int health = PlayerPrefs.GetInt("HeroHealth");
        myLevelUIManager.heroLife.text = health.ToString();
        // While a slide is showing, the enemy sound is left for OnCloseTutSlidePanels to start.
        if (isEnemyChasingHero && !isTutSlideOn)
        {
            hero.audioManager.PlayPrisonEnemyRun();
        }
        InitInAppAiignVals();
    }

    /// <summary>
    /// Fills the store labels; for example, a gemValues entry of 100 shows "100 GEMS".
    /// gemIngameValues must be at least as long as gemValues.
    /// </summary>
    private void InitInAppAiignVals()
    {
        for (int i = 0; i < gemValues.Length; i++)
        {
            gemIngameValues[i].text = gemValues[i] + " GEMS";
        }
    }

    void Update()
    {
        CheckBackButtonUpdate();
    }

    /// <summary>
    /// Each case closes or opens one panel and stores the value the next Escape press will act on.
    /// A stored -1 matches no case, so Escape does nothing until another value is stored. For
    /// example, 13 closes the gem warning and stores 12, so a further Escape runs
    /// StartContinuePanelTimer.
    /// </summary>
    private void CheckBackButtonUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            switch (PlayerPrefs.GetInt("BackButton"))
            {
                case 8:
                    myLevelUIManager.PauseButtonClick();
                    myLevelUIManager.isPointerEnterPauseButton = true; // fixi kaya idagdag to para di na mauulit na paragraph to stop hero
                    break;
                case 9:
                    PlayerPrefs.SetInt("BackButton", 8);
                    myLevelUIManager.ResumeButton();
                    myLevelUIManager.isPointerEnterPauseButton = false;//fixi kaya idagdag to para di na mauulit na paragraph to stop hero
                    break;
                case 10:
                    PlayerPrefs.SetInt("BackButton", 8);
                    myLevelUIManager.OnClickCloseSettingsPanel();
                    break;
                case 11:
                    PlayerPrefs.SetInt("BackButton", 8);
                    myLevelUIManager.PausePanelNoDecision();
                    break;
                case 12:
                    PlayerPrefs.SetInt("BackButton", -1);
                    StartContinuePanelTimer();
                    break;
                case 13:
                    PlayerPrefs.SetInt("BackButton", 12);
                    myLevelUIManager.OnClickClosePurchaseGemWarnigPanel();
                    break;
                case 14:
                    PlayerPrefs.SetInt("BackButton", 12);
                    myLevelUIManager.OnClickCloseInAppPanel();
                    break;
                case 15:
                    PlayerPrefs.SetInt("BackButton", -1);
                    myLevelUIManager.CloseNoLivesPanel();
                    break;
            }
        }
    }

    /// <summary>
    /// The failed panel appears one second later, through Invoke by method name.
    /// </summary>
    public void EndShow()
    {        
        Invoke("LevelFailedDelay", 1);//delay sa failed panel pra magbuild up suspense
    }


    /// <summary>
    /// isLevelFailed lets repeated EndShow calls show the panel only once; it is cleared only at
    /// the end of StartCheckPointTimer, after a continue. The progress text rounds
    /// hero.percentageRemainVal, so 63.4 gives "63 %  progress". Levels with a mountain villain
    /// blank that text and show failedText instead.
    /// </summary>
    void LevelFailedDelay()
    {
        if (isLevelFailed == false)
        {
            hero.canAttack = false;
            hero.isHeroDead = true;
            PlayerPrefs.SetInt("BackButton", -1);
            panelTimer = 11;
            int percentageRemain = Mathf.RoundToInt(hero.percentageRemainVal);
            myLevelUIManager.continuePanelTotalDistText.text = percentageRemain.ToString() + " %  progress";
            myLevelUIManager.YoudiedText.SetActive(true);
            myLevelUIManager.failedText.SetActive(false);
            if (mountainVillain != null)
            {
                myLevelUIManager.continuePanelTotalDistText.text = String.Empty;                
                myLevelUIManager.YoudiedText.SetActive(false);
                myLevelUIManager.failedText.SetActive(true);
            }
            myLevelUIManager.panelLevelFailed.SetActive(true);// kanina before Pause, set to failed to activate angim scene sa background
            myLevelUIManager.audioManager.PlayDefeatSound();
            myLevelUIManager.levelEndSlider.gameObject.SetActive(false);
            myLevelUIManager.powerupUI.gameObject.transform.parent.gameObject.SetActive(false);
            myLevelUIManager.pauseButton.SetActive(false);
            myLevelUIManager.coinParent.SetActive(false);
            myLevelUIManager.levelFailedText.text = "YOU FAILED!";
            InvokeRepeatingTime();//para sa panel na after level failed may continue or back to menu na lalabas after 10 sec
            isLevelFailed = true;

            //adding analytics
            string eventName = "levelDead";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("levelnumber", gameEndDist.GetComponent<EndScene>().subChapter);
            parameters.Add("life", lifeManager.getAmountOfLives());
            parameters.Add("gems", PlayerPrefs.GetInt("TotalGems"));
            parameters.Add("gold", PlayerPrefs.GetInt("TotalCoins"));
            parameters.Add("percentage", Mathf.RoundToInt(hero.percentageRemainVal));
            Analytics.CustomEvent(eventName, parameters);
        }
    }

    /// <summary>
    /// Counts down one step per second by invoking itself again. Starting from 11, it shows 10 at
    /// once and reaches 0 ten seconds later; a second after that, it opens the back-to-menu panel.
    /// CancelContinuePanelTimer stops the chain by cancelling the pending Invoke.
    /// </summary>
    private void InvokeRepeatingTime()
    {

        if (panelTimer > 0)
        {
            panelTimer--;
            myLevelUIManager.continuePanelTimer.text = panelTimer.ToString();
            Invoke("InvokeRepeatingTime", 1);
        }
        else
        {
            myLevelUIManager.OnClickOpenPanelBackToMenu();//silent call it initiates ObackPressTomenu na sa method
        }
    }

    public void CancelContinuePanelTimer()
    {
        CancelInvoke("InvokeRepeatingTime");
    }

    /// <summary>
    /// Reopens the continue panel and restarts the full count from 11; case 12 of the Escape
    /// handler also calls it.
    /// </summary>
    public void StartContinuePanelTimer()
    {
        PlayerPrefs.SetInt("BackButton", -1);
        myLevelUIManager.audioManager.PlayButtonClickSound();
        myLevelUIManager.panelContinueYes.SetActive(false);
        myLevelUIManager.panelContinue.SetActive(true);
        panelTimer = 11;
        InvokeRepeatingTime();
    }

    /// <summary>
    /// Waits two seconds before the completion panel.
    /// </summary>
    public void LevelEndFinal()
    {
        Invoke("ShowLevelEndPanel", 2);
    }


    /// <summary>
    /// Banks the run: coinCount is added to "TotalCoins", "TempPrizeVal" is added to "TotalGems",
    /// and "TempLivesVal" is handed to the life manager. Each call adds to the stored totals again.
    /// </summary>
    void ShowLevelEndPanel()
    {           
        inputManager.enabled = false;
        myLevelUIManager.levelEndSlider.gameObject.SetActive(false);
        myLevelUIManager.powerupUI.gameObject.transform.parent.gameObject.SetActive(false);
        myLevelUIManager.pauseButton.SetActive(false);
        myLevelUIManager.coinParent.SetActive(false);

        totCoins = PlayerPrefs.GetInt("TotalCoins");// for panel display only
        totCoins += coinCount;
        PlayerPrefs.SetInt("TotalCoins", totCoins);

        totGems = PlayerPrefs.GetInt("TotalGems");
        totGems += PlayerPrefs.GetInt("TempPrizeVal");
        PlayerPrefs.SetInt("TotalGems", totGems);

        lifeManager.GiveLives(PlayerPrefs.GetInt("TempLivesVal"));
        myLevelUIManager.panelLevelCompleted.SetActive(true);
        myLevelUIManager.LevelCompTotCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
        myLevelUIManager.LevelCompTotGems.text = PlayerPrefs.GetInt("TotalGems").ToString();

        // Reports a one-based level number, so sub-chapter 11 reports 12; the callback ignores
        // whether the report succeeded.
        Social.ReportScore(currentSubChapterVal + 1, "LEADERBOARD_ID_PLACEHOLDER", (bool success) =>
        {
        });

        //adding analytics
        string eventName = "levelCompleted";
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("levelnumber", gameEndDist.GetComponent<EndScene>().subChapter);
        parameters.Add("life", lifeManager.getAmountOfLives());
        parameters.Add("gems", PlayerPrefs.GetInt("TotalGems"));
        parameters.Add("gold", PlayerPrefs.GetInt("TotalCoins"));
        Analytics.CustomEvent(eventName, parameters);
    }
    
    /// <summary>
    /// Hides the same four HUD elements that ShowLevelEndPanel hides, without banking anything.
    /// </summary>
    public void HeroWon()
    {
        myLevelUIManager.levelEndSlider.gameObject.SetActive(false);
        myLevelUIManager.coinParent.SetActive(false);
        myLevelUIManager.powerupUI.gameObject.transform.parent.gameObject.SetActive(false);
        myLevelUIManager.pauseButton.SetActive(false);
    }

    /// <summary>
    /// gemcount is the price of this continue. With enough stored gems, the hero is marked alive at
    /// once and the panel plays its "Reverse" trigger, while the reset waits in
    /// DelayOnClickCheckPoint. With too few, the gem warning opens and Escape state 13 lets Escape
    /// close it back to state 12.
    /// </summary>
    public void OnClickContinueCheckPoint(int gemcount)
    {
        // The first continue sets the hero alive, so a second tap during its delay does nothing.
        if (!hero.isHeroDead)
        {
            return;
        }
        hero.isGamePaused = true;
        hero.isHeroStoped = false;
        totGems = PlayerPrefs.GetInt("TotalGems");
        if (totGems >= gemcount)
        {
            // WaitForSeconds counts scaled time, so the one-second wait in DelayOnClickCheckPoint
            // could not finish while timeScale stayed at 0.
            Time.timeScale = 1;//inerror craft kaya binalik to
            PlayerPrefs.SetInt("BackButton", -1);
            hero.isHeroDead = false;
            myLevelUIManager.panelLevelFailed.transform.GetChild(0).GetComponent<Animator>().SetTrigger("Reverse");
            StartCoroutine(DelayOnClickCheckPoint(gemcount));
        }
        else
        {
            myLevelUIManager.OnClickOpenPurchaseGemWarnigPanel();
            PlayerPrefs.SetInt("BackButton", 13);
        }
    }

    /// <summary>
    /// After one second, it clears powerups and animator triggers, swaps the failed panel for the
    /// continue panel, and puts the hero back at x 0, y 0.24, at the checkpoint's z. Physics is
    /// re-enabled, with the X position and rotation frozen.
    /// </summary>
    IEnumerator DelayOnClickCheckPoint(int val)
    {        
        yield return new WaitForSeconds(1);
        coinPowerup.SetActive(false);
        shieldPowerup = false;
        hero.HideHeroPowerupEffects();
        hero.heroAnimator.ResetTrigger("HRot"); // kanina magkaiba ung rot at jump pero now same jump na lng both
        hero.heroAnimator.ResetTrigger("HJump");
        hero.heroAnimator.ResetTrigger("HFury");
        hero.heroAnimator.ResetTrigger("HLaunch");
        inputManager.enabled = true;// to fix input failed continue         
        hero.swordTrail.Deactivate();
        myLevelUIManager.watchVideoButton.interactable = true;
        myLevelUIManager.panelLevelFailed.SetActive(false);
        myLevelUIManager.panelContinue.SetActive(true);
        myLevelUIManager.panelContinueYes.SetActive(false);
        myLevelUIManager.panelBackToMenu.SetActive(false);
        // The deduction uses the totGems value read when the button was pressed; for example, 30
        // stored with val 10 leaves 20.
        totGems -= val;
        PlayerPrefs.SetInt("TotalGems", totGems);

        //adding analytics
        string eventName = "levelContinued";
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("levelnumber", gameEndDist.GetComponent<EndScene>().subChapter);
        parameters.Add("life", lifeManager.getAmountOfLives());
        parameters.Add("gems", PlayerPrefs.GetInt("TotalGems"));
        parameters.Add("gold", PlayerPrefs.GetInt("TotalCoins"));
        parameters.Add("conntinue_gems", val);
        parameters.Add("percentage", Mathf.RoundToInt(hero.percentageRemainVal));
        Analytics.CustomEvent(eventName, parameters);

        myMainCam.enabled = true;// added to fix camera 
        hero.transform.rotation = Quaternion.identity;
        hero.heroCollider.enabled = true;
        myLevelUIManager.isPointerEnterPauseButton = false;
        hero.canMoveLeft = true;
        hero.canMoveRight = true;
        hero.canLR = true;
        hero.transform.position = new Vector3(0, 0.24f, myCheckPoint.heroCheckpointPos.z);
        hero.heroAnimator.speed = 0;
        hero.isHeroInPos = false;
        hero.heroCollider.center = new Vector3(0f, 0.9f, 0f); // to prevent from slidinga after hero death
        hero.heroCollider.height = 1.8f; // to prevent from slidinga after hero death
        hero.heroRigidbody.useGravity = true;
        hero.heroRigidbody.isKinematic = false;
        hero.heroRigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
        hero.heroShadow.SetActive(true);
        hero.canJump = true;

        // The prison villain is placed 6 units behind the hero. DelaySpeedVal sets its animator
        // speed to 0 at 0.2 s, after the CheckPoint trigger has been set, and StartCheckPointTimer
        // releases it.
        if (isEnemyChasingHero == true)
        {
            prisonVillain.transform.position = new Vector3(myCheckPoint.enemyPos, 0.6f, hero.transform.position.z - 6); //inalis kasi nagslide sya pag thrown
            prisonVillain.followMarker.transform.position = new Vector3(-0.25f, prisonVillain.followMarker.transform.position.y, prisonVillain.transform.position.z + 2);//new
            prisonVillain.GetComponent<Animator>().SetTrigger("CheckPoint");           
            prisonVillain.reduceSpeedby = 0;
            prisonVillain.canControlByTrigger = true;
            prisonVillain.canStopVillain = true;
            Invoke("DelaySpeedVal", 0.2f);       
        }

        // When the hero is chasing, the mountain villain is placed 5.1 units ahead with the
        // checkpoint's HP and held still until the countdown ends. The hero's animation depends on
        // whether EscVillainreached was set, and that flag is cleared here.
        if (hero.isHeroChasing)
        {
            mountainVillain.resetTimer = true;
            mountainVillain.reduceSpeedby = 0;
            mountainVillain.transform.position = new Vector3(myCheckPoint.enemyPos, 0.24f, hero.transform.position.z + 5.1f);
            mountainVillain.CanControlByTrigger = true;
            mountainVillain.lifeCount = myCheckPoint.escapeVillainHP;
            mountainVillain.text.text = mountainVillain.lifeCount.ToString();
            mountainVillain.GetComponent<Animator>().speed = 0;
            mountainVillain.speed = 0;
            mountainVillain.GetComponent<Animator>().SetTrigger("MCRun");
            myLevelUIManager.levelFailedText.text = String.Empty;
            if (hero.escVillain.EscVillainreached == true)
            {
                hero.heroAnimator.SetTrigger("HeroRun");
                hero.heroAnimator.SetBool("Won", true);
                hero.escVillain.EscVillainreached = false;
            }
            else
            {
                hero.heroAnimator.SetTrigger("CheckPoint");
            }
        }
        else
        {
            hero.heroAnimator.SetTrigger("CheckPoint");
        }        
        // Enemies and obstacles are reset before the camera snaps back and the countdown starts.
        soldierManager.EnemyResetScript();        
        hero.isHeroInPos = false;
        if (isObstOnScene)
        {
            obstManager.ObstaclesReset();
        }
        ContinueFromCheckPoint();
    }

    void DelaySpeedVal()
    {
        prisonVillain.GetComponent<Animator>().speed = 0;
    }

    void ContinueFromCheckPoint()
    {
        myMainCam.transform.position = myCheckPoint.camCheckpointPos; // so hero wont get warp pag continue                    
        StartCoroutine(StartCheckPointTimer());               
    }

    /// <summary>
    /// CheckPointCounter starts at 4 and drops before each display, so the text shows 3, 2, 1, one
    /// second apart, and the game unpauses only after the third wait. The end restores speed 7,
    /// sound and the HUD, clears isLevelFailed and stores Escape state 8.
    /// </summary>
    IEnumerator StartCheckPointTimer()
    {
        hero.HeroCheckPointResetVal();
        float CheckPointCounter = 4;        
        for (float i = 0; i < 3; i++) // para paulit ulit display ng timer 
        {
            CheckPointCounter--;
            checkpointCounterText.text = CheckPointCounter.ToString();
            yield return new WaitForSeconds(1);
        }
        hero.isGamePaused = false;        
        myLevelUIManager.levelEndSlider.gameObject.SetActive(true);
        myLevelUIManager.pauseButton.SetActive(true);
        myLevelUIManager.coinParent.SetActive(true);
        hero.canAttack = true;
        hero.GetComponent<Animator>().applyRootMotion = false;
        bgmAudioSource.GetComponent<AudioSource>().enabled = true;
        hero.PlayRunSoundBack();
        if (isEnemyChasingHero == true)
        {
            prisonVillain.GetComponent<Animator>().speed = 1;
            prisonVillain.GetComponent<Animator>().SetTrigger("CheckPoint");// to continue
            prisonVillain.CheckPointReset();
            prisonVillain.canControlByTrigger = true;
            prisonVillain.canStopVillain = false;
            prisonVillain.GetComponent<Animator>().ResetTrigger("CheckPoint");
        }
        if (hero.isHeroChasing == true)
        {
            mountainVillain.CanControlByTrigger = true;
            mountainVillain.GetComponent<Animator>().speed = 1;
            mountainVillain.speed = 7;
            // The enemy sound volume comes from the stored "SFX" setting.
            hero.audioManager.enemyAs.volume = PlayerPrefs.GetFloat("SFX");
        }
        checkpointCounterText.text = String.Empty;
        hero.heroAnimator.speed = 1;
        hero.heroMoveSpeed = 7;
        hero.isHeroInActionMode = false;
        isLevelFailed = false;
        PlayerPrefs.SetInt("BackButton", 8);
    }

    /// <summary>
    /// The parameter shadows the totGems field; the amount is added straight to the stored
    /// "TotalGems", the store label is refreshed and the in-app panel closes.
    /// </summary>
    public void GemsPurchase(int totGems)
    {
        int tempTotGems = PlayerPrefs.GetInt("TotalGems");
        tempTotGems += totGems;
        PlayerPrefs.SetInt("TotalGems",tempTotGems);
        myLevelUIManager.inApptextGems.text = PlayerPrefs.GetInt("TotalGems").ToString();
        myLevelUIManager.OnClickCloseInAppPanel();
    }

}
