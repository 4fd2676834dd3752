/*
 * Drives the shop screen. Awake wires each button to a handler, some with a fixed index. Three
 * public Show methods open the normal section (diamond or gift tab), the special-offer section or
 * the nos section, and each hides the map panel, the car panel and CarPos. Purchases go three
 * ways: paid products by string id through GameManager.OpenPay, ticket spending through
 * PlayerManager.GetTickets followed by coin or car-unlock grants, and rewarded ads after
 * GameMgr.gt records the reward kind. specialIndex links the special-offer selection to the Buy
 * button, and UpdateShopInfo redraws counters and gift states from PlayerManager after a change.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopView : PanelBase<ShopView>
{

    public Button btnBack, btnShopItem0, btnShopItem1, btnShopItem2, btnShopItem3, btnShopItem4, btnShopItem5, btnShopItem6, btnShopItem7, btnShopItem8, btnShopItem9;
	public Button btnCloseShop;

	public Button btnBuy;

    public Button btnGift0, btnGift1, btnGift2, btnClose;

    public Button btnNos0, btnNos1, btnNos2, btnGetFreeNos;

    public Button btnSpecial0, btnSpecial1, btnSpecial2, btnGetFree, btnShowGift, btnShowDiamond;

    public Image imgNos, imgNomal, imgShopGift, imgShopDiamond;

    public Image imgSpecial, imgSpecialItem, imgDes;

	public Image imgGift0, imgGift1, imgGift2;
	public Text txtPlayerTickets, txtPlayerCoins, txtPlayerNos, txtPlayerStars, txtPrice;

    /// <summary>
    /// nobuy marks a gift already owned and buy one still purchasable; the showX pairs are the
    /// selected and unselected tab sprites.
    /// </summary>
    public Sprite nobuy, buy, showDiamondSelected, showDiamondNoselected, showGiftSelected, showGiftNoselected;
	/// <summary>
	/// Both arrays are indexed by specialIndex, so each needs at least three entries to cover
	/// indices 0–2.
	/// </summary>
	public Sprite[] specials,specialDes;


    public GameObject CarPos;

	/// <summary>
	/// Selected special-offer slot, 0–2. It is set by UpdateSpecialInfo and read by OnBtnBuyClick
	/// and UpdateShopInfo.
	/// </summary>
	private int specialIndex = 0;

	/// <summary>
	/// Calls base.Awake first, then binds the buttons. btnBack, btnCloseShop and btnClose all close
	/// the shop through HidePanel.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
        RegisterBtn(btnBack, HidePanel);
        RegisterBtn(btnCloseShop, HidePanel);
        RegisterBtn(btnShopItem0, OnBtnShopItem, 0);
        RegisterBtn(btnShopItem1, OnBtnShopItem, 1);
        RegisterBtn(btnShopItem2, OnBtnShopItem, 2);
        RegisterBtn(btnShopItem3, OnBtnShopItem, 3);
        RegisterBtn(btnShopItem4, OnBtnShopItem, 4);
        RegisterBtn(btnShopItem5, OnBtnShopItem, 5);
        RegisterBtn(btnShopItem6, OnBtnShopItem, 6);
        RegisterBtn(btnShopItem7, OnBtnShopItem, 7);
        RegisterBtn(btnShopItem8, OnBtnShopItem, 8);
        RegisterBtn(btnShopItem9, OnBtnShopItem, 9);

        RegisterBtn(btnGift0, OnBtnGiftClick, 0);
        RegisterBtn(btnGift1, OnBtnGiftClick, 1);
        RegisterBtn(btnGift2, OnBtnGiftClick, 2);

        RegisterBtn(btnSpecial0, UpdateSpecialInfo, 0);
        RegisterBtn(btnSpecial1, UpdateSpecialInfo, 1);
        RegisterBtn(btnSpecial2, UpdateSpecialInfo, 2);

        RegisterBtn(btnNos0, OnBtnNosClick, 0);
        RegisterBtn(btnNos1, OnBtnNosClick, 1);
        RegisterBtn(btnNos2, OnBtnNosClick, 2);
        RegisterBtn(btnGetFreeNos, OnBtnGetFreeNosClick);

        RegisterBtn(btnBuy, OnBtnBuyClick);

        RegisterBtn(btnShowGift, ShowGift);
        RegisterBtn(btnShowDiamond, ShowDiamond);

        RegisterBtn(btnClose, HidePanel);

        RegisterBtn(btnGetFree, OnBtnGetFreeCoinsClick);


    }

	void OnBtnGetFreeCoinsClick()
	{
		// The reward kind is stored before the ad is shown, because ShowRewardAds takes no
		// argument saying what to grant.
		GameMgr.gt = AdGetType.Coins;

		AdsManager.ShowRewardAds();

	}

	void OnBtnGetFreeNosClick()
	{
		GameMgr.gt = AdGetType.Nos;

		AdsManager.ShowRewardAds();
	}

	/// <summary>
	/// Maps a shop slot to an action. Slots 0 and 4 trade tickets for coins in game (5 for 2000, 10
	/// for 5000); the other eight open a paid product by id. Any other index does nothing.
	/// </summary>
	void OnBtnShopItem(int i)
	{
		switch (i)
		{
		case 0:
            TicketsForCoins(5, 2000);
            break;
        case 1:
			GameManager.OpenPay("100.diamonds");
			break;
		case 2:
			GameManager.OpenPay("210.diamonds");
			break;
		case 3:
			GameManager.OpenPay("340.diamonds");
			break;
		case 4:

            TicketsForCoins(10, 5000);
            break;
		case 5:
			GameManager.OpenPay("600.diamonds");
			break;
		case 6:
			GameManager.OpenPay("950.diamonds");
			break;
		case 7:
			GameManager.OpenPay("2000.diamonds");
			break;
		case 8:
			GameManager.OpenPay("3500.diamonds");
			break;
		case 9:
			GameManager.OpenPay("7500.diamonds");
			break;
		}
	}

    /// <summary>
    /// Switches the normal section to its gift tab: of the gift, diamond and nos images, only the
    /// gift image stays active, and the tab sprites mark Gift as selected.
    /// </summary>
    void ShowGift()
    {
        imgShopGift.gameObject.SetActive(true);
        imgShopDiamond.gameObject.SetActive(false);
        imgNos.gameObject.SetActive(false);
        btnShowDiamond.image.sprite = showDiamondNoselected;
        btnShowGift.image.sprite = showGiftSelected;
    }

    /// <summary>
    /// Mirror of ShowGift for the diamond tab. It is also the view shown when a gift purchase lacks
    /// tickets.
    /// </summary>
    void ShowDiamond()
    {
        imgShopGift.gameObject.SetActive(false);
        imgShopDiamond.gameObject.SetActive(true);
        imgNos.gameObject.SetActive(false);
        btnShowGift.image.sprite = showGiftNoselected;
        btnShowDiamond.image.sprite = showDiamondSelected;
    }

	/// <summary>
	/// Slots 0–2 open the 30, 75 and 150 nos products; other indices do nothing.
	/// </summary>
	void OnBtnNosClick(int i)
	{
		switch (i)
		{
		case 0:
			GameManager.OpenPay("30.nos");
			break;
		case 1:
			GameManager.OpenPay("75.nos");
			break;
		case 2:
			GameManager.OpenPay("150.nos");
			break;
		}
	}

	/// <summary>
	/// Works in two steps per index. First comes a ticket purchase (99, 199 or 7500) that unlocks
	/// cars and sets gift flags, or on failure shows a message and the diamond tab. Then a paid
	/// product opens for the same gift.
	/// </summary>
	void OnBtnGiftClick(int i)
	{
		switch (i)
		{
		case 0:
			if (PlayerManager.Instance.GetTickets(99))
			{
                // Needs at least seven cars. It unlocks indices 4 and 6 and makes car 6 current.
                CarManager.Instance.cars[4].Locked = false;
                CarManager.Instance.cars[6].Locked = false;
                CarManager.Instance.currentCar = CarManager.Instance.cars[6];
                PlayerManager.Instance.Gift0 = true;

                MessageWindow.Instance.ShowMessage("Get Gift");

                PanelBase<CarsView>.Instance.UpdateTickets();
                PanelBase<ShopView>.Instance.UpdateShopInfo();
			}
			else
			{
                MessageWindow.Instance.ShowMessage("NOT Diamond");
                ShowDiamond();
            }
			break;
		case 1:
			if (PlayerManager.Instance.GetTickets(199))
			{
                // Needs at least thirteen cars. It unlocks indices 8, 10 and 12 and selects car
                // 12.
                CarManager.Instance.cars[8].Locked = false;
                CarManager.Instance.cars[10].Locked = false;
                CarManager.Instance.cars[12].Locked = false;
                CarManager.Instance.currentCar = CarManager.Instance.cars[12];
                PlayerManager.Instance.Gift1 = true;

                MessageWindow.Instance.ShowMessage("Get Gift");

                PanelBase<CarsView>.Instance.UpdateTickets();
                PanelBase<ShopView>.Instance.UpdateShopInfo();
            }
			else
			{
				MessageWindow.Instance.ShowMessage("NOT Diamond");
                ShowDiamond();
            }
			break;
		case 2:
			if (PlayerManager.Instance.GetTickets(7500))
			{
				// Unlocks every car and selects the last one. All three gift flags are set, so
				// every gift button shows nobuy on the next refresh.
				for(int a = 0; a < CarManager.Instance.cars.Count; a++)
				{
					CarManager.Instance.cars[a].Locked = false;
				}
				CarManager.Instance.currentCar = CarManager.Instance.cars[CarManager.Instance.cars.Count - 1];
				PlayerManager.Instance.Gift0 = true;
				PlayerManager.Instance.Gift1 = true;
                PlayerManager.Instance.Gift2 = true;

                MessageWindow.Instance.ShowMessage("Get All Car And Gift");

				PanelBase<CarsView>.Instance.UpdateTickets();
                PanelBase<ShopView>.Instance.UpdateShopInfo();
            }
			else
			{
                MessageWindow.Instance.ShowMessage("NOT Diamond");
                ShowDiamond();
            }
			break;
		}
		// Runs after the ticket branch for the same index whatever its outcome, mapping 0–2 to
		// gift1–gift3.
		switch (i)
		{
		case 0:
			GameManager.OpenPay("gift1");
			break;
		case 1:
			GameManager.OpenPay("gift2");
			break;
		case 2:
			GameManager.OpenPay("gift3");
			break;
		}
	}

	/// <summary>
	/// Buys the offer chosen in UpdateSpecialInfo; specialIndex 0–2 maps to gift1–gift3.
	/// </summary>
	void OnBtnBuyClick()
	{
		switch (specialIndex)
		{
		case 0:

			GameManager.OpenPay("gift1");

			break;
		case 1:
			GameManager.OpenPay("gift2");
			break;
		case 2:
			GameManager.OpenPay("gift3");
			break;
		}
	}

    /// <summary>
    /// Selects special offer i. It resets all three offer buttons to white, tints the chosen one
    /// grey, enables Buy only if that gift is not owned, and shows its sprite, description and
    /// price. Example: i = 1 with Gift1 false darkens btnSpecial1, enables Buy and shows
    /// giftprices[1] followed by $.
    /// </summary>
    void UpdateSpecialInfo(int i)
    {
		specialIndex = i;

        btnSpecial0.image.color = Color.white;
        btnSpecial1.image.color = Color.white;
        btnSpecial2.image.color = Color.white;


        switch (specialIndex)
        {
		case 0:

			btnBuy.interactable = !PlayerManager.Instance.Gift0;

			// Each channel is n/255: about 0.32 grey at about 0.72 alpha.
			btnSpecial0.image.color = new Color(81f/255f, 81f/255f, 81f/255f, 183f/255f);


			break;
		case 1:

			btnBuy.interactable = !PlayerManager.Instance.Gift1;


			btnSpecial1.image.color = new Color(81f/255f, 81f/255f, 81f/255f, 183f/255f);

			break;
		case 2:

			btnBuy.interactable = !PlayerManager.Instance.Gift2;

			btnSpecial2.image.color = new Color(81f/255f, 81f/255f, 81f/255f, 183f/255f);


			break;
        }


        // These lookups run for any i, even outside 0–2 where the switch matched nothing, so i
        // must be a valid index into specials, specialDes and giftprices.
        imgSpecialItem.sprite = specials[specialIndex];
		imgDes.sprite = specialDes[specialIndex];

		// Resizes the description image to the pixel size of its new sprite.
		imgDes.SetNativeSize();

		txtPrice.text = GameData.giftprices[specialIndex] + "$";
    }

    /// <summary>
    /// Spends dia tickets to add coin coins. On success it refreshes the counters; otherwise it
    /// shows a message and changes nothing here.
    /// </summary>
    void TicketsForCoins(int dia, int coin)
    {
        if (PlayerManager.Instance.GetTickets(dia))
        {
            PlayerManager.Instance.AddCoins(coin);
            UpdateTopTexts();
        }
        else
        {
	        MessageWindow.Instance.ShowMessage("NOT Enough Tickets");
        }
    }

    /// <summary>
    /// Opens the normal section. i = 0 opens the diamond tab and 1 the gift tab; any other value
    /// leaves the tab images as they were.
    /// </summary>
    public void ShowShopNomalPanel(int i)
    {
		this.UIGameObject.SetActive(true);
        imgNomal.gameObject.SetActive(true);
        UpdateTopTexts();


        // Same gift-button refresh as UpdateShopInfo: an owned gift shows nobuy and its button is
        // disabled.
        if (PlayerManager.Instance.Gift0)
        {
            imgGift0.sprite = nobuy;
            btnGift0.interactable = false;
        }
        else
        {
            imgGift0.sprite = buy;
           
            btnGift0.interactable = true;
        }
        if (PlayerManager.Instance.Gift1)
        {
            imgGift1.sprite = nobuy;
            btnGift1.interactable = false;
        }
        else
        {
            imgGift1.sprite = buy;
            btnGift1.interactable = true;
        }
        if (PlayerManager.Instance.Gift2)
        {
            imgGift2.sprite = nobuy;
            btnGift2.interactable = false;
        }
        else
        {
            imgGift2.sprite = buy;
            btnGift2.interactable = true;
        }

	    imgSpecial.gameObject.SetActive(false);

        CarPos.gameObject.SetActive(false);

        // The map and car panels are hidden while the shop is open; HidePanel restores only the
        // car panel.
        PanelBase<MapView>.Instance.HidePanel();
        PanelBase<CarsView>.Instance.HidePanel();

	    switch (i)
		{
		case 0:
            ShowDiamond();
			break;
		case 1:
            ShowGift();
			break;
		}
    }

    public void ShowShopimgSpecialPanel()
    {
		this.UIGameObject.SetActive(true);

        UpdateTopTexts();
        imgNomal.gameObject.SetActive(false);
        imgSpecial.gameObject.SetActive(true);
        imgNos.gameObject.SetActive(false);

        CarPos.gameObject.SetActive(false);

        PanelBase<MapView>.Instance.HidePanel();
        PanelBase<CarsView>.Instance.HidePanel();


		// UnityEngine.Random.Range with int arguments excludes the upper bound, so this picks
		// offer 0, 1 or 2.
		UpdateSpecialInfo(Random.Range(0,3));

    }

	/// <summary>
	/// Opens the nos section. Unlike the other Show methods it calls no selection method, so it
	/// only refreshes the counters and shows the nos buttons.
	/// </summary>
	public void ShowShopNosPanel()
	{
		this.UIGameObject.SetActive(true);
		UpdateTopTexts();
		imgNomal.gameObject.SetActive(false);
		imgSpecial.gameObject.SetActive(false);
		imgNos.gameObject.SetActive(true);
		CarPos.gameObject.SetActive(false);

		PanelBase<MapView>.Instance.HidePanel();
		PanelBase<CarsView>.Instance.HidePanel();



	}

    /// <summary>
    /// Closes the shop and brings back CarPos and the car panel, but not the map panel hidden on
    /// opening.
    /// </summary>
    public void HidePanel()
    {
		this.UIGameObject.SetActive(false);
        CarPos.gameObject.SetActive(true);
        PanelBase<CarsView>.Instance.ShowPanel();
    }

    /// <summary>
    /// Copies the four PlayerManager counters into the top bar; it runs after each ticket trade and
    /// every shop open.
    /// </summary>
    void UpdateTopTexts()
    {
        txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();
        txtPlayerTickets.text = PlayerManager.Instance.Tickets.ToString();
        txtPlayerNos.text = PlayerManager.Instance.Nos.ToString();
        txtPlayerStars.text = PlayerManager.Instance.Star.ToString();
    }

    /// <summary>
    /// Redraws only what is visible: gift buttons for the normal section, or the selected offer for
    /// the special section. With the nos section, only the counters change.
    /// </summary>
    public void UpdateShopInfo()
    {
		UpdateTopTexts();

        if (imgNomal.gameObject.activeSelf)
        {
            if (PlayerManager.Instance.Gift0)
            {
                imgGift0.sprite = nobuy;
                btnGift0.interactable = false;
            }
            else
            {
                imgGift0.sprite = buy;
                btnGift0.interactable = true;
            }
            if (PlayerManager.Instance.Gift1)
            {
                imgGift1.sprite = nobuy;
                btnGift1.interactable = false;
            }
            else
            {
                imgGift1.sprite = buy;
                btnGift1.interactable = true;
            }
            if (PlayerManager.Instance.Gift2)
            {
                imgGift2.sprite = nobuy;
                btnGift2.interactable = false;
            }
            else
            {
                imgGift2.sprite = buy;
                btnGift2.interactable = true;
            }
        }
        else if (imgSpecial.gameObject.activeSelf)
        {
			// Reapplies the stored selection, so Buy turns off once the current gift becomes
			// owned.
			UpdateSpecialInfo(specialIndex);
        }


    }
}
