/*
 * Runs a standalone settings panel backed by SetManager. Awake replaces the dropdown and slider
 * events with ones wired to this class, so moving a slider changes the matching SoundManager
 * AudioSource volume at once. SetManager receives the volumes only in CloseApply, when the panel
 * closes. ShowSeting syncs every control from SetManager, and the dropdown handlers only store the
 * chosen index.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置界面
/// </summary>
public class SetView : PanelBase<SetView> {
        /// <summary>
        /// 按钮声音
        /// </summary>
        public Button btnSound;
        /// <summary>
        /// 模糊
        /// </summary>
        public Button btnBlur;
        /// <summary>
        /// 按钮关闭设置界面
        /// </summary>
        public Button btnClose;

        /// <summary>
        /// 文本
        /// </summary>
        public Text txtSound;
        public Text txtBlur;

        public Image imgSet;
        /// <summary>
        /// Off
        /// </summary>
        public Image imgSound;
        public Image imgBlur;

        public Dropdown dropCamera;//镜头
        public Dropdown dropControl;//控制

        public Slider musicSlider;//音乐条
        public Slider soundSlider;//声音

    //初始化
    public override void Awake ()
    {
                base.Awake ();

        // New event objects replace any Inspector-assigned listeners, leaving these handlers as
        // the only ones.
        Dropdown.DropdownEvent cameraDDE = new Dropdown.DropdownEvent();
        dropCamera.onValueChanged = cameraDDE;
        cameraDDE.AddListener(DropCameraChange);

        Dropdown.DropdownEvent controlDDE = new Dropdown.DropdownEvent();
        dropControl.onValueChanged = controlDDE;
        controlDDE.AddListener(DropControlChange);

        Slider.SliderEvent musicEvent = new Slider.SliderEvent();
        musicSlider.onValueChanged = musicEvent;
        musicEvent.AddListener(MusicSliderValueChange);

        Slider.SliderEvent soundEvent = new Slider.SliderEvent();
        soundSlider.onValueChanged = soundEvent;
        soundEvent.AddListener(SoundSliderValueChange);

        //关闭声音按钮事件
        RegisterBtn (btnSound, OnBtnSoundClick);
                //模糊按钮事件
                RegisterBtn (btnBlur, OnBtnBlurClick);
                //关闭设置按钮事件  
                RegisterBtn (btnClose, OnBtnCloseClick);
        }

        /// <summary>
        /// 声音按钮事件
        /// </summary>
        void OnBtnSoundClick ()
        {
                // After flipping mute, both UpdateSound overloads run: the label reads On and
                // imgSound is shown while sound is unmuted. Background music is then requested
                // from SoundManager.
                SetManager.Instance.SoundMute = !SetManager.Instance.SoundMute;
                UpdateSound (!SetManager.Instance.SoundMute ? "On" : "Off");
                UpdateSound (!SetManager.Instance.SoundMute);
                SoundManager.Instance.PlayBGM ();
        }
    //bulr按钮事件
        void OnBtnBlurClick ()
        {
                SetManager.Instance.Blur = !SetManager.Instance.Blur;

                UpdateBulr (!SetManager.Instance.Blur ? "Off" : "On");
                UpdateBulr (SetManager.Instance.Blur);
        }

    //关闭按钮事件
        void OnBtnCloseClick ()
        {

                // Hides the panel, then saves the slider values. CloseApply only reads the
                // sliders, so hiding first loses nothing.
                base.UIGameObject.SetActive (false);
                CloseApply ();
        }

    /// <summary>
    /// 显示设置界面
    /// </summary>
        public void ShowSeting ()
        {
                ShowSetWindow ();

                // Setting the dropdown and slider values below fires their handlers whenever a
                // value changes. That puts the AudioSource volumes back to the saved ones and
                // writes the stored indexes back unchanged.
                UpdateSound (!SetManager.Instance.SoundMute ? "On" : "Off");
                UpdateBulr (!SetManager.Instance.Blur ? "Off" : "On");
                UpdateSound (!SetManager.Instance.SoundMute);
                UpdateBulr (SetManager.Instance.Blur);

                dropCamera.value = SetManager.Instance.CameraType;
                dropControl.value = SetManager.Instance.ControlType;

                musicSlider.value = SetManager.Instance.MusicVolume;
                soundSlider.value = SetManager.Instance.SoundVolume;
        }
    //控制器模式改变事件
        public void DropControlChange (int i)
    {
        SetManager.Instance.ControlType = i;
    }

    //摄像机模式改变事件
        public void DropCameraChange (int i)
    {
        SetManager.Instance.CameraType = i;
    }
    //关闭设置界面的时候应用设置
        public void CloseApply ()
        {
                SetManager.Instance.SoundVolume = soundSlider.value;
                SetManager.Instance.MusicVolume = musicSlider.value;
        }
        public void UpdateSound (string str)
        {
                txtSound.text = str;
        }
        public void UpdateSound (bool b)
        {
                // Skips the image when it is missing or destroyed, through Unity's object-to-bool
                // check; UpdateBulr does the same for imgBlur.
                if (imgSound)
                        imgSound.gameObject.SetActive (b);
        }
        public void UpdateBulr (string str)
        {
                txtBlur.text = str;
        }
        public void UpdateBulr (bool b)
        {
                if (imgBlur)
                        imgBlur.gameObject.SetActive (b);
        }
        public void ShowSetWindow ()
        {
                base.UIGameObject.SetActive (true);
                imgSet.gameObject.SetActive (true);
        }

        void MusicSliderValueChange (float f)
        {
                SoundManager.Instance.musicAudioCSource.volume = f;
        }

        void SoundSliderValueChange (float f)
        {
                SoundManager.Instance.btnAudioSource.volume = f;

        }
}
