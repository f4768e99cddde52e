/*
 * Drives every menu screen of the game's NGUI interface: it switches which panel groups are
 * active, wires button delegates to shop, settings, pause, exit and rate actions, and writes
 * score, coin and lap numbers into labels. Start loads saved settings, shows the start or role
 * screen, registers buttons, and may immediately run GameStart when a run-again flag is set.
 * GameStart instantiates the player through GameManager and stores its CharacterControl in cc,
 * which the pause and resume delegates then use. Role selection is a horizontal slide whose
 * TargetPos encodes the chosen character index, persisted through PlayerPrefsX.
 */
using UnityEngine;
using System.Collections;

public class GameGUIManager : MonoBehaviour
{
    public GameObject StartGUIObject;
    public GameObject SettingGUIObject;
    public GameObject PlayingGUIObject;
    public GameObject PauseGUIObject;
    public GameObject StoreGUIObject;
    public GameObject RoleGUIObject;
    public GameObject StatsGUIObject;
    public GameObject ExitGUIObject;
    public GameObject CoverObject;
    public GameObject RateObject;
    public GameObject LapObject;
    
    public NGUIButtonAction Button_PlayGame;
    public NGUIButtonAction Button_More;
    public NGUIButtonAction Button_Score;
    public NGUIButtonAction Button_Setting;
    public NGUIButtonAction Button_Store;
    public NGUIButtonAction Button_Pause;
    public NGUIButtonAction Button_Resume;
    public NGUIButtonAction Button_Start;
    public NGUIButtonAction Button_RunAgain;
    public NGUIButtonAction Button_Exit;
    public NGUIButtonAction Button_Rate;
    public GameAudioControler AudioControler;

    public UISlider BGAudioControlSlider;
    public UISlider EffectAudioControlSlider;
    public UISlider SensitivityControlSlider;

    public NGUIButtonAction PropExtractCoin_Buy;
    public NGUIButtonAction PropSpeedUp_Buy;
    public NGUIButtonAction PropNoEmemy_Buy;
    public NGUIButtonAction PropSlowDown_Buy;
    public NGUIButtonAction PropGirl_Buy;
    public NGUIButtonAction PropUncle_Buy;
    public NGUIButtonAction PropCat_Buy;
    public NGUIButtonAction PropRobot_Buy;

    /// <summary>
    /// Indexed by prop id; the four normal props 0 to 3 set a slider each in SetNormalPropStatus.
    /// </summary>
    public UISlider[] PropSlider;
    public UILabel[] PropPriceText;
    /// <summary>
    /// Indexed by prop id 0 to 7, covering normal props and the character props 4 to 7.
    /// </summary>
    public UILabel[] PropInfoText;
    /// <summary>
    /// Indexed by prop id minus 4, so character prop 4 uses element 0.
    /// </summary>
    public GameObject[] ButtonBuyObject;
    public UILabel CoinText;

    private GameManager m_GameManager;
    private PropManager m_PropManager;

    /// <summary>
    /// Assigned in GameStart once the player exists; the Resume delegate re-enables it, so pausing
    /// before GameStart has finished leaves it null.
    /// </summary>
    private CharacterControl cc;

    public UILabel SoreText;
    public UILabel GoldText;
    public UILabel LapText;
    public UILabel LapText1;
    /// <summary>
    /// Filled in the order score, distance, coins, lap, the same order as GamePauseText.
    /// </summary>
    public UILabel[] GameResultText;

    public NGUIButtonAction Button_RoleLeft;
    public NGUIButtonAction Button_RoleRight;
    public NGUIButtonAction Button_RoleStart;
    public NGUIButtonAction Button_RoleShop;

    /// <summary>
    /// Slide destination for PlayerSelectParent's local x; each character occupies a 2-unit step,
    /// so index 2 sits at -4.
    /// </summary>
    private float TargetPos = 0f;
    private float CurrentPos;
    public GameObject PlayerSelectParent;
    public GameObject PlayerSelectObject;

    public UICheckbox[] PlayerSelectCheck;

    public UISprite PlayerLock;

