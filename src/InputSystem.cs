using UnityEngine;

/// <summary>
/// 输入: the steer and brake state set by GameView's buttons, handed to the player's car every
/// frame.
/// </summary>
public class InputSystem : MonoBehaviour
{
    public static InputSystem Instance;

    public bool left;
    public bool right;
    /// <summary>
    /// 控制方式的按钮组, one per control type: buttons, gravity, steering wheel.
    /// </summary>
    public GameObject[] controllers;

    bool brake;
    bool drift;

    void Awake()
    {
        Instance = this;
    }

    public void Brake(bool b)
    {
        brake = b;
        drift = false;
    }

    /// <summary>
    /// With canDrift the brake turns into a drift (the handbrake) instead of slowing to a stop.
    /// </summary>
    public void Brake(bool b, bool canDrift)
    {
        brake = b;
        drift = b && canDrift;
    }

    /// <summary>
    /// Shows only the buttons of that control type.
    /// </summary>
    public void SwitchController(int type)
    {
        for (int i = 0; i < controllers.Length; i++)
            controllers[i].SetActive(i == type);
    }

    void Update()
    {
        RCC_CarControllerV3 car = GameMgr.Instance.gameControll.playerCarControll;
        car.steerInput = (right ? 1 : 0) - (left ? 1 : 0);
        car.brakeInput = brake && !drift ? 1 : 0;
        car.handbrakeInput = drift ? 1 : 0;
    }
}
