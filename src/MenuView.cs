/*
 * Main menu panel. Awake wires the buttons, initialises the message window and sign, and picks the
 * CanvasScaler match mode from the screen's aspect ratio. Start calls ShowPanel, which uses
 * GameMgr.bp to show either the menu or the car screen, then calls GameManager.GameStart and
 * starts the pulsing "tap to play" text that HidePanel stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class MenuView : PanelBase<MenuView>
{
    public Image bg;
	public Button btnMore;
	public Button btnPlay;
	public Button btnExit;

    public Button btnGame1;
    public Button btnGame2;
    public Button btnOpenWeb;
    public Text txtTapToPlay;

    public MessageWindow messageWindow;
    public Sign sign;


    public override void Awake()
    {
        base.Awake();

        RegisterBtn(btnMore, OnBtnMoreClick);
		RegisterBtn(btnPlay, OnBtnPlayClick);
		RegisterBtn(btnExit, OnBtnExitClick);
        RegisterBtn(btnOpenWeb, () => { GameManager.OpenPrivateURL(); });
        RegisterBtn(btnGame1, OnBtnGameClick,1);
        RegisterBtn(btnGame2, OnBtnGameClick, 2);

        // Init sets MessageWindow.Instance, which other panels use to show messages.
        messageWindow.Init();
        sign.Init();

        // The base aspect is 854/480 ≈ 1.779. A narrower screen such as 1024×768 (1.333) sets k
        // and matches width, and so does 1920×1080 (1.7778). A wider screen such as 2340×1080
        // (2.17) leaves k at 0 and matches height.
        float baseWidth = 854;
        float baseHeight = 480;
        float currentW = 0;
        float currentH = 0;
        float k = 0;


        currentW = Screen.width;
        currentH = Screen.height;
        float baseAsp = baseWidth / baseHeight;
        float currentAsp = currentW / currentH;

        if (currentAsp < baseAsp)
        {
            k = baseAsp / currentAsp;
        }

        // The CanvasScaler is read from the parent, so the parent must carry one.
        CanvasScaler scaler = transform.parent.GetComponent<CanvasScaler>();
        if (k == 0)
        {
            scaler.matchWidthOrHeight = 1;
        }
        else
        {
            scaler.matchWidthOrHeight = 0;
        }
    }

    void Start()
    {
        ShowPanel();
    }

	void OnBtnPlayClick()
	{
		SoundManager.Instance.PlayAudio("menu_play");
		HidePanel();
		PanelBase <CarsView>.Instance.ShowPanel ();
	}
	void OnBtnMoreClick()
	{
		PanelBase <ShareView>.Instance.ShowPanelAndMore ();
		SoundManager.Instance.PlayAudio("click");
	}

	void OnBtnExitClick()
	{
        SoundManager.Instance.PlayAudio("click");
        GameManager.ExitGame(()=> {
            PanelBase<ShareView>.Instance.ShowPanel();
        });

    }

    void OnBtnGameClick(int i)
    {
        switch (i)
        {
            case 1: { GameManager.OpenDownload("com.example.racinggame"); break; }
            case 2: { GameManager.OpenDownload("com.example.racinggame"); break; }
        }
    }
		

    /// <summary>
    /// Pulses the font size between 25 and 35 over about half a second each way. The direction
    /// flips only when the truncated size is exactly 25 or 35. Mathf.Lerp clamps t, so time above
    /// 0.5 still gives 35.
    /// </summary>
    IEnumerator TextAni()
    {
        float time = 0;
        bool growing = false;
        txtTapToPlay.fontSize = 25;
        while(true)
        {

            if (txtTapToPlay.fontSize == 25)
                growing = true;
            else if (txtTapToPlay.fontSize == 35)
                growing = false;
            if (growing)
                time += Time.deltaTime;
            else
                time -= Time.deltaTime;
            txtTapToPlay.fontSize = (int)Mathf.Lerp(25, 35, time / 0.5f);
            // Yielding 1f waits one frame.
            yield return 1f;
        }
        
    }


    public void ShowPanel()
    {
        // The time scale is reset to 1 each time the menu is shown.
        Time.timeScale = 1;

        // GameMgr.bp decides whether the menu itself or the car screen appears when this panel
        // opens.
        switch (GameMgr.bp)
        {
            case BackPanel.Normal: UIGameObject.SetActive(true); break;
            case BackPanel.Cars: PanelBase<CarsView>.Instance.ShowPanel(); break;
            case BackPanel.NextCar:
                // NextCar moves to the next car before the car screen is shown.
                CarManager.Instance.currentCar = CarManager.Instance.GetNextCar();
                PanelBase<CarsView>.Instance.ShowPanel();
                break;
            case BackPanel.CarUP:
                PanelBase<CarsView>.Instance.ShowPanel();
                PanelBase<CarsView>.Instance.OnBtnShowUpClick();
                break;
            case BackPanel.Gift:
                if (!PlayerManager.Instance.Gift2)
                    PanelBase<CarsView>.Instance.ShowPanel();
                else
                    PanelBase<CarsView>.Instance.ShowPanel();
                break;
        }


        GameManager.GameStart();

        // Started by name so that StopCoroutine("TextAni") in HidePanel can stop it.
        StartCoroutine("TextAni");
    }

    public void HidePanel()
    {
        UIGameObject.SetActive(false);
        StopCoroutine("TextAni");
    }



}