    public GameObject Button_RunAgainDisable;

    public UILabel[] GamePauseText;

    public UILabel PlayerBestScore;
    public UILabel PlayerMostCoins;
    public UILabel PlayerFarthestDistance;
    public UILabel PlayerTotalCoins;
    public UILabel PlayerTotalDistance;
    public UILabel PlayerToatlLap;

    public NGUIButtonAction Button_Quit;
    public NGUIButtonAction Button_QuitCancel;
    public NGUIButtonAction Button_RateSure;
    public NGUIButtonAction Button_RateCancel;
     
    public UISprite UISpriteText;

    public GameObject GuiderJumpGUIObject;
    public GameObject GuiderGlideGUIObject;
    public GameObject GuiderTurnLeftGUIObject;
    public GameObject GuiderTurnRightGUIObject;
    public GameObject GuiderWaveGUIObject;
    
    void Awake()
    {
        // Runs in Awake so m_GameManager exists before OnEnable, whose slide path reads
        // m_GameManager.PropKey.
        m_GameManager = Camera.mainCamera.GetComponent<GameManager>();
    }
    
    // Use this for initialization
    void Start()
    {
        m_PropManager = GameObject.Find("PropManager").GetComponent<PropManager>();
        // Saved slider values are restored before any screen is shown.
        SetDefaultGUIValue();
        ShowStartGUI();

        RegisterButtonEvent();

        if (PlayerPrefs.HasKey(GlobalVariables.Sensitivity))
        {
            // The saved sensitivity is copied into the global here as well, so gameplay uses it
            // even if the settings sliders never report a change.
            GlobalVariables.SensitivityValue = PlayerPrefsX.GetFloatArray(GlobalVariables.Sensitivity)[0];
        }

        //播放背景音乐
        BackGroundMusicInit();

        //重玩处理
        if (GlobalVariables.IsRunAgain == true)
        {
            // The flag is cleared before starting so the auto-start happens once per RunAgain
            // press.
            GlobalVariables.IsRunAgain = false;
            StartCoroutine(GameStart());
        }

        try
        {
            // The returned value acts as a percent: Random.Range(1, 101) yields 1 to 100, so a
            // value of 30 shows the ad for 30 of the 100 outcomes, 0 never and 100 always. Any
            // exception is swallowed so an ad failure cannot stop startup.
            int adProbability = AdProbality.Instance.GetADProbality("gamestart");
            int randomnum = Random.Range(1, 101);
            if (randomnum <= adProbability)
            {
                AdunionIns.Instance.ShowFullScreenAdCs("gamestart");
            }
        }
        catch (System.Exception) { }
    }

    void OnEnable()
    {
        InitStatus();
    }

