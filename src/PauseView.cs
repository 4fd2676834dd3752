/*
 * Runs the in-race pause menu with its settings, nitro and leave/restart options. Awake wires the
 * dropdowns and buttons and picks how the parent CanvasScaler fits the screen. ShowPanel opens on
 * the pause page and calls GamePause(false); resuming hides the panel, shows GameView and calls
 * GamePause(true). Volumes reach SetManager only when the settings page closes, while dropdown
 * changes are stored and applied to the camera or input at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// 暂停界面
/// </summary>
public class PauseView : PanelBase<PauseView> {
        /// <summary>
        /// 按钮,继续游戏
        /// </summary>
        public Button btnResume;
        /// <summary>
        /// 按钮,回到主界面
        /// </summary>
        public Button btnMenu;
        /// <summary>
        /// 按钮,设置
        /// </summary>
        public Button btnShowSet;
        /// <summary>
        /// 按钮, 重新游戏开始
        /// </summary>
        public Button btnRestart;
        /// <summary>
        /// 按钮声音
        /// </summary>
        public Button btnSound;
        /// <summary>
        /// 按钮,关闭设置
        /// </summary>
        public Button btnCloseSet;//关闭设置
        /// <summary>
        /// 按钮, 游戏1
        /// </summary>
        public Button btnGame1;//游戏1
        /// <summary>
        /// 按钮Game2
        /// </summary>
        public Button btnGame2;
        /// <summary>
        /// 获取免费nos
        /// </summary>
        public Button btnGetFreeNos;

        public Button btnNosResume;

        public Button btnNos0;
        public Button btnNos1;
        public Button btnNos2;
        
        /// <summary>
        /// 获得免费Coins
        /// </summary>
        public Button btnGetFreeCoins;

        public Button btnGetFreeNosP;
        
        public Button btnBlur;

        public Image imgSound;//Off
        public Image imgBlur;
        public Image imgSet;//设置界面
        public Image imgNos;//Nos
        public Image imgPause;//暂停界面

        public Text txtSound;
        public Text txtBlur;


        public GameObject Load;//加载界面

        public Dropdown dropCamera;//摄像机模式
        public Dropdown dropControl;//键盘还是重力模式

        public Slider musicSlider;//音乐
        public Slider soundSlider;//音效

    public override void Awake ()
    {
                base.Awake ();

                // Assigning a fresh DropdownEvent drops any listeners attached to the old one,
                // such as those set in the Inspector, so DropCameraChange becomes the only
                // handler.
                Dropdown.DropdownEvent cameraDDE = new Dropdown.DropdownEvent();
                dropCamera.onValueChanged = cameraDDE;
                cameraDDE.AddListener (DropCameraChange);

                Dropdown.DropdownEvent controlDDE = new Dropdown.DropdownEvent();
                dropControl.onValueChanged = controlDDE;
                controlDDE.AddListener (DropControlChange);
                
                RegisterBtn (btnResume, OnBtnResumeClick);
                RegisterBtn (btnMenu, OnBtnLoadScen, true);
                RegisterBtn (btnRestart, OnBtnLoadScen, false);
                RegisterBtn (btnShowSet, OnBtnShwoSetClick);
                RegisterBtn (btnSound, OnBtnSoundClick);
                RegisterBtn (btnCloseSet, OnBtnCloseSet);
                RegisterBtn (btnGame1, OnBtnOpenGame, 1);
                RegisterBtn (btnGame2, OnBtnOpenGame, 2);
                RegisterBtn(btnBlur, OnBtnBlurClick );

                RegisterBtn(btnGetFreeNos, OnBtnGetFreeNosClick);
                RegisterBtn(btnGetFreeNosP, OnBtnGetFreeNosClick);
                RegisterBtn(btnNos0, OnBtnNosClick, 0);
                RegisterBtn(btnNos1, OnBtnNosClick, 1);
                RegisterBtn(btnNos2, OnBtnNosClick, 2);
                RegisterBtn(btnNosResume, OnBtnResumeClick);
        RegisterBtn(btnGetFreeCoins, OnBtnGetFreeCoinsClick);


        // 854/480 is about 1.779. A 4:3 screen (1.333) is narrower, so _scalewidth becomes about
        // 1.334 and the canvas matches width. 1920x1080 (1.7778) is also just under and matches
        // width, while a 2:1 screen (2.0) leaves _scalewidth at 0 and matches height.
        float _scaleheight = 854f / 480f;
        float _scalewidth = 0f;
        if ((float)Screen.width / Screen.height < _scaleheight)
        {
            _scalewidth = _scaleheight / ((float)Screen.width / Screen.height);
        }

        // The panel's parent must carry a CanvasScaler. A matchWidthOrHeight of 0 scales by width
        // and 1 scales by height.
        CanvasScaler scaler = transform.parent.GetComponent<CanvasScaler>();
        if (_scalewidth == 0)
        {
            scaler.matchWidthOrHeight = 1;
        }
        else
        {
            scaler.matchWidthOrHeight = 0;
        }
    }
    void OnBtnGetFreeCoinsClick()
    {
        GameMgr.gt = AdGetType.Coins;
        AdsManager.ShowRewardAds();
    }
    void OnBtnGetFreeNosClick()
    {
        GameMgr.gt = AdGetType.Nos;
        AdsManager.ShowRewardAds();
    }
    /// <summary>
    /// Each of the indexes 0 to 2 requests a nitro rewarded ad; any other index does nothing.
    /// </summary>
    void OnBtnNosClick (int i)
    {
        switch (i) {
        case 0:
            GameMgr.gt = AdGetType.Nos;
            AdsManager.ShowRewardAds();
            break;
        case 1:
            GameMgr.gt = AdGetType.Nos;
            AdsManager.ShowRewardAds ();
            break;
        case 2:
            GameMgr.gt = AdGetType.Nos;
            AdsManager.ShowRewardAds ();
            break;
        }
    }

        //关闭释设置
        void OnBtnCloseSet ()
        {

                // Returns to the pause page, then copies both slider positions into SetManager.
                // This is the only place in this class that saves the volumes.
                imgSet.gameObject.SetActive (false);
                imgPause.gameObject.SetActive (true);
                //声音
                SetManager.Instance.SoundVolume = soundSlider.value;
                //音乐
                SetManager.Instance.MusicVolume = musicSlider.value;
        }

        void OnBtnResumeClick ()
        {
                // HidePanel restores the audio first. GamePause then gets true, the opposite flag
                // to the one ShowPanel passes.
                HidePanel ();
                PanelBase<GameView>.Instance.ShowPanel ();
                GameMgr.Instance.GamePause (true);
        }
    void OnBtnLoadScen(bool toGarage)
    {

        // Time.timeScale persists across scene loads, so it is set back to 1 here and the next
        // scene runs at normal speed, whatever the pause left it at.
        Time.timeScale = 1;

        // Enables each AudioSource that FindObjectsOfType returns, then turns the player's engine
        // sound off again before leaving.
        AudioSource[] audioSources = FindObjectsOfType<AudioSource>();
        for(int s = 0; s < audioSources.Length; s++)
        {
            audioSources[s].enabled = true;
        }
        GameMgr.Instance.gameControll.playerCarControll.engineSoundOn.enabled = false;

        // Neither path loads anything until AdsManager invokes the callback. The restart path also
        // shows the Load overlay first and then reloads the active scene.
        if (toGarage)
        {
            AdsManager.ShowFullAds(() => {
                SceneManager.LoadScene("Garage");
            });

        }
        else
        {
            Load.SetActive(true);

            AdsManager.ShowFullAds(() => {

                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            });
        }
    }


        void OnBtnShwoSetClick ()
        {
                ShowSet (SetManager.Instance.MusicVolume,
                         SetManager.Instance.SoundVolume);
        }
        void OnBtnSoundClick ()
        {
                // The label reads On and imgSound is shown only while sound is not muted.
                SetManager.Instance.SoundMute = !SetManager.Instance.SoundMute;
                txtSound.text = !SetManager.Instance.SoundMute ? "On" : "Off";
                imgSound.gameObject.SetActive (!SetManager.Instance.SoundMute);
        }
        void OnBtnBlurClick ()
        {
                // The label reads On and imgBlur is shown only while Blur is true.
                SetManager.Instance.Blur = !SetManager.Instance.Blur;

                txtBlur.text = !SetManager.Instance.Blur ? "Off" : "On";
                imgBlur.gameObject.SetActive (SetManager.Instance.Blur);
        }

        void OnBtnOpenGame (int i)
        {
                switch (i) {
                case 1:
                        GameManager.OpenDownload ("com.IxvaZa.RacingInCarSpeedDrifts");
                        break;
                case 2:
                        GameManager.OpenDownload ("com.IxvaZa.RacingInCarSpeedDrifts");
                        break;
                }
        }

        public void ShowPanel ()
        {
                // Each opening starts on the pause page, with the settings and nitro pages hidden.
                // The image checks below use Unity's object-to-bool test, so missing or destroyed
                // images are skipped.
                base.UIGameObject.SetActive (true);

                imgPause.gameObject.SetActive (true);
                imgSet.gameObject.SetActive (false);
                imgNos.gameObject.SetActive (false);

                GameMgr.Instance.GamePause (false);

                if (imgSound)
                        imgSound.gameObject.SetActive (!SetManager.Instance.SoundMute);
                if (imgBlur)
                        imgBlur.gameObject.SetActive (SetManager.Instance.Blur);
        }

        public void ShowGetNos ()
        {
                // Goes through ShowPanel first so the pause call and toggle images are set, then
                // swaps the pause page for the nitro page.
                ShowPanel ();
                imgPause.gameObject.SetActive (false);
                imgNos.gameObject.SetActive (true);
        }

        public void HidePanel ()
        {
                // Pushes the music volume back into SoundManager and enables the engine sound and
                // every AudioSource found. Looping sources are also told to Play.
                base.UIGameObject.SetActive (false);

                SoundManager.Instance.BGMVolume = SetManager.Instance.MusicVolume;
                GameMgr.Instance.gameControll.playerCarControll.engineSoundOn.enabled = true;
                AudioSource[] audioSources = FindObjectsOfType<AudioSource>();
                for (int a = 0; a < audioSources.Length; a++) {
            audioSources[a].enabled = true;
            if (audioSources[a].loop)
                audioSources[a].Play();
                }
        }

        void DropControlChange (int i)
        {
                SetManager.Instance.ControlType = i;
                SetController ();
        }

        void DropCameraChange (int i)
        {
                SetManager.Instance.CameraType = i;
                SetCamera ();
        }

        void ShowSet (float musicVolume, float soundVolume)
        {
                imgSet.gameObject.SetActive (true);
                imgPause.gameObject.SetActive (false);

                musicSlider.value = musicVolume;
                soundSlider.value = soundVolume;
        }

        public void SetCamera ()
        {
                // Setting the dropdown value fires onValueChanged when the value differs. That
                // calls DropCameraChange and re-enters SetCamera once, and the inner call finds
                // the value already equal, so it stops. Index 0 is TPS, 1 is FPS and 2 is WHEEL;
                // other values leave the mode unchanged.
                dropCamera.value = SetManager.Instance.CameraType;

                switch (SetManager.Instance.CameraType) {
                case 0:
                        RCC_Camera.Instance.cameraMode = RCC_Camera.CameraMode.TPS;
                        break;
                case 1:
                        RCC_Camera.Instance.cameraMode = RCC_Camera.CameraMode.FPS;
                        break;
                case 2:
                        RCC_Camera.Instance.cameraMode = RCC_Camera.CameraMode.WHEEL;
                        break;
                }
        }

        public void SetController ()
        {
                // Works like SetCamera: the dropdown is synced first, with the same single
                // re-entry through DropControlChange. Indexes 0 to 2 then go to SwitchController,
                // and other values change nothing.
                dropControl.value = SetManager.Instance.ControlType;

                switch (SetManager.Instance.ControlType) {
                case 0:
                        InputSystem.Instance.SwitchController (0);
                        break;
                case 1:
                        InputSystem.Instance.SwitchController (1);
                        break;
        case 2:
            InputSystem.Instance.SwitchController(2);
            break;
                }
        }
}
