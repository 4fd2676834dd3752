/*
 * Drives the garage screen: it shows the selected car as a 3D model under CarPos with its stats,
 * upgrade levels and prices, and lets the player switch cars, buy a locked car, upgrade four stats
 * and repaint. Start records the home localPosition of each animated widget, and later animations
 * start at an offset and end at those recorded values, so Start must run before ShowPanel or any
 * other animation. Purchases call PlayerManager.GetCoins or GetTickets, chosen by the car's
 * CoinsOrDia flag, and the change happens only when that call returns true. The moveOK flag blocks
 * car switching while the slide animation runs. The back button closes the open overlay in a fixed
 * order (bonus, color, upgrade) before it leaves the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CarsView : PanelBase<CarsView>
{
    public Button btnBack, btnNextCar, btnPreCar, btnBuyCar, btnShowSign;
    public Button btnUpSpeed, btnUpBrake, btnUpFuel, btnUpAcc, btnColor, btnUp, btnShare, btnRank, btnLevel, btnSet, btnBonus,
                  btnBonusStart, btnApplyColor, btnRate, btnNext, btnGetNos, btnGetFree, btnOpenShop, btnRemoveAds,btnShowSpecial;

	public Text txtPlayerCoins, txtPlayerTickets, txtPlayerNos, txtPlayerStars,txtCarCoin, txtCarName, txtMaxSpeed, txtAcc, txtBrake, txtMaxFuel, txtAccUpCoins;

    //升级
    public Text txtLevelAcc, txtCurrentAcc, txtNextAcc;
    public Text txtLevelFuel, txtNextFuel, txtCurrentFuel, txtFuelUpCoins;
    public Text txtLevelBrake, txtCurrentBrake, txtNextBrake, txtBrakeUpCoins;
    public Text txtCurrentSpeed, txtNextSpeed,txtLevelSpeed,txtSpeedUpCoins;

    public Image imgSpeed, imgBrake, imgFuel, imgAcc, imgBonus, imgUp, imgCarInfo, imgColor,imgLevel;
    public Image imgCarInfoToPos;
    public Image imgSign;

    public RectTransform objLock, objUnLocked;
	public Button[] btnColors;
	public Transform CarPos;

    /// <summary>
    /// Level badge sprites, indexed by the car's carLevel value cast to int in UpdateInfo.
    /// </summary>
    public Sprite[] carLevel;

    /// <summary>
    /// Price icons that UpdateInfo sets to coin or dia, depending on which currency the displayed
    /// car uses.
    /// </summary>
    public Image[] ConisOrDia;
    public Sprite coin, dia;

	//切换
	public Transform Pos1,Pos2;
	/// <summary>
	/// Material holder of the displayed car instance. Each ShowCar overload that builds a car sets
	/// it, and ColorChange and ShowCarColor paint through it.
	/// </summary>
	private PlayShare playShare;
    /// <summary>
    /// Shown in place of the current value, next value and cost once a stat is at its top level.
    /// </summary>
    private string Max = "Max";
    /// <summary>
    /// The car instance currently parented under CarPos. DestroyCar clears it, and the slide
    /// coroutine replaces it when the incoming car arrives.
    /// </summary>
    private GameObject CurrCarObj;
    /// <summary>
    /// Each RectTransform/position pair below caches a widget and the localPosition it had in
    /// Start. Animations always end at these cached values, so showing the panel many times never
    /// shifts the layout.
    /// </summary>
    private Vector3 objUnLockedPos;
    private Vector3 btnBuyCarPos;
    private RectTransform btnBuyCarRct;

    private Vector3 imgUpPos;
    private RectTransform imgUpRct;

    private RectTransform imgCarInfoRct;
    /// <summary>
    /// Where the car info panel moves while the upgrade panel is open, taken from the
    /// imgCarInfoToPos placeholder.
    /// </summary>
    private Vector3 imgCarInfoToUpPos;
    private Vector3 imgCarInfoPos;

    private RectTransform btnNextRct;
    private Vector3 btnNextPos;

    private RectTransform imgLevelRct;
    private Vector3 imgLevelPos;

    private RectTransform txtCarNameRct;
    private Vector3 txtCarNamePos;

    /// <summary>
    /// False while a car slide is running. ShowCar(int, bool) clears it and the incoming car's
    /// TransfromPos sets it back, and OnBtnNextCarClick ignores presses until then.
    /// </summary>
    private bool moveOK = true;

	public override void Awake()
	{
        base.Awake();
		// The third argument is the index OnUpClick switches on: 0 speed, 1 brake, 2 fuel, 3
		// acceleration.
		RegisterBtn(btnUpSpeed,OnUpClick,0);
		RegisterBtn(btnUpBrake,OnUpClick,1);
		RegisterBtn(btnUpFuel,OnUpClick,2);
		RegisterBtn(btnUpAcc,OnUpClick,3);
		RegisterBtn(btnBonus,OnBtnBonusClick);
		RegisterBtn (btnBack, OnBtnBackClick);
		RegisterBtn (btnNext, OnBtnNextClick);
        // The same handler serves both arrows; true steps forward and false steps back.
        RegisterBtn(btnNextCar, OnBtnNextCarClick,true);
		RegisterBtn(btnPreCar, OnBtnNextCarClick,false);
		RegisterBtn(btnBuyCar,OnBtnBuyCar);
		RegisterBtn(btnGetFree, OnBtnGetFreeClick);
        RegisterBtn(btnOpenShop, OnOpenShowPanel);
        // Plays the click sound, then opens the shop's Nos panel.
        RegisterBtn(btnGetNos, () => { SoundManager.Instance.PlayAudio("click"); PanelBase<ShopView>.Instance.ShowShopNosPanel(); });
        RegisterBtn (btnColor, OnBtnColorClick);
		RegisterBtn (btnUp, OnBtnShowUpClick);
		RegisterBtn (btnApplyColor, OnBtnApplyColorClick);
		RegisterBtn (btnRate, OnBtnRateClick);
		RegisterBtn (btnShare, OnBtnShareClick);
		RegisterBtn (btnRank, OnBtnRankClick);
		RegisterBtn (btnLevel, OnBtnLevelClick);
		RegisterBtn (btnSet, OnBtnSetClick);
        RegisterBtn(btnShowSign, OnBtnShowSignClick);
        RegisterBtn(btnRemoveAds, OnBtnRemoveAdsClick);
        RegisterBtn(btnShowSpecial, () => { PanelBase<ShopView>.Instance.ShowShopNomalPanel(1); });
        // Every color swatch shares ColorChange, which takes the pressed Button and reads the
        // swatch color from its image.
        for (int i = 0; i < btnColors.Length;i++)
			RegisterBtn (btnColors [i], ColorChange);
    }

    void Start () 
    {
        // Positions are read here, after layout is set up, so they capture each widget's designed
        // home position.
        imgUpRct = imgUp.GetComponent<RectTransform>();
        imgUpPos = imgUpRct.localPosition;

        btnBuyCarRct = btnBuyCar.GetComponent<RectTransform>();
        btnBuyCarPos = btnBuyCarRct.localPosition;

        imgCarInfoRct = imgCarInfo.GetComponent<RectTransform>();
        imgCarInfoToUpPos = imgCarInfoToPos.GetComponent<RectTransform>().localPosition;
        imgCarInfoPos = imgCarInfoRct.localPosition;

        imgLevelRct = imgLevel.GetComponent<RectTransform>();
        imgLevelPos = imgLevelRct.localPosition;

        txtCarNameRct = txtCarName.GetComponent<RectTransform>();
        txtCarNamePos = txtCarNameRct.localPosition;

        btnNextRct = btnNext.GetComponent<RectTransform>();
        btnNextPos = btnNextRct.localPosition;

        objUnLockedPos = objUnLocked.localPosition;

        // These buttons start hidden. Apart from btnShowSpecial, which ShowPanel may hide again,
        // nothing in this class turns them back on.
        btnOpenShop.gameObject.SetActive(false);
        btnShowSpecial.gameObject.SetActive(false);
        btnGetNos.gameObject.SetActive(false);
        btnRemoveAds.gameObject.SetActive(false);
        btnRank.gameObject.SetActive(false);
        btnLevel.gameObject.SetActive(false);
    }
    //锁
	public bool Lock
    {
		// Write-only. It switches the screen between the locked view (buy button, objLock) and the
		// unlocked view (objUnLocked).
		set
        {
            btnNext.gameObject.SetActive(true);
            // The start button always stays visible but can only be pressed for an unlocked car.
            btnNext.interactable = !value;

            if (value)
            {
                // The buy button is placed 200 units below its home position and slides back up in
                // 0.3 s, so it pops in each time a locked car is shown.
                btnBuyCarRct.localPosition = new Vector3(btnBuyCarPos.x, btnBuyCarPos.y - 200, btnBuyCarPos.z);

                UIAnimation.Instance.TransfromPosition(btnBuyCarRct,
                                                       btnBuyCarRct.localPosition,
                                                       btnBuyCarPos,
                                                       0.3f);

                objLock.gameObject.SetActive(true);
                objUnLocked.gameObject.SetActive(false);
            }
            else
            {
                objUnLocked.gameObject.SetActive(true);

                objLock.gameObject.SetActive(false);
            }
        }
	}
	//显示面板
	public void ShowPanel()
	{

        // The special offer button is hidden once all three gifts are owned.
        if(PlayerManager.Instance.Gift0 && PlayerManager.Instance.Gift1 && PlayerManager.Instance.Gift2)
        {
            btnShowSpecial.gameObject.SetActive(false);
        }

		// Currency and star counters are refreshed on every open, because purchases made elsewhere
		// may have changed them.
		UIGameObject.SetActive (true);
		UpdateCoins ();
        UpdateTickets();
        UpdateNos ();
        txtPlayerStars.text = PlayerManager.Instance.Star.ToString();
        ActiveDown ();
		// Overlays left open from a previous visit are closed so the panel always opens on the
		// main view.
		imgColor.gameObject.SetActive (false);
        imgBonus.gameObject.SetActive(false);
        imgSign.gameObject.SetActive(false);
        //面板下部位置移动
        Vector3 tempBtnNextPos = new Vector3(btnNextPos.x + 100, btnNextPos.y, btnNextPos.z);
        // The start button slides in from 100 units to the right of its home position over 0.2 s.
        UIAnimation.Instance.TransfromPosition(btnNextRct, tempBtnNextPos, btnNextPos, 0.2f);

        Vector3 tempObjUnLockedPos = new Vector3(objUnLockedPos.x, objUnLockedPos.y -100, objUnLockedPos.z);
        // The unlocked panel rises from 100 units below its home position.
        UIAnimation.Instance.TransfromPosition(objUnLocked, tempObjUnLockedPos, objUnLockedPos, 0.2f);

        Vector3 tempImgCarInfoPos = new Vector3(imgCarInfoPos.x - 100, imgCarInfoPos.y, imgCarInfoPos.z);
        Vector3 tempImgCarInfoPos1 = new Vector3(imgCarInfoPos.x + 50, imgCarInfoPos.y, imgCarInfoPos.z);
        // Two chained moves give the car info panel an overshoot. It goes from 100 units left to
        // 50 units right of home in 0.2 s, then the second call, which carries an extra 0.3
        // argument, brings it from +50 back to home.
        UIAnimation.Instance.TransfromPosition(imgCarInfoRct, tempImgCarInfoPos, tempImgCarInfoPos1, 0.2f);
        UIAnimation.Instance.TransfromPosition(imgCarInfoRct,
                                               tempImgCarInfoPos1,
                                               imgCarInfoPos,
                                               0.2f,
                                               0.3f);

        //面板显示上部信息（汽车信息）
        ShowCar(CarManager.Instance.currentCar.id, CarManager.Instance.currentCar);
        // BGM0 is started only if it is not already the clip, so reopening the panel does not
        // restart the music.
        if (SoundManager.Instance != null)
        {
            if (SoundManager.Instance.musicAudioCSource.clip.name != "BGM0")
                SoundManager.Instance.PlayBGM("BGM0");
        }
        GameMgr.bp = BackPanel.Normal;
    }
	//隐藏面板
	public void HidePanel()
	{
        // The 3D car is destroyed and CarPos is hidden, so no model stays in the scene while other
        // panels are shown.
        UIGameObject.SetActive (false);
		DestroyCar ();
		DisActiveDown ();
	}
    //按钮事件
    void OnBtnRemoveAdsClick() 
    {
        GameManager.OpenPay("removeads");
    }
    void OnBtnBonusClick() 
    {
        SoundManager.Instance.PlayAudio("TapOK");
		// The car root is hidden while the bonus overlay is open, and OnBtnBackClick turns it back
		// on.
		CarPos.gameObject.SetActive (false);
		imgBonus.gameObject.SetActive (true);
    }
    void OnOpenShowPanel() 
    {
        SoundManager.Instance.PlayAudio("TapOK");
        PanelBase<ShopView>.Instance.ShowShopNomalPanel(0);
    }
	void OnBtnBackClick()
	{
		// Closes the topmost overlay first. Only when bonus, color and upgrade are all closed does
		// back leave the panel for the menu.
		if (imgBonus.gameObject.activeSelf) 
		{
			imgBonus.gameObject.SetActive (false);
			CarPos.gameObject.SetActive (true);
            btnNext.gameObject.SetActive(true);
            SoundManager.Instance.PlayAudio("TapOK");
            return;
		} 
		else if (imgColor.gameObject.activeSelf) 
		{
            // ShowCarColor repaints the saved car color, which drops an unapplied preview.
            // OnBtnShowColor then toggles the color picker off, because it is open in this branch.
            ShowCarColor();
            SoundManager.Instance.PlayAudio ("TapLightly");
			OnBtnShowColor ();
            imgCarInfo.gameObject.SetActive(true);
            objUnLocked.gameObject.SetActive(true);
            btnNext.gameObject.SetActive(true);
        } 
		else if (imgUp.gameObject.activeSelf) 
		{
            SoundManager.Instance.PlayAudio("click");
            btnGetFree.gameObject.SetActive(true);
			// The unlocked panel returns only for an unlocked car, matching what the Lock setter
			// shows.
			objUnLocked.gameObject.SetActive(!CarManager.Instance.currentCar.Locked);
            btnNext.gameObject.SetActive(true);
            imgUp.gameObject.SetActive(false);
            btnPreCar.gameObject.SetActive(true);
            btnNextCar.gameObject.SetActive (true);

            // Moves the car info panel from its upgrade position back to its home.
            UIAnimation.Instance.TransfromPosition(imgCarInfoRct,
                                                    imgCarInfoRct.localPosition,
                                                    imgCarInfoPos,
                                                    0.2f);
        }
		else 
		{
            // Leaving tears down the car and CarPos just like HidePanel, then opens the menu
            // panel.
            DestroyCar();
            DisActiveDown();
			UIGameObject.SetActive (false);
            PanelBase<MenuView>.Instance.ShowPanel();
            SoundManager.Instance.PlayAudio("click");

        }
	}
	void OnBtnNextClick(){
        HidePanel();
		PanelBase<MapView>.Instance.ShowSelectGameLevel();
		SoundManager.Instance.PlayAudio ("TapOK");
        // PopularizeView is shown on top of level select only after the player has played at least
        // once.
        if (PlayerManager.Instance.PlayNum > 0)
        {
            PanelBase<PopularizeView>.Instance.ShowPanel();
        }
    }
	void OnBtnNextCarClick(bool isNext)
	{
        // Presses during a running slide are dropped, so a second car can't be created before the
        // first one has arrived.
        if (moveOK)
        {
            if (isNext)
                ShowNextCar();
            else
                ShowPreCar();

            SoundManager.Instance.PlayAudio("TapLightly");
        }
	}
	void OnBtnBuyCar()
	{
        // CoinsOrDia true means the price is in coins. Otherwise it is in tickets, which the
        // messages call Diamond. The car unlocks only when the charge call returns true.
        if (CarManager.Instance.currentCar.CoinsOrDia)
        {
            if (!PlayerManager.Instance.GetCoins(CarManager.Instance.currentCar.price))
            {
                MessageWindow.Instance.ShowMessage("NOT Enough Coins");
                return;
            }

            UpdateCoins();
        }
        else
        {
            if (!PlayerManager.Instance.GetTickets(CarManager.Instance.currentCar.price))
            {
                MessageWindow.Instance.ShowMessage("NOT Enough Diamond");
                return;
            }

            UpdateTickets();
        }

        // The car is unlocked, and the Lock setter then swaps the buy controls for the unlocked
        // panel.
        CarManager.Instance.currentCar.Locked = false;
        Lock = CarManager.Instance.currentCar.Locked;
        MessageWindow.Instance.ShowMessage("Unlock Success");
        SoundManager.Instance.PlayAudio("CarUnlock");
    }
    void OnBtnGetFreeClick()
    {
        // GameMgr.gt is set to AdGetType.Coins before the rewarded ad is requested.
        GameMgr.gt = AdGetType.Coins;
        AdsManager.ShowRewardAds();
    }

    void OnUpClick(int i)
    {
        // Indexes other than 0 to 3 fall through and do nothing.
        switch (i)
        {
            case 0:
                UpSpeed();
                break;
            case 1:
                UpBrake();
                break;
            case 2:
                UpFuel();
                break;
            case 3:
                UpAcc();
                break;
        }
    }

    void OnBtnColorClick()
	{
        imgCarInfo.gameObject.SetActive(false);
        objUnLocked.gameObject.SetActive(false);
        // Apply stays disabled until a swatch is picked, and ColorChange enables it.
        btnApplyColor.interactable = false;

        // A locked car can't be repainted. The info panel is restored and the picker is not
        // opened.
        if (CarManager.Instance.currentCar.Locked)
        {
			MessageWindow.Instance.ShowMessage("Locked");
			imgCarInfo.gameObject.SetActive(true);
		}
		else
        {
			OnBtnShowColor ();
		}
        SoundManager.Instance.PlayAudio ("TapOK");
    }
    //show up
    public void OnBtnShowUpClick()
    {
        // Hides navigation and purchase controls while upgrading, and OnBtnBackClick restores most
        // of them.
        btnRemoveAds.gameObject.SetActive(false);
        btnGetFree.gameObject.SetActive(false);
        objUnLocked.gameObject.SetActive(false);
        btnNext.gameObject.SetActive(false);
        btnPreCar.gameObject.SetActive(false);
        btnNextCar.gameObject.SetActive(false);
        imgUp.gameObject.SetActive(true);

        // The upgrade panel starts 200 units below its home position and slides up in 0.3 s, while
        // the car info panel moves to its upgrade position.
        imgUpRct.localPosition = new Vector3(imgUpPos.x, imgUpPos.y - 200, imgUpPos.z);

        UIAnimation.Instance.TransfromPosition(imgUpRct, 
                                               imgUpRct.localPosition,
                                               imgUpPos, 
                                               0.3f);

        UIAnimation.Instance.TransfromPosition(imgCarInfoRct,
                                                imgCarInfoPos,
                                                imgCarInfoToUpPos,
                                                0.3f);
    }
    void ColorChange(Button currentBtn)
    {
        btnApplyColor.interactable = true;
        // Only previews the color on the model. Each material is painted only if it is set.
        // Nothing is charged or saved until OnBtnApplyColorClick.
        if (playShare.bodyMaterial)
            playShare.bodyMaterial.SetColor("_DiffuseColor", currentBtn.image.color);
        if (playShare.spoilerMaterial)
            playShare.spoilerMaterial.SetColor ("_DiffuseColor", currentBtn.image.color);

        // Holds the pending color that Apply saves. Switching cars or going back resets it to the
        // car's saved color.
        CarManager.Instance.currentColor = currentBtn.image.color;
        SoundManager.Instance.PlayAudio ("TapList");
    }
    void OnBtnApplyColorClick()
	{
        // Repainting always costs 500 coins, even for a car priced in tickets.
        if (PlayerManager.Instance.GetCoins(500))
        {
            // Saved under "STR_COLOR" plus the car id, so each car keeps its own color.
            PreviewLabs.PlayerPrefs.SetColor("STR_COLOR" + CarManager.Instance.currentCar.id, CarManager.Instance.currentColor);
            UpdateCoins();
            CarManager.Instance.currentCar.color = CarManager.Instance.currentColor;
            // UpdateInfo also turns imgColor off and imgCarInfo on, which closes the picker after
            // a successful paint.
            UpdateInfo(CarManager.Instance.currentCar);
            SoundManager.Instance.PlayAudio("Painting");
            MessageWindow.Instance.ShowMessage("Success");
        }
        else
        {
            MessageWindow.Instance.ShowMessage("NOT Enough Coins");
            // If the player can't pay, shop tab 0 is opened.
            PanelBase<ShopView>.Instance.ShowShopNomalPanel(0);
        }
    }
    void OnBtnRateClick()
	{

        GameManager.RateGame();
    }
    void OnBtnShareClick()
	{

        GameManager.ShareOther();
    }
    void OnBtnRankClick()
	{
		// The star count is submitted before the leaderboard opens, so the board shows the current
		// value.
		GameManager.submitScore("LEADERBOARD_ID_STARS", PlayerManager.Instance.Star);
		GameManager.ShowLeaderboardsRequested();
    }
	void OnBtnLevelClick()
	{
        // Thresholds are strict. For example, 20 stars unlocks the 5 and 10 achievements but not
        // the 20 one. Every press sends all unlocks that apply again.
        if (PlayerManager.Instance.Star > 5) {
			GameManager.unlockAchievement("ACHIEVEMENT_ID_STARS_5");
		}
		if (PlayerManager.Instance.Star > 10) {
			GameManager.unlockAchievement("ACHIEVEMENT_ID_STARS_10");
		}
		if (PlayerManager.Instance.Star > 20) {
			GameManager.unlockAchievement("ACHIEVEMENT_ID_STARS_20");
		}
		if (PlayerManager.Instance.Star > 30) {
			GameManager.unlockAchievement("ACHIEVEMENT_ID_STARS_30");
		}
		if (PlayerManager.Instance.Star > 50) {
			GameManager.unlockAchievement("ACHIEVEMENT_ID_STARS_50");
		}
		GameManager.ShowAchievementsRequested();
	}
	void OnBtnSetClick()
	{
        PanelBase<SetView>.Instance.ShowSeting();
        SoundManager.Instance.PlayAudio ("click");
    }
    void OnBtnShowSignClick()
    {
        PanelBase<MenuView>.Instance.sign.ShowSign();
        SoundManager.Instance.PlayAudio ("click");
    }
    //金币
    public void UpdateCoins()
	{
		// This and the two updaters below are public so other code can refresh the counters after
		// a balance change.
		txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString ();
    }
    //氮氧
    public void UpdateNos()
    {
        txtPlayerNos.text = PlayerManager.Instance.Nos.ToString();
    }
    //diamond
    public void UpdateTickets()
    {
        txtPlayerTickets.text = PlayerManager.Instance.Tickets.ToString();
    }
    //显示车
    public void ShowCar(int id)
    {
        // The previous instance is destroyed first, so at most one car sits under CarPos.
        DestroyCar();
        GameObject obj = Instantiate(GameContext.gameContext.prefabs[id].gameObject);
        // The AI controller is disabled and the rigidbody made kinematic, so the display model
        // neither drives nor falls.
        obj.GetComponent<RCC_AICarController>().enabled = false;
        CurrCarObj = obj;
        CurrCarObj.GetComponent<Rigidbody>().isKinematic=true;
        // Parented with worldPositionStays false, then scale and position are reset so the model
        // sits exactly at CarPos.
        CurrCarObj.transform.SetParent(CarPos, false);
        CurrCarObj.transform.localScale = Vector3.one;
        CurrCarObj.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Moves obj's world position from 'from' to 'to' over 'time' seconds, one step per frame. The
    /// yield of 1f simply waits a frame. currentTime can pass 'time' on the last step, but
    /// Vector3.Lerp clamps its factor, so obj ends exactly at 'to'.
    /// </summary>
    IEnumerator TransfromPos(Transform obj, Vector3 from, Vector3 to, float time, bool hide,bool setParent)
    {
        float currentTime = 0f;
        while (currentTime < time)
        {
            yield return 1f;
            currentTime += Time.deltaTime;
            obj.position = Vector3.Lerp(from, to, currentTime / time);
        }
        // This destroys whatever CurrCarObj holds when the move ends, not obj. It depends on the
        // incoming car's coroutine setting CurrCarObj only at its own end.
        if(hide)
            Destroy(CurrCarObj);
        if (setParent)
        {
            // The arriving car becomes the current car. Assigning transform.parent keeps its world
            // position under CarPos, and moveOK reopens switching.
            CurrCarObj = obj.gameObject;
            CurrCarObj.transform.parent = CarPos;
            moveOK = true;
        }
    }
    public void ActiveDown()
    {
        if (!CarPos.gameObject.activeSelf)
        {
            CarPos.gameObject.SetActive(true);
        }
    }
    public void DisActiveDown()
    {
        if (CarPos.gameObject.activeSelf)
        {
            CarPos.gameObject.SetActive(false);
        }
    }

    public void UpdateInfo(Car car)
    {
        // The level badge starts one screen width to the left and the name one screen width to the
        // right, then both slide home in 0.3 s.
        imgLevelRct.localPosition = new Vector3(imgLevelPos.x - Screen.width, imgLevelPos.y, imgLevelPos.z);
        txtCarNameRct.localPosition = new Vector3(txtCarNamePos.x + Screen.width, txtCarNamePos.y, txtCarNamePos.z);

        txtCarName.text = car.name;
        txtCarCoin.text = car.price.ToString ();
        UIAnimation.Instance.TransfromPosition(imgLevelRct,
                                              imgLevelRct.localPosition,
                                              imgLevelPos,
                                              0.3f);
        UIAnimation.Instance.TransfromPosition(txtCarNameRct,
                                      txtCarNameRct.localPosition,
                                      txtCarNamePos,
                                      0.3f);
        UpdateTextCarInfo(car);

        // Each bar divides by a fixed maximum. For example, a top speed of 150 fills 150 / 300 =
        // 0.5, and a value above 300 is clamped to a full bar by Image.fillAmount.
        imgSpeed.fillAmount = car.CurrentMaxSpeed / 300f;
        imgBrake.fillAmount = car.CurrentBrake / 5000f;
        imgFuel.fillAmount = car.CurrentFuel / 30f;
        imgAcc.fillAmount = car.CurrentAcc / 8000f;
        imgLevel.sprite = carLevel[(int)car.carLevel];
        // Closes the upgrade and color overlays and shows the info panel, so any car change lands
        // on the main view.
        imgUp.gameObject.SetActive(false);
        imgColor.gameObject.SetActive(false);
        imgCarInfo.gameObject.SetActive(true);

        Sprite sp = car.CoinsOrDia ? coin : dia;

        for (int i = 0; i < ConisOrDia.Length; i++)
        {
            ConisOrDia[i].sprite = sp;
        }

        // Applies the locked or unlocked layout for this car through the Lock setter.
        Lock = car.Locked;
    }

    public void UpdateTextCarInfo(Car car)
    {
        txtMaxSpeed.text = car.CurrentMaxSpeed.ToString();
        txtMaxFuel.text = car.CurrentFuel.ToString ();
        txtBrake.text = car.CurrentBrake.ToString();
        txtAcc.text = car.CurrentAcc.ToString();

        // Levels are stored from zero and shown from one. For example, SpeedLevel 0 appears as
        // "Lv.1".
        txtLevelSpeed.text = "Lv." + (car.SpeedLevel + 1);
        txtLevelBrake.text = "Lv." + (car.BrakeLevel + 1);
        txtLevelFuel.text = "Lv." + (car.FuelLevel + 1);
        txtLevelAcc.text = "Lv." + (car.AccLevel + 1);

        // For each stat, a maxed flag replaces the current value, next value and cost with Max.
        // Otherwise the next level's value and price are shown.
        if (!car.SpeedMax)
        {
            txtCurrentSpeed.text = car.CurrentMaxSpeed.ToString();
            txtNextSpeed.text = car.NextMaxSpeed.ToString();
            txtSpeedUpCoins.text = car.NextSpeedCoins.ToString();
        }
        else
        {
            txtCurrentSpeed.text = Max;
            txtNextSpeed.text = Max;
            txtSpeedUpCoins.text = Max;
        }
        if (!car.BrakeMax)
        {
            txtCurrentBrake.text = car.CurrentBrake.ToString();
            txtNextBrake.text = car.NextBrake.ToString();
            txtBrakeUpCoins.text = car.NextBrakeCoins.ToString();
        }
        else
        {
            txtCurrentBrake.text = Max;
            txtNextBrake.text = Max;
            txtBrakeUpCoins.text = Max;
        }
        if (!car.FuelMax)
        {
            txtCurrentFuel.text = car.CurrentFuel.ToString();
            txtNextFuel.text = car.NextFuel.ToString();
            txtFuelUpCoins.text = car.NextFuelCoins.ToString();
        }
        else
        {
            txtCurrentFuel.text = Max;
            txtNextFuel.text = Max;
            txtFuelUpCoins.text = Max;
        }
        if (!car.AccMax)
        {
            txtCurrentAcc.text = car.CurrentAcc.ToString();
            txtNextAcc.text = car.NextAcc.ToString();
            txtAccUpCoins.text = car.NextAccCoins.ToString();
        }
        else
        {
            txtCurrentAcc.text = Max;
            txtNextAcc.text = Max;
            txtAccUpCoins.text = Max;
        }
    }
    public void DestroyCar()
    {
        // Safe to call when no car is shown. It also clears the reference so later checks see
        // none.
        if (null != CurrCarObj)
        {
            Destroy(CurrCarObj);
            CurrCarObj = null;
        }
    }
    public void OnBtnShowColor()
    {
        // Toggles the picker, and the start button is shown exactly when the picker is closed.
        if (imgColor.gameObject.activeSelf)
        {
            imgColor.gameObject.SetActive(false);
            btnNext.gameObject.SetActive(true);
        }
        else
        {
            imgColor.gameObject.SetActive(true);
            btnNext.gameObject.SetActive(false);
        }
    }
    public void StartUpdateSignTime()
    {
        // Starts the coroutine by its name, which must match an IEnumerator method on this
        // component.
        StartCoroutine("UpdateSignTime");
    }
    #region 升级属性
    /// <summary>
    /// 提升速度
    /// </summary>
    void UpSpeed()
    {
        // Order of checks: locked car, then top level, then payment. The level rises only after
        // GetCoins or GetTickets returns true.
        if (CarManager.Instance.currentCar.Locked)
        {
            MessageWindow.Instance.ShowMessage("Locked");
        }
        else
        {
            if (CarManager.Instance.currentCar.SpeedLevel == GameData.MaxLevel)
            {
                MessageWindow.Instance.ShowMessage("Highest Level");
            }
            else
            {

                if (CarManager.Instance.currentCar.CoinsOrDia)
                {
                    // Cost comes from GameData.upMaxSpeed[car id][current level]. For example, a
                    // car at SpeedLevel 2 pays entry [id][2], cast to int.
                    if (PlayerManager.Instance.GetCoins((int)GameData.upMaxSpeed[CarManager.Instance.currentCar.id][CarManager.Instance.currentCar.SpeedLevel]))
                    {
                        CarManager.Instance.currentCar.SpeedLevel++;
                        // Only the text is refreshed here; the currency counter is updated right
                        // after the charge.
                        UpdateTextCarInfo(CarManager.Instance.currentCar);
                        UpdateCoins();
                        MessageWindow.Instance.ShowMessage("Upgrade Success");
                        SoundManager.Instance.PlayAudio("UpSucced");
                    }
                    else
                    {
                        MessageWindow.Instance.ShowMessage("NOT Enough Coins");
                        // When the player can't pay, shop tab 0 is opened so they can buy more.
                        PanelBase<ShopView>.Instance.ShowShopNomalPanel(0);
                    }
                }
                else
                {
                    if (PlayerManager.Instance.GetTickets((int)GameData.upMaxSpeed[CarManager.Instance.currentCar.id][CarManager.Instance.currentCar.SpeedLevel]))
                    {
                        CarManager.Instance.currentCar.SpeedLevel++;
                        UpdateTextCarInfo(CarManager.Instance.currentCar);
                        UpdateTickets();
                        MessageWindow.Instance.ShowMessage("Upgrade Success");
                        SoundManager.Instance.PlayAudio("UpSucced");
                   }
                    else
                    {
                        MessageWindow.Instance.ShowMessage("NOT Diamond");
                        PanelBase<ShopView>.Instance.ShowShopNomalPanel(0);
                    }
                }
              
            }
           
        }
    }

    /// <summary>
    /// Same flow as UpSpeed, using BrakeLevel and the GameData.upBrake cost table.
    /// </summary>
    void UpBrake()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            MessageWindow.Instance.ShowMessage("Locked");
         }
        else
        {
            if (CarManager.Instance.currentCar.BrakeLevel == GameData.MaxLevel)
            {
                MessageWindow.Instance.ShowMessage("Highest Level");
            }
            else
            {
                if (CarManager.Instance.currentCar.CoinsOrDia)
                {
                    if (PlayerManager.Instance.GetCoins((int)GameData.upBrake[CarManager.Instance.currentCar.id][CarManager.Instance.currentCar.BrakeLevel]))
                    {
                        CarManager.Instance.currentCar.BrakeLevel++;
                        UpdateTextCarInfo(CarManager.Instance.currentCar);
                        UpdateCoins();
                        MessageWindow.Instance.ShowMessage("Upgrade Success");
                        SoundManager.Instance.PlayAudio("UpSucced");
                    }
                    else
                    {
                        MessageWindow.Instance.ShowMessage("NOT Enough Coins");
                        PanelBase<ShopView>.Instance.ShowShopNomalPanel(0);
                    }
                }
                else
                {
                    if (PlayerManager.Instance.GetTickets((int)GameData.upBrake[CarManager.Instance.currentCar.id][CarManager.Instance.currentCar.BrakeLevel]))
                    {
                        CarManager.Instance.currentCar.BrakeLevel++;
                        UpdateTextCarInfo(CarManager.Instance.currentCar);
                        UpdateTickets();
                        MessageWindow.Instance.ShowMessage("Upgrade Success");
                        SoundManager.Instance.PlayAudio("UpSucced");
                    }
                    else
                    {
                        MessageWindow.Instance.ShowMessage("NOT Enough Diamond");
                        PanelBase<ShopView>.Instance.ShowShopNomalPanel(0);
                    }
                }
            }

        }
    }
    /// <summary>
    /// Same flow as UpSpeed, using FuelLevel and the GameData.upFuel cost table.
    /// </summary>
    void UpFuel()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            MessageWindow.Instance.ShowMessage("Locked");
        }
        else
        {
            if (CarManager.Instance.currentCar.FuelLevel == GameData.MaxLevel)
            {
                MessageWindow.Instance.ShowMessage("Highest Level");
            }
            else
            {

                if (CarManager.Instance.currentCar.CoinsOrDia)
                {
                    if (PlayerManager.Instance.GetCoins((int)GameData.upFuel[CarManager.Instance.currentCar.id][CarManager.Instance.currentCar.FuelLevel]))
                    {
                        CarManager.Instance.currentCar.FuelLevel++;
                        UpdateTextCarInfo(CarManager.Instance.currentCar);
                        UpdateCoins();
                        MessageWindow.Instance.ShowMessage("Upgrade Success");
                        SoundManager.Instance.PlayAudio("UpSucced");
                    }
                    else
                    {
                        MessageWindow.Instance.ShowMessage("NOT Enough Coins");
                        PanelBase<ShopView>.Instance.ShowShopNomalPanel(0);
                    }
                }
                else
                {
                    if (PlayerManager.Instance.GetTickets((int)GameData.upFuel[CarManager.Instance.currentCar.id][CarManager.Instance.currentCar.FuelLevel]))
                    {
                        CarManager.Instance.currentCar.FuelLevel++;
                        UpdateTextCarInfo(CarManager.Instance.currentCar);
                        UpdateTickets();
                        MessageWindow.Instance.ShowMessage("Upgrade Success");
                        SoundManager.Instance.PlayAudio("UpSucced");
                    }
                    else
                    {
                        MessageWindow.Instance.ShowMessage("NOT Enough Diamond");
                        PanelBase<ShopView>.Instance.ShowShopNomalPanel(0);
                    }
                }
            }

        }
    }
    /// <summary>
    /// Same flow as UpSpeed, using AccLevel and the GameData.upAcc cost table.
    /// </summary>
    void UpAcc()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            MessageWindow.Instance.ShowMessage("Locked");
        }
        else
        {
            if (CarManager.Instance.currentCar.AccLevel == GameData.MaxLevel)
            {
                MessageWindow.Instance.ShowMessage("Highest Level");
            }
            else
            {


                if (CarManager.Instance.currentCar.CoinsOrDia)
                {
                    if (PlayerManager.Instance.GetCoins((int)GameData.upAcc[CarManager.Instance.currentCar.id][CarManager.Instance.currentCar.AccLevel]))
                    {
                        CarManager.Instance.currentCar.AccLevel++;
                        UpdateTextCarInfo(CarManager.Instance.currentCar);
                        UpdateCoins();
                        MessageWindow.Instance.ShowMessage("Upgrade Success");
                        SoundManager.Instance.PlayAudio("UpSucced");
                    }
                    else
                    {
                        MessageWindow.Instance.ShowMessage("NOT Enough Coins");
                        PanelBase<ShopView>.Instance.ShowShopNomalPanel(0);
                    }
                }
                else
                {
                    if (PlayerManager.Instance.GetTickets((int)GameData.upAcc[CarManager.Instance.currentCar.id][CarManager.Instance.currentCar.AccLevel]))
                    {
                        CarManager.Instance.currentCar.AccLevel++;
                        UpdateTextCarInfo(CarManager.Instance.currentCar);
                        UpdateTickets();
                        MessageWindow.Instance.ShowMessage("Upgrade Success");
                        SoundManager.Instance.PlayAudio("UpSucced");
                    }
                    else
                    {
                        MessageWindow.Instance.ShowMessage("NOT Enough Diamond");
                        PanelBase<ShopView>.Instance.ShowShopNomalPanel(0);
                    }
                }
            }

        }
    }
    #endregion
    //显示车
    void ShowCar(int id, Car carInfo)
    {
        // Shows the car in place, with no slide. ShowPanel uses this for the first car, which also
        // gives ShowCar(int, bool) the CurrCarObj it needs later.
        ShowCar(id);
        playShare = CurrCarObj.GetComponent<PlayShare>();
        ShowCarColor();
        UpdateInfo(carInfo);
        // The pending color restarts from the car's saved color.
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }

    void ShowCar(int id, Car carInfo,bool next)
    {
        // Slide variant. playShare is taken from the new instance straight away, even though it
        // becomes CurrCarObj only when its move ends.
        GameObject obj = ShowCar(id, next);
        playShare = obj.GetComponent<PlayShare>();
        ShowCarColor();
        UpdateInfo(carInfo);
    }

    GameObject ShowCar(int id, bool NextCar)
    {
        // Requires CurrCarObj to be non-null, because the outgoing car's transform is animated.
        // moveOK stays false until the incoming car arrives.
        moveOK = false;
        GameObject obj = Instantiate(GameContext.gameContext.prefabs[id].gameObject);
        obj.GetComponent<RCC_AICarController>().enabled = false;
        obj.GetComponent<Rigidbody>().isKinematic = true;
        // Going forward, the new car enters from Pos2 while the old one exits to Pos1. Going back,
        // the sides are swapped. Both moves take 0.3 s and start in the same frame.
        if (NextCar)
        {
			obj.transform.position = Pos2.position;
			obj.transform.rotation = Pos2.rotation;
            // Parented to the start marker for now. TransfromPos moves it under CarPos when the
            // slide ends.
            obj.transform.parent = Pos2;
            obj.transform.localScale = Vector3.one;
            StartCoroutine (TransfromPos (CurrCarObj.transform, CarPos.position, Pos1.position, 0.3f, true,false));
            StartCoroutine (TransfromPos (obj.transform, Pos2.position, CarPos.position, 0.3f, false,true));
        }
        else
        {
			obj.transform.position = Pos1.position;
			obj.transform.rotation = Pos1.rotation;
            obj.transform.parent = Pos1;
            obj.transform.localScale = Vector3.one;
            StartCoroutine (TransfromPos (CurrCarObj.transform, CarPos.position, Pos2.position, 0.3f, true,false));
            StartCoroutine (TransfromPos (obj.transform, Pos1.position, CarPos.position, 0.3f, false,true));
        }
        return obj;
    }

    void ShowNextCar()
    {
        // Arguments are evaluated left to right, so currentCar is read after GetNextCar() has run.
        ShowCar(CarManager.Instance.GetNextCar().id, CarManager.Instance.currentCar ,true);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }

    void ShowPreCar()
    {
        // Mirror of ShowNextCar using GetPreCar and the opposite slide direction.
        ShowCar(CarManager.Instance.GetPreCar().id, CarManager.Instance.currentCar, false);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }
	public void ShowCarColor()
    {
        // Paints both materials, where present, with the car's saved color and resets the pending
        // color to match. This undoes any preview from ColorChange.
        if (playShare.bodyMaterial)
            playShare.bodyMaterial.SetColor ("_DiffuseColor", CarManager.Instance.currentCar.color);
		if (playShare.spoilerMaterial)
			playShare.spoilerMaterial.SetColor ("_DiffuseColor", CarManager.Instance.currentCar.color);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }
}