    private void RegisterButtonEvent()
    {

        // Opens an external listing page in the browser.
        Button_More.OnActived = delegate()
        {
            Application.OpenURL("http://list.example/android?language=en&tag=crosspromo");
            return;
        };

        Button_PlayGame.OnActived = delegate()
        {
            StartCoroutine(GameStart());
            return;
        };

        Button_Store.OnActived = delegate()
        {
            ShowGameShop();
            return;
        };

        Button_Setting.OnActived = delegate()
        {
            ShowGameSetting();
            return;
        };

         Button_Score.OnActived = delegate()
        {
            ShowGameScore();
            return;
        };

        Button_Start.OnActived = delegate()
        {
            // Resets timeScale because this button can be pressed from the frozen pause screen.
            Time.timeScale = 1;
            // IsShowStartGUI true makes ShowStartGUI pick the main start panel rather than role
            // select; IsReLoadScene true makes the settings handlers ignore slider changes.
            GlobalVariables.IsShowStartGUI = true;
            GlobalVariables.IsReLoadScene = true;
            ShowStartGUI();
            m_GameManager.GameInit();
        };

        // Indices 0 to 3 go to BuyNormalPropsAction and 4 to 7 to BuyPlayerPropsAction, the same
        // ids used by PropInfoText and PropKey.
        PropExtractCoin_Buy.OnActived = delegate()
        {
            m_PropManager.BuyNormalPropsAction(0);
            return;
        };

        PropSpeedUp_Buy.OnActived = delegate()
        {
            m_PropManager.BuyNormalPropsAction(1);
            return;
        };

        PropNoEmemy_Buy.OnActived = delegate()
        {
            m_PropManager.BuyNormalPropsAction(2);
            return;
        };

        PropSlowDown_Buy.OnActived = delegate()
        {
            m_PropManager.BuyNormalPropsAction(3);
            return;
        };

        PropGirl_Buy.OnActived = delegate()
        {
            m_PropManager.BuyPlayerPropsAction(4);
            return;
        };

        PropUncle_Buy.OnActived = delegate()
        {
            m_PropManager.BuyPlayerPropsAction(5);
            return;
        };

        PropCat_Buy.OnActived = delegate()
        {
            m_PropManager.BuyPlayerPropsAction(6);
            return;
        };

        PropRobot_Buy.OnActived = delegate()
        {
            m_PropManager.BuyPlayerPropsAction(7);
            return;
        };

        Button_RunAgain.OnActived = delegate()
        {
            // IsRunAgain is read by a later Start, which consumes it and launches GameStart
            // directly.
            GlobalVariables.IsRunAgain = true;
            GlobalVariables.IsShowStartGUI = true;
            GlobalVariables.IsReLoadScene = true;
            ShowStartGUI();
            m_GameManager.RestartGame();
        };

        // The left button calls NextPlayer, which moves TargetPos up by 2 toward index 0, and the
        // right button calls PrePlayer, which moves it down.
        Button_RoleLeft.OnActived = delegate()
        {
            NextPlayer();
        };
        Button_RoleRight.OnActived = delegate()
        {
            PrePlayer();
        };
        // Identical to Button_Start, so both paths reset time, flags and the game the same way.
        Button_RoleStart.OnActived = delegate()
        {
            Time.timeScale = 1;
            GlobalVariables.IsShowStartGUI = true;
            GlobalVariables.IsReLoadScene = true;
            ShowStartGUI();
            m_GameManager.GameInit();
        };
        Button_RoleShop.OnActived = delegate()
        {
            // Shows only the store, leaving the start and role panels hidden until another screen
            // is chosen.
            StartGUIObject.SetActiveRecursively(false);
            PlayerSelectObject.SetActiveRecursively(false);
            StoreGUIObject.SetActiveRecursively(true);
            RoleGUIObject.SetActiveRecursively(false);
        };

        Button_Exit.OnActived = delegate()
        {
            ShowExitWindow(true);
        };

        Button_Quit.OnActived = delegate()
        {
            AdunionIns.Instance.DestroyAdsCs();
            Application.Quit();
        };
        Button_QuitCancel.OnActived = delegate()
        {
            ShowExitWindow(false);
            ShowStartGUI();
        };
        Button_Rate.OnActived = delegate()
        {
            ShowRateWindow(true);
        };
        Button_RateSure.OnActived = delegate()
        {
            // Opens the app's store page, then closes the rate window.
            Application.OpenURL("market://details?id=com.example.runner.en");
            ShowRateWindow(false);
        };
        Button_RateCancel.OnActived = delegate()
        {
            ShowRateWindow(false);
            ShowStartGUI();
        };
        
    }
    public void ShowStartGUI()
    {
        // The music restarts with whatever clip is currently assigned, so after GameStart it is
        // clip 1 until BackGroundMusicInit switches back to clip 0.
        AudioControler.BackGroundMusic.Play();
        AudioControler.gameObject.GetComponent<AudioListener>().enabled = true;
        // The flag chooses between the start panel and the role-select panel; both branches hide
        // the other panels and the lap display.
        if (GlobalVariables.IsShowStartGUI)
        {
            SettingGUIObject.SetActiveRecursively(false);
            PlayingGUIObject.SetActiveRecursively(false);
            PauseGUIObject.SetActiveRecursively(false);
            StoreGUIObject.SetActiveRecursively(false);
            RoleGUIObject.SetActiveRecursively(false);
            PlayerSelectObject.SetActiveRecursively(false);
            StatsGUIObject.SetActiveRecursively(false);
            ExitGUIObject.SetActiveRecursively(false);
            RateObject.SetActiveRecursively(false);

            StartGUIObject.SetActiveRecursively(true);
            LapObject.SetActiveRecursively(false);
        }
        else
        {
            SettingGUIObject.SetActiveRecursively(false);
            PlayingGUIObject.SetActiveRecursively(false);
            PauseGUIObject.SetActiveRecursively(false);
            StoreGUIObject.SetActiveRecursively(false);
            StartGUIObject.SetActiveRecursively(false);
            StatsGUIObject.SetActiveRecursively(false);
            ExitGUIObject.SetActiveRecursively(false);
            RateObject.SetActiveRecursively(false);

            RoleGUIObject.SetActiveRecursively(true);
            PlayerSelectObject.SetActiveRecursively(true);
            LapObject.SetActiveRecursively(false);
            // Refreshes the checkbox, lock sprite and run-again button for the character at
            // TargetPos.
            PlayerSelectCheckBoxControl();
        }
    }

