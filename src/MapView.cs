/*
 * Runs the map selection screen. The first page lists five tiers with their star totals and unlock
 * buttons. Picking a tier slides that page out and builds a list of map cards from the matching
 * MapManager list. Picking a card sets MapManager.currentMap, moves the imgCurrentMap highlight
 * onto that card, shows the map's best time, car limit and mode, and enables Play only for a
 * usable, unlocked map. Play opens an ad prompt whose buttons either show a rewarded ad or load
 * the game. Start must run before either page is shown, because it caches the resting positions
 * the slide animations return to.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
public class MapView : PanelBase<MapView>
{
    public Button btnBack;
    public Button btnPlay;
    /// <summary>
    /// Each tier has a select button and an unlock button, wired in Awake to indices 0 to 4 in the
    /// order Amateur, Urban, Club, Professional, Classic.
    /// </summary>
    public Button btnAmateur;
    public Button btnUnLockedAmateur;
    public Button btnUrban;
    public Button btnUnLockedUrban;
    public Button btnClub;
    public Button btnUnLockedClub;
    public Button btnProfessional;
    public Button btnUnLockedProfe;
    public Button btnClassic;
    public Button btnUnLockedClassic;
    public Button btnOpenShop;
    public Button btnGetNos;
    public Button btnOk;
    public Button btnCancel;
    public Button btnClose;
    public Button btnGetFree;

    /// <summary>
    /// The txtstar texts show earned stars over the tier maximum, and the txtUnLocked texts show
    /// the GameData.unLcokedStars value for the tier.
    /// </summary>
    public Text txtstarAmateur;
    public Text txtUnLockedAmateur;
    public Text txtstarUrban;
    public Text txtUnLockedUrban;
    public Text txtstarClub;
    public Text txtUnLockedClub;
    public Text txtstarProfessional;
    public Text txtUnLockedProfe;
    public Text txtstarClassic;
    public Text txtUnLockedClassic;
    public Text txtLimitCar;
    public Text txtBestTime;
    public Text txtMapDes;

    public Text txtPlayerTickets;
    public Text txtPlayerCoins;
    public Text txtPlayerNos;
    public Text txtPlayerStars;

    public Image imgShowAdGetNos;

    public Image imgSelectGameLevel;
    public Image imgSelectGameMap;
    public Image imgCurrentMap;
    public Image imgBtnPlayFrom;
    public Image imgMask;

    public GameObject carContatiner;
    public GameObject Load;
    public RectTransform mapContainer;
    public GameObject selectMap;

    /// <summary>
    /// sceneName and sceneSprite are indexed by a map's sceneId, cardes by its limitCar value, and
    /// modedes and modename by its gameMode value, so each array must cover every value those
    /// fields take.
    /// </summary>
    public string[] sceneName;
    public Sprite[] sceneSprite;
    public string[] cardes;
    public string[] modedes;
    public string[] modename;

    /// <summary>
    /// Resting local positions are cached in Start and used as the end points of the slide
    /// animations.
    /// </summary>
    private RectTransform imgSelectGameLevelRct;
    private Vector3 imgSelectGameLevelPos;

    private RectTransform imgSelectGameMapRct;
    private Vector3 imgSelectGameMapPos;

    private RectTransform BtnPlayRct;
    private Vector3 imgBtnPlayFromPos;
    private Vector3 imgBtnPlayToPos;
    /// <summary>
    /// Holds the cards built for the open tier, in the same order as that tier's map list, so a
    /// map's index there is also its card's index here.
    /// </summary>
    public List<GameObject> mapList = new List<GameObject>();

    /// <summary>
    /// width is the computed container width; centrePosX is the world X of the panel root, which a
    /// selected card is moved to.
    /// </summary>
    private float width;
    private float centrePosX;

    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnPlay, OnBtnPlayClick);
        RegisterBtn(btnBack, OnBtnBackClick);
        RegisterBtn(btnOpenShop, OnOpenShowPanel);
        RegisterBtn(btnGetNos, () => { PanelBase<ShopView>.Instance.ShowShopNosPanel(); });

        // The int passed with RegisterBtn reaches the handler, so one handler serves all five
        // tiers.
        RegisterBtn(btnAmateur, SelectedLevel, 0);
        RegisterBtn(btnUrban, SelectedLevel, 1);
        RegisterBtn(btnClub, SelectedLevel, 2);
        RegisterBtn(btnProfessional, SelectedLevel, 3);
        RegisterBtn(btnClassic, SelectedLevel, 4);

        RegisterBtn(btnUnLockedAmateur, OnBtnUnMapLockedClick, 0);
        RegisterBtn(btnUnLockedUrban, OnBtnUnMapLockedClick, 1);
        RegisterBtn(btnUnLockedClub, OnBtnUnMapLockedClick, 2);
        RegisterBtn(btnUnLockedProfe, OnBtnUnMapLockedClick, 3);
        RegisterBtn(btnUnLockedClassic, OnBtnUnMapLockedClick, 4);

        // Cancel and Close load the game directly, while OK first shows a rewarded ad tagged
        // NosAndLoad.
        RegisterBtn(btnCancel, LoadGame);
        RegisterBtn(btnClose, LoadGame);
        RegisterBtn(btnOk, OnBtnGetFreeNosClick);
        RegisterBtn(btnGetFree, OnBtnGetFreeCoinsClick);

    }
    // Use this for initialization
    void Start()
    {
        imgSelectGameLevelRct = imgSelectGameLevel.GetComponent<RectTransform>();
        imgSelectGameLevelPos = imgSelectGameLevelRct.localPosition;

        BtnPlayRct = btnPlay.GetComponent<RectTransform>();
        imgBtnPlayFromPos = imgBtnPlayFrom.GetComponent<RectTransform>().localPosition;
        // The Play button's own position is where it comes to rest, and imgBtnPlayFrom only marks
        // where its slide starts.
        imgBtnPlayToPos = BtnPlayRct.localPosition;

        imgSelectGameMapRct = imgSelectGameMap.GetComponent<RectTransform>();
        imgSelectGameMapPos = imgSelectGameMapRct.localPosition;
        centrePosX = UIGameObject.transform.position.x;

        Debug.Log(mapContainer.transform.localPosition);

    }
    void OnBtnGetFreeCoinsClick()
    {
        // The reward kind is stored in GameMgr.gt before the ad is requested.
        GameMgr.gt = AdGetType.Coins;
        AdsManager.ShowRewardAds();
    }
    void OnBtnGetFreeNosClick()
    {
        GameMgr.gt = AdGetType.NosAndLoad;
        AdsManager.ShowRewardAds();
    }
    void OnBtnUnMapLockedClick(int i)
    {
        // If GetTickets returns false for the tier's GameData.unLockedDiamond cost, a message is
        // shown and no lock flag changes.
        if (!PlayerManager.Instance.GetTickets(GameData.unLockedDiamond[i]))
        {
            MessageWindow.Instance.ShowMessage("NOT Enough Diamond");
            return;
        }
        switch (i)
        {
            case 0: { PlayerManager.Instance.AmaterueLocked = false; break; }
            case 1: { PlayerManager.Instance.UrbanLocked = false; break; }
            case 2: { PlayerManager.Instance.ClubLocked = false; break; }
            case 3: { PlayerManager.Instance.ProfessionalLocked = false; break; }
            case 4: { PlayerManager.Instance.ClassicLocked = false; break; }
        }
        // After a purchase the tier's map list opens at once, and all five lock buttons are
        // refreshed so the one just bought hides.
        ShowSelectGameMaps(i);
        btnUnLockedAmateur.gameObject.SetActive(PlayerManager.Instance.AmaterueLocked);
        btnUnLockedUrban.gameObject.SetActive(PlayerManager.Instance.UrbanLocked);
        btnUnLockedClub.gameObject.SetActive(PlayerManager.Instance.ClubLocked);
        btnUnLockedProfe.gameObject.SetActive(PlayerManager.Instance.ProfessionalLocked);
        btnUnLockedClassic.gameObject.SetActive(PlayerManager.Instance.ClassicLocked);
        MessageWindow.Instance.ShowMessage("Unlocked successfully");
    }
    void OnOpenShowPanel()
    {
        PanelBase<ShopView>.Instance.ShowShopNomalPanel(0);
    }

    void OnBtnPlayClick()
    {
        // Play does not load the game here; it shows the ad prompt whose buttons are wired in
        // Awake.
        imgShowAdGetNos.gameObject.SetActive(true);
    }

    public void LoadGameByVideo()
    {
        imgMask.gameObject.SetActive(true);
        Load.SetActive(true);

    }
    /// <summary>
    /// The mask is turned on straight away, but Load is shown only when GameManager.LoadGame
    /// invokes the callback.
    /// </summary>
    public void LoadGame()
    {
        imgMask.gameObject.SetActive(true);
        SoundManager.Instance.PlayAudio("TapOK");
        GameManager.LoadGame(() =>
        {
            Load.SetActive(true);
        });
    }
    void OnBtnBackClick()
    {
        SoundManager.Instance.PlayAudio("TapLightly");
        // Back from the map page returns to the tier page; Back from the tier page leaves for the
        // car screen.
        if (imgSelectGameMap.gameObject.activeSelf)
        {
            ShowSelectGameLevel();
            return;
        }
        HidePanel();
        PanelBase<CarsView>.Instance.ShowPanel();
    }
    void SelectedLevel(int i)
    {
        ShowSelectGameMaps(i);
        SoundManager.Instance.PlayAudio("TapList");
    }

    public void ShowPanel()
    {
        UIGameObject.SetActive(true);
        // The car container is hidden while this panel is open and shown again by HidePanel.
        carContatiner.SetActive(false);
        UpdateTopText();
    }
    public void HidePanel()
    {
        UIGameObject.SetActive(false);
        carContatiner.SetActive(true);
    }

    public void UpdateTopText()
    {
        txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();
        txtPlayerTickets.text = PlayerManager.Instance.Tickets.ToString();
        txtPlayerStars.text = PlayerManager.Instance.Star.ToString();
        txtPlayerNos.text = PlayerManager.Instance.Nos.ToString();
    }

    public void ShowSelectGameLevel()
    {
        ShowPanel();
        // The highlight is moved off the cards before leaving the map page, so that destroying the
        // old cards on the next tier change doesn't destroy it with them.
        imgCurrentMap.transform.SetParent(imgSelectGameMap.transform);
        imgSelectGameMap.gameObject.SetActive(false);

        btnUnLockedAmateur.gameObject.SetActive(PlayerManager.Instance.AmaterueLocked);
        btnUnLockedUrban.gameObject.SetActive(PlayerManager.Instance.UrbanLocked);
        btnUnLockedClub.gameObject.SetActive(PlayerManager.Instance.ClubLocked);
        btnUnLockedProfe.gameObject.SetActive(PlayerManager.Instance.ProfessionalLocked);
        btnUnLockedClassic.gameObject.SetActive(PlayerManager.Instance.ClassicLocked);

        txtUnLockedAmateur.text = GameData.unLcokedStars[0].ToString();
        txtUnLockedUrban.text = GameData.unLcokedStars[1].ToString();
        txtUnLockedClub.text = GameData.unLcokedStars[2].ToString();
        txtUnLockedProfe.text = GameData.unLcokedStars[3].ToString();
        txtUnLockedClassic.text = GameData.unLcokedStars[4].ToString();

        // Each map can earn three stars, so a tier with 4 maps and 5 earned stars shows "5/12".
        txtstarAmateur.text = MapManager.Instance.AmateurStar + "/" + (MapManager.Instance.Amateur.Count * 3);
        txtstarUrban.text = MapManager.Instance.UrbanStar + "/" + (MapManager.Instance.Urban.Count * 3);
        txtstarClub.text = MapManager.Instance.ClubStar + "/" + (MapManager.Instance.Club.Count * 3);
        txtstarProfessional.text = MapManager.Instance.ProfessionalStar + "/" + (MapManager.Instance.Professional.Count * 3);
        txtstarClassic.text = MapManager.Instance.ClassicStar + "/" + (MapManager.Instance.Classic.Count * 3);

        // The tier page slides in from one screen width to the right back to its cached position.
        Vector3 pos = new Vector3(imgSelectGameLevelPos.x + Screen.width, imgSelectGameLevelPos.y, imgSelectGameLevelPos.z);
        UIAnimation.Instance.TransfromPosition(imgSelectGameLevelRct, pos, imgSelectGameLevelPos, 0.3f, 0f, false);

    }
    void ShowSelectGameMaps(int level)
    {
        List<MapArgs> mapArgs = new List<MapArgs>();
        List<Map> maps = new List<Map>();

        // An index outside 0 to 4 leaves maps empty, so no cards are built.
        switch (level)
        {
            case 0: maps = MapManager.Instance.Amateur; break;
            case 1: maps = MapManager.Instance.Urban; break;
            case 2: maps = MapManager.Instance.Club; break;
            case 3: maps = MapManager.Instance.Professional; break;
            case 4: maps = MapManager.Instance.Classic; break;
        }

        for (int i = 0; i < maps.Count; i++)
        {
            mapArgs.Add(new MapArgs()
            {
                id = maps[i].Id,
                sceneId = maps[i].sceneId,
                gameMode = (int)maps[i].gameMode,
                limitCar = (int)maps[i].limitCar,
                locked = maps[i].Locked,
                star = maps[i].StarNum,
                bestMin = maps[i].BestMinute,
                bestSecond = maps[i].BestSecond,
                bestMillisecond = maps[i].BestMillisecond,
                lockedStarNum = maps[i].StarLocked
            });
        }
        ShowSelectGameMapList(mapArgs);

        // When the current map is in another tier, MapManager.OtherListMap is called first. The
        // IndexOf result then picks the card in mapList, so it has to fall inside this tier's
        // list.
        if (!maps.Contains(MapManager.Instance.currentMap))
        {
            MapManager.Instance.OtherListMap(level);
        }
        int index = maps.IndexOf(MapManager.Instance.currentMap);
        // Passing false makes ShowSelectMap recentre the container on the selected card after the
        // list is rebuilt.
        ShowSelectMap(MapManager.Instance.currentMap.Id, index, false);
    }

    void ShowSelectGameMapList(List<MapArgs> args)
    {

        // Old cards are destroyed and the list is replaced before new cards are built, so mapList
        // indices always match the new args.
        for (int i = 0; i < mapList.Count; i++)
        {
            Destroy(mapList[i]);
        }
        mapList = new List<GameObject>();

        Vector3 pos = new Vector3(imgSelectGameMapPos.x - Screen.width, imgSelectGameMapPos.y, imgSelectGameMapPos.z);
        Vector3 pos1 = new Vector3(imgSelectGameLevelPos.x + Screen.width, imgSelectGameLevelPos.y, imgSelectGameLevelPos.z);

        // The tier page slides one screen width to the right while the map page slides in from one
        // screen width to the left.
        UIAnimation.Instance.TransfromPosition(imgSelectGameLevelRct, imgSelectGameLevelRct.localPosition, pos1, 0.3f, 0, true);
        UIAnimation.Instance.TransfromPosition(imgSelectGameMapRct, pos, imgSelectGameMapPos, 0.3f, 0.1f, false);

        imgSelectGameLevel.gameObject.SetActive(false);
        imgSelectGameMap.gameObject.SetActive(true);

        float columnWidth = 295f;
        // The width is 295 per pair of maps, rounded up: 4 maps give 2 × 295 = 590, and 5 maps
        // give 3 × 295 = 885.
        if (args.Count % 2 == 0)
            width = (args.Count) * 0.5f;
        else
            width = ((int)((args.Count) * 0.5f)) + 1;
        width = columnWidth * width;
        mapContainer.sizeDelta = new Vector2(width, mapContainer.sizeDelta.y);

        for (int i = 0; i < args.Count; i++)
        {
            GameObject go = Instantiate(selectMap);
            // Setting transform.parent keeps the world transform, so the scale is reset to one
            // afterwards.
            go.transform.parent = mapContainer;
            go.transform.localScale = Vector3.one;
            // Cards stack downward by their height plus 10, so with a height of 100, card 2 sits
            // at y = -220.
            go.transform.localPosition = new Vector3(0, -(i * (go.GetComponent<RectTransform>().sizeDelta.y + 10)), 0);

            MapSelelct map = go.GetComponent<MapSelelct>();
            // The card receives its list index i, which comes back through Click to find the card
            // again in mapList.
            map.Init(args[i].id, i, sceneName[args[i].sceneId], sceneSprite[args[i].sceneId], modename[args[i].gameMode],
                args[i].star, args[i].lockedStarNum, args[i].locked);
            map.Click += MapClick;
            mapList.Add(go);
        }

        imgSelectGameLevel.gameObject.SetActive(false);
        imgSelectGameMap.gameObject.SetActive(true);

    }

    /// <summary>
    /// Shared by list rebuilds and card clicks: it sets the current map, parents the highlight to
    /// the card and refreshes the details.
    /// </summary>
    void ShowSelectMap(int id, int index, bool isOneList)
    {
        // The ColorAni on the car limit text is started with the current car's Locked flag.
        txtLimitCar.gameObject.GetComponent<ColorAni>().StartShow(CarManager.Instance.currentCar.Locked);
        // id is used as an index into MapManager.mapList.
        MapManager.Instance.currentMap = MapManager.Instance.mapList[id];
        MapManager.Instance.ContinerMap();
        // The highlight is parented to the card and centred on it.
        imgCurrentMap.transform.SetParent(mapList[index].transform);
        imgCurrentMap.transform.localPosition = Vector3.zero;
        ShowSelectMap();

        // Only a rebuilt list is recentred; clicking a card in the existing list leaves it where
        // it was scrolled.
        if (!isOneList)
        {
            StartCoroutine(SetMapContainerPos());
        }

    }

    IEnumerator SetMapContainerPos()
    {
        // In a Unity coroutine, yielding 1f waits one frame, not one second.
        yield return 1f;//The component of the container should be set after the component of the selected MAP is set in its container. so,WaitTime.

        var distance = centrePosX - imgCurrentMap.transform.parent.transform.position.x;//the distance of Selected map and mapContainer

        mapContainer.transform.position += new Vector3(distance, 0, 0);//MoveTheMapContainerPosition

    }
    void ShowSelectMap()
    {

        // "00" pads to two digits, so 1, 5 and 7 read "01:05:07", while a value such as 345 keeps
        // all three digits.
        txtBestTime.text = MapManager.Instance.currentMap.BestMinute.ToString("00") + ":" +
             MapManager.Instance.currentMap.BestSecond.ToString("00") + ":" +
              MapManager.Instance.currentMap.BestMillisecond.ToString("00");

        txtLimitCar.text = cardes[(int)MapManager.Instance.currentMap.limitCar];
        txtMapDes.text = modedes[(int)MapManager.Instance.currentMap.gameMode];

        // Play is enabled only if the map accepts any car or the current car's carLevel matches
        // its limitCar, and the map is not locked.
        btnPlay.interactable = (MapManager.Instance.currentMap.limitCar == CarLevel.AnyCar || MapManager.Instance.currentMap.limitCar == CarManager.Instance.currentCar.carLevel)
             && !MapManager.Instance.currentMap.Locked;

        // The Play button slides in again from its start point each time a map is shown.
        UIAnimation.Instance.TransfromPosition(BtnPlayRct, imgBtnPlayFromPos, imgBtnPlayToPos, 0.2f, 0f);

    }

    /// <summary>
    /// Card Click handler: true keeps the list position, since the list was not rebuilt.
    /// </summary>
    public void MapClick(int id, int index)
    {

        ShowSelectMap(id, index, true);
        SoundManager.Instance.PlayAudio("TapList");
    }

}
