using UnityEngine;

/// <summary>
/// 设置: volumes, mute, blur, control and camera type, kept in PlayerPrefs.
/// </summary>
public class SetManager
{
    public static readonly SetManager Instance = new SetManager();

    public float SoundVolume { get { return PlayerPrefs.GetFloat("SoundVolume", 1f); } set { PlayerPrefs.SetFloat("SoundVolume", value); } }
    public float MusicVolume { get { return PlayerPrefs.GetFloat("MusicVolume", 1f); } set { PlayerPrefs.SetFloat("MusicVolume", value); } }
    public bool SoundMute { get { return PlayerPrefs.GetInt("SoundMute", 0) == 1; } set { PlayerPrefs.SetInt("SoundMute", value ? 1 : 0); } }
    public bool Blur { get { return PlayerPrefs.GetInt("Blur", 0) == 1; } set { PlayerPrefs.SetInt("Blur", value ? 1 : 0); } }
    /// <summary>
    /// 0 buttons, 1 gravity, 2 steering wheel: InputSystem.SwitchController.
    /// </summary>
    public int ControlType { get { return PlayerPrefs.GetInt("ControlType", 0); } set { PlayerPrefs.SetInt("ControlType", value); } }
    /// <summary>
    /// 0 TPS, 1 FPS, 2 WHEEL: PauseView.SetCamera.
    /// </summary>
    public int CameraType { get { return PlayerPrefs.GetInt("CameraType", 0); } set { PlayerPrefs.SetInt("CameraType", value); } }
}