    public void ShowGameSetting()
    {

        // Clearing IsReLoadScene lets the volume and sensitivity handlers apply slider changes
        // made on this screen.
        GlobalVariables.IsReLoadScene = false;
        // Renderers under the start panel are disabled first, and then the panel itself is
        // deactivated.
        SetRenderActiveRecursively(StartGUIObject, false);
        StartGUIObject.SetActiveRecursively(false);
        SettingGUIObject.SetActiveRecursively(true);
    }

    
    public IEnumerator GameStart()
    {
        // The pause button's collider stays off until the player exists, because the pause
        // delegate needs cc.
        Button_Pause.gameObject.GetComponent<BoxCollider>().enabled = false;
        AudioControler.BackGroundMusic.clip = AudioControler.BackGroundAudioClip[1];
        AudioControler.BackGroundMusic.Play();
        PlayingGUIObject.SetActiveRecursively(true);
        StartGUIObject.SetActiveRecursively(false);
        LapObject.SetActiveRecursively(false);

        Animation camAni = Camera.mainCamera.GetComponent<Animation>();
        camAni.clip = camAni.GetClip("Camera_Start");
        camAni.Play("Camera_Start");

        // Waits 2.5 seconds for the Camera_Start animation before creating the player, then
        // another 0.5 seconds before the follow camera targets it.
        yield return new WaitForSeconds(2.5f);
        GameObject player = m_GameManager.InstantiatePlayer();
        yield return new WaitForSeconds(0.5f);
        Camera.mainCamera.GetComponent<SmoothFollow>().target = player.transform;
        cc = player.GetComponent<CharacterControl>();
        // Per-run values are reset here: three lives, lap 1, and zeroed barrier and recorded-lap
        // counts.
        cc.m_GameManager.PlayerVarManager.Life = 3;
        cc.m_GameManager.PlayerVarManager.Lap = 1; 
        cc.m_GameManager.BarrierCount = 0;
        cc.m_GameManager.RecordLap = 0;
        Button_Pause.gameObject.GetComponent<BoxCollider>().enabled = true;
        // The delegate is reassigned on every GameStart, replacing any earlier one.
        Button_Pause.OnActived = delegate()
        {
            ShowGamePause();
            try
            {
                int adProbability = AdProbality.Instance.GetADProbality("gamepause");
                int randomnum = Random.Range(1, 101);
                if (randomnum <= adProbability)
                {
                    AdunionIns.Instance.ShowFullScreenAdCs("gamepause");
                }
            }
            catch (System.Exception) { }
        };
    }

    
    public void ShowGamePause()
    {
        // Resume relies on the field cc from GameStart, while the pause branch below uses a local
        // found by the object name "Player".
        Button_Resume.OnActived = delegate()
        {
            cc.enabled = true;
            Time.timeScale = 1;
            PlayingGUIObject.SetActiveRecursively(true);
            PauseGUIObject.SetActiveRecursively(false);
            AudioControler.BackGroundMusic.Play();
            AudioControler.gameObject.GetComponent<AudioListener>().enabled = true;
        };

        GameObject player = GameObject.Find("Player");
        // If no object named Player exists, nothing is paused; only the Resume delegate has been
        // reassigned.
        if (player)
        {
            CharacterControl cc = player.GetComponent<CharacterControl>();
            cc.enabled = false;
            // timeScale 0 freezes time-scaled updates and WaitForSeconds; Resume sets it back to
            // 1.
            Time.timeScale = 0;
            PlayingGUIObject.SetActiveRecursively(false);
            PauseGUIObject.SetActiveRecursively(true);
            AudioControler.BackGroundMusic.Pause();
            // Score and meters are floats truncated by the int cast, so 152.9 meters shows as 152.
            ShowGamePauseScoreText((int)cc.CurrentScores, (int)cc.CurrentMeters, cc.CurrentCoins, cc.m_GameManager.PlayerVarManager.Lap);
            AudioControler.gameObject.GetComponent<AudioListener>().enabled = false;
        }

    }

