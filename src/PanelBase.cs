/*
 * Generic base for UI panels. Each PanelBase<T> type keeps one static Instance set in Awake, and
 * Show and Hide toggle the UIGameObject root. The RegisterBtn overloads attach a button listener
 * that calls a given delegate with an argument fixed at registration.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelBase<T> : MonoBehaviour
{

    /// <summary>
    /// 该界面中的顶层物体
    /// </summary>
    public GameObject UIGameObject;
    /// <summary>
    /// 记录每一个UI界面的实例化程序
    /// </summary>
    public static T Instance;

    public virtual void Awake()
    {
        // Each T gets its own static field, and the last panel of that type to wake overwrites it.
        // Subclasses overriding Awake must call this base to set it.
        Instance = GetComponent<T>();
    }
    /// <summary>
    /// 显示顶层物体
    /// </summary>
    public virtual void Show()
    {
        UIGameObject.SetActive(true);
    }
    /// <summary>
    /// 隐藏顶层物体
    /// </summary>
    public virtual void Hide()
    {
        UIGameObject.SetActive(false);
    }
    /// <summary>
    /// 注册按钮点击方法
    /// </summary>
    /// <param name="btn"></param>
    /// <param name="register"></param>
    /// <param name="go"></param>
    public void RegisterBtn(Button btn, RegisterGameObj register, GameObject go)
    {
        btn.onClick.AddListener(() => { register(go); });
    }
    public void RegisterBtn(Button btn, RegisterNull register)
    {
        btn.onClick.AddListener(() => { register(); });
    }
    public void RegisterBtn(Button btn, RegisterName register)
    {
        // btn.name is read at click time, so a later rename changes the passed value.
        btn.onClick.AddListener(() => { register(btn.name); });
    }
    public void RegisterBtn(Button btn, RegisterNum register, int num)
    {
        btn.onClick.AddListener(() => { register(num); });
    }
    public void RegisterBtn(Button btn, RegisterBool register, bool b)
    {
        btn.onClick.AddListener(() => { register(b); });
    }
    public void RegisterBtn(Button btn, RegisterButton register)
    {
        btn.onClick.AddListener(() => { register(btn); });
    }
    public void RegisterBtn(Button btn, RegisterTwoBool reg, bool b1, bool b2)
    {
        btn.onClick.AddListener(() => { reg(b1, b2); });
    }





}
