using UnityEngine;

/// <summary>
/// 场景中的游戏管理, in the garage and in the race.
/// </summary>
public class GameMgr : MonoBehaviour
{
    public static GameMgr Instance;
    /// <summary>
    /// What the pending reward ad grants.
    /// </summary>
    public static AdGetType gt;
    /// <summary>
    /// The screen the garage opens on.
    /// </summary>
    public static BackPanel bp;

    /// <summary>
    /// 推广页面显示次数
    /// </summary>
    public int tgcount;
    /// <summary>
    /// The race; null in the garage.
    /// </summary>
    public GameControll gameControll;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Switches to the next camera mode.
    /// </summary>
    public void SetCamera()
    {
        SetManager.Instance.CameraType = (SetManager.Instance.CameraType + 1) % 3;
        PauseView.Instance.SetCamera();
    }

    /// <summary>
    /// true resumes, false pauses.
    /// </summary>
    public void GamePause(bool b)
    {
        Time.timeScale = b ? 1 : 0;
        GameManager.state = b ? GameStateLc.GAMEPLAY : GameStateLc.PAUSE;
    }
}