    public void ShowGamePauseScoreText(int score,int distance,int coin,int lap)
    {
        GamePauseText[0].text = score.ToString();
        GamePauseText[1].text = distance.ToString();
        GamePauseText[2].text = coin.ToString();
        GamePauseText[3].text = lap.ToString();
        // A banner is requested each time the pause numbers are written.
        AdunionIns.Instance.ShowBannerAdCs(7);
    }
   
    public void ShowGameResult()
    {
        SettingGUIObject.SetActiveRecursively(false);
        PlayingGUIObject.SetActiveRecursively(false);
        PauseGUIObject.SetActiveRecursively(false);
        StoreGUIObject.SetActiveRecursively(false);
        StartGUIObject.SetActiveRecursively(false);
        StatsGUIObject.SetActiveRecursively(false);
        // The result screen reuses the role-select panels instead of having its own panel.
        RoleGUIObject.SetActiveRecursively(true);
        PlayerSelectObject.SetActiveRecursively(true);
        // The disabled run-again placeholder is hidden here, so the run-again button's state is
        // whatever PlayerSelectCheckBoxControl last set.
        Button_RunAgainDisable.SetActiveRecursively(false);

        BackGroundMusicInit();
        AdunionIns.Instance.ShowBannerAdCs(7);
    }

    public void SetResultText(int score,int distance,int coin,int lap)
    {
        GameResultText[0].text = score.ToString();
        GameResultText[1].text = distance.ToString();
        GameResultText[2].text = coin.ToString();
        GameResultText[3].text = lap.ToString();
    }

    void InitStatus()
    {
        // While a slide is still moving, with TargetPos more than 0.1 from the current x, enabling
        // does not restart or redirect it.
        if (Mathf.Abs(TargetPos - PlayerSelectParent.transform.localPosition.x) > 0.1f)
        {
            return;
        }
        int playerSelected = 0;
        if (PlayerPrefs.HasKey(GlobalVariables.PlayerSelectedID))
        {
            playerSelected = PlayerPrefsX.GetIntArray(GlobalVariables.PlayerSelectedID)[0];
        }
        // A saved index of 3 gives TargetPos -6; with no saved key, index 0 and position 0 are
        // used.
        TargetPos = playerSelected * -2f;
        foreach (UICheckbox checkbox in PlayerSelectCheck)
        {
            checkbox.isChecked = false;
        }
        PlayerSelectCheck[playerSelected].isChecked = true;
        Slide();

    }

    void Slide()
    {

        CurrentPos = PlayerSelectParent.transform.localPosition.x;
        iTween.Stop(this.gameObject, "value");
        // Any running value tween on this object is stopped first, then a 0.8-second linear tween
        // calls ApplySlide each frame with the interpolated x.
        iTween.ValueTo(this.gameObject, iTween.Hash("time", 0.8f, "from", CurrentPos, "to", TargetPos, "easetype", iTween.EaseType.linear, "onupdate", "ApplySlide"));
        // The checkboxes update at the start of the slide, from TargetPos, not when it ends.
        PlayerSelectCheckBoxControl();
    }

    void ApplySlide(float position)
    {
        // Only x is driven; y and z are reset to 0 on every update.
        PlayerSelectParent.transform.localPosition = new Vector3(position, 0f, 0f);
    }

    public void NextPlayer()
    {
        // Input is ignored while a slide is in progress, so rapid presses cannot add several steps
        // to TargetPos.
        if (Mathf.Abs(TargetPos - PlayerSelectParent.transform.localPosition.x) > 0.1f) return;
        // Only moves when x is at or below -1.5, so at index 0 (x 0) nothing happens.
        if (PlayerSelectParent.transform.localPosition.x <= -1.5f)
        {
            TargetPos += 2f;
            Slide();
        }
    }

    public void PrePlayer()
    {
        if (Mathf.Abs(TargetPos - PlayerSelectParent.transform.localPosition.x) > 0.1f) return;
        // Allowed while x is at or above -6.5, so the lowest reachable target is -8, index 4; the
        // reachable indices are 0 to 4.
        if (PlayerSelectParent.transform.localPosition.x >= -6.5f)
        {
            TargetPos += -2f;
            Slide();
        }
    }

    public void PlayerSelectCheckBoxControl()
    {
        foreach (UICheckbox checkbox in PlayerSelectCheck)
        {
            checkbox.isChecked = false;
        }
        // Recovers the index from TargetPos: -6 / 2 gives -3, Abs gives 3, and its string "3"
        // parses to 3.
        int id = int.Parse((Mathf.Abs(TargetPos / 2)).ToString());
        PlayerSelectCheck[id].isChecked = true;
        // Index 0 is always unlocked; others are unlocked only when the PropKey entry of the
        // matching character prop exists, index 1 checking PropKey[4] and index 4 checking
        // PropKey[7].
        if (id == 0)
        {
            PlayerLock.enabled = false;
            Button_RunAgainDisable.SetActiveRecursively(false);
            Button_RunAgain.gameObject.SetActiveRecursively(true);
            // Only an unlocked choice is saved, so the stored selection is never a locked
            // character.
            PlayerPrefsX.SetIntArray(GlobalVariables.PlayerSelectedID, new int[] { id });
        }
        else if (PlayerPrefs.HasKey(m_GameManager.PropKey[3 + id]))
        {
            PlayerLock.enabled = false;
            Button_RunAgainDisable.SetActiveRecursively(false);
            Button_RunAgain.gameObject.SetActiveRecursively(true);
            PlayerPrefsX.SetIntArray(GlobalVariables.PlayerSelectedID, new int[] { id });
        }
        else
        {
            PlayerLock.enabled = true;
            Button_RunAgain.gameObject.SetActiveRecursively(false);
            // For a locked character the working run-again button is swapped for its disabled
            // placeholder.
            Button_RunAgainDisable.SetActiveRecursively(true);
        }

    }

    public void ShowGameShop()
    {
        StartGUIObject.SetActiveRecursively(false);
        PlayerSelectObject.SetActiveRecursively(false);
        StoreGUIObject.SetActiveRecursively(true);
    }

    public void SetNormalPropStatus(int propID, float sliderValue, string coin, bool isFirstBuy,
        System.Collections.Generic.List<Prop> GamePropConfig)
    {
        PropSlider[propID].sliderValue = sliderValue;
        PropPriceText[propID].text = coin;
        if (PlayerPrefs.HasKey(m_GameManager.PropKey[propID]))
        {
            // The first element of the saved array is a level: 1 to 4 picks Time[level], 5 reuses
            // Time[4], and 0 or anything above 5 leaves the info text as it was. For example,
            // level 5 shows the same text as level 4.
            int time = PlayerPrefsX.GetIntArray(m_GameManager.PropKey[propID])[0];
            if (time > 0 && time <= 4)
            {
                PropInfoText[propID].text = GamePropConfig[propID].Info[0] + GamePropConfig[propID].Time[time]
                    + " " + GamePropConfig[propID].Info[1];
            }
            else if (time == 5)
            {
                PropInfoText[propID].text = GamePropConfig[propID].Info[0] + GamePropConfig[propID].Time[4]
                    + " " + GamePropConfig[propID].Info[1];
            }
        }
    }

    public void SetPlayerPropStatus(int propID,System.Collections.Generic.List<Prop> GamePropConfig)
    {
        // Only owned character props change; the description is moved and rescaled, and the buy
        // button and its ValueLabel are hidden by scaling them to zero instead of deactivating
        // them.
        if (PlayerPrefs.HasKey(m_GameManager.PropKey[propID]))
        {
            PropInfoText[propID].text = GamePropConfig[propID].Info[0];
            PropInfoText[propID].transform.localPosition = new Vector3(-100,10,0);
            PropInfoText[propID].transform.localScale = new Vector3(30,30,0);
            PropInfoText[propID].lineWidth = 300;
            ButtonBuyObject[propID - 4].transform.localScale = Vector3.zero;
            ButtonBuyObject[propID - 4].transform.parent.FindChild("ValueLabel").localScale = Vector3.zero;
        }
    }

    public void ShowExitWindow(bool show)
    {
        // The ad check runs only when opening a window that is not already open, so repeated show
        // calls do not show repeated ads.
        if ((show == true) && (ExitGUIObject.active == false))
        {
            try
            {
                int adProbability = AdProbality.Instance.GetADProbality("gameexit");
                int randomnum = Random.Range(1, 101);
                if (randomnum <= adProbability)
                {
                    AdunionIns.Instance.ShowFullScreenAdCs("gameexit");
                }
            }
            catch (System.Exception) { }
        }
        ExitGUIObject.SetActiveRecursively(show);
    }

    public void ShowRateWindow(bool show)
    {
        RateObject.SetActiveRecursively(show);
        // The sprite name comes from the system language enum's name, for example "English", so
        // the atlas needs a sprite with that name for each language.
        UISpriteText.spriteName = Application.systemLanguage.ToString();
    }

    public void ShowGameScore()
    {
        StartGUIObject.SetActiveRecursively(false);
        SettingGUIObject.SetActiveRecursively(false);
        PlayingGUIObject.SetActiveRecursively(false);
        PauseGUIObject.SetActiveRecursively(false);
        StoreGUIObject.SetActiveRecursively(false);
        RoleGUIObject.SetActiveRecursively(false);
        StatsGUIObject.SetActiveRecursively(true);
    }

    public void SetGameScore(int bestscore, int mostcoins, int fdistance, int totalcoins, int totaldis,int totalLap)
    {
        PlayerBestScore.text = bestscore.ToString();
        PlayerMostCoins.text = mostcoins.ToString();
        PlayerFarthestDistance.text = fdistance.ToString();
        PlayerTotalCoins.text = totalcoins.ToString();
        PlayerTotalDistance.text = totaldis.ToString();
        PlayerToatlLap.text = totalLap.ToString();
    }
   
    public void CoinTextShow(int coinValue)
    {
        CoinText.text = coinValue.ToString();
    }
    public void ShowGameScore(float score)
    {
        SoreText.text = score.ToString();
    }

    public void ShowGameGold(float gold)
    {
        GoldText.text = gold.ToString();
    }

    public void ShowGameMeter(float meter)
    {
    }

    private void SetRenderActiveRecursively(GameObject go, bool enable)
    {
        // GetComponentsInChildren includes go itself, so its own renderer is switched too.
        Transform[] com = go.GetComponentsInChildren<Transform>();
        foreach (Transform m in com)
        {
            if (m.renderer)
            {
                m.renderer.enabled = enable;
            }
        }
    }

    void SetDefaultGUIValue()
    {
        if (PlayerPrefs.HasKey(GlobalVariables.BGAudioVolume))
        {
            BGAudioControlSlider.sliderValue = PlayerPrefsX.GetFloatArray(GlobalVariables.BGAudioVolume)[0];
        }
        if (PlayerPrefs.HasKey(GlobalVariables.EffectAudioVolume))
        {
            EffectAudioControlSlider.sliderValue = PlayerPrefsX.GetFloatArray(GlobalVariables.EffectAudioVolume)[0];
        }
        if (PlayerPrefs.HasKey(GlobalVariables.Sensitivity))
        {
            // The slider shows the stored sensitivity minus 0.5, the inverse of
            // SensitivitySetting; a stored 0.8 shows as 0.3.
            SensitivityControlSlider.sliderValue = PlayerPrefsX.GetFloatArray(GlobalVariables.Sensitivity)[0] - 0.5f;
        }
    }

    void BGAudioVomumeSetting()
    {
        // Returns without applying while IsReLoadScene is set or during the first 2 seconds of
        // Time.time.
        if ((GlobalVariables.IsReLoadScene == true)||(Time.time < 2.0f))
        {
            return;
        }
        float BGAudioValue = BGAudioControlSlider.sliderValue;
        AudioControler.BackGroundMusic.GetComponent<AudioSource>().volume = BGAudioValue;
        PlayerPrefsX.SetFloatArray(GlobalVariables.BGAudioVolume,new float[]{BGAudioValue});
    }

    void EffectAudioVomumeSetting()
    {
        if ((GlobalVariables.IsReLoadScene == true) || (Time.time < 2.0f))
        {
            return;
        }
        float EffectaudioValue = EffectAudioControlSlider.sliderValue;
        // One chained assignment gives all seven effect sources the same slider volume before it
        // is saved.
        AudioControler.GlideAudio.GetComponent<AudioSource>().volume =
        AudioControler.JumpAudio.GetComponent<AudioSource>().volume =
        AudioControler.HitGoldAudio.GetComponent<AudioSource>().volume =
        AudioControler.HitPropAudio.GetComponent<AudioSource>().volume =
        AudioControler.DeadAudio.GetComponent<AudioSource>().volume =
        AudioControler.AttackAudio.GetComponent<AudioSource>().volume =
        AudioControler.PublicAudio.GetComponent<AudioSource>().volume =
        EffectaudioValue;
        PlayerPrefsX.SetFloatArray(GlobalVariables.EffectAudioVolume, new float[]{EffectaudioValue});
    }

    void SensitivitySetting()
    {
        if ((GlobalVariables.IsReLoadScene == true) || (Time.time < 2.0f))
        {
            return;
        }
        float SensitivityValue = SensitivityControlSlider.sliderValue;
        // The slider range is shifted up by 0.5; a slider value of 0.3 gives a sensitivity of 0.8.
        SensitivityValue = 0.5f + SensitivityValue;
        Debug.Log(SensitivityValue);
        GlobalVariables.SensitivityValue = SensitivityValue;
        PlayerPrefsX.SetFloatArray(GlobalVariables.Sensitivity,new float[]{SensitivityValue});
    }

    public int GetCurrentSelectedPlayer()
    {
        // Uses the same TargetPos-to-index conversion as PlayerSelectCheckBoxControl, so this
        // returns the index being shown even when it is locked.
        return int.Parse((Mathf.Abs(TargetPos / 2)).ToString());
    }

    public void CameraInit()
    {
        Transform CamTarget = Camera.mainCamera.transform;
        Quaternion BeginQuaternion = new Quaternion();
        // Resets the main camera to a fixed pose, Euler angles (35, 180, 0) at position (0, 8,
        // -15), before playing Camera_Wave.
        BeginQuaternion.eulerAngles = new Vector3(35f, 180f, 0);
        CamTarget.rotation = BeginQuaternion;
        CamTarget.position = new Vector3(0,8,-15);

        Animation camAni = CamTarget.GetComponent<Animation>();
        camAni.clip = camAni.GetClip("Camera_Wave");
        camAni.Play();
    }

    public void BackGroundMusicInit()
    {
        // Clip 0 is restored here; GameStart switches to clip 1, and ShowGameResult calls this to
        // switch back.
        AudioControler.BackGroundMusic.clip = AudioControler.BackGroundAudioClip[0];
        AudioControler.BackGroundMusic.Play();
    }
}
