/*
 * Turns touches on the race screen's steer, brake, fuel, camera and pause buttons into calls on
 * InputSystem, GameMgr and the pause flow. Handlers are attached through EventTriggerListener, and
 * each drive handler picks its action from the pressed GameObject's name. InitInGameScene wires
 * the normal race. The guide path starts with InitInGuideScene, which wires a first brake step and
 * makes the drive buttons ignore touches. Later steps swap in new handlers as each hint is
 * completed and report progress to GuideView.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameView : PanelBase<GameView>
{

    public Button btnSteerLeft;
    public Button btnSteerRight;
    public Button btnFullG;//加油
    public Button btnFullA1;
    public Button btnFullA2;
    public Button btnFullW;
    public Button btnBrakeW;//刹车
    public Button btnBrakeG;
    public Button btnBrakeA1;
    public Button btnBrakeA2;
    public Button btnCamera;//摄像机控制
    public Button btnPause;//暂停
    /// <summary>
    /// In this class it is written only while left steer is held during the second guide step, and
    /// it is handed to every guide Brake call; the in-game handlers ignore it.
    /// </summary>
    [HideInInspector]
    public bool canDift;
    /// <summary>
    /// True while the G brake is held during the second guide step; no other code in this class
    /// writes it.
    /// </summary>
    [HideInInspector]
    public bool btnBrakeGDown;
    /// <summary>
    /// Counts guide fuel presses across all four fuel buttons together, so the first and second
    /// presses each trigger their own guide hint.
    /// </summary>
    private int fullPressCount;

    #region 公共方法

    public void InitInGameScene()
    {
        RegisterBtn(btnPause, OnBtnPauseClick);
        RegisterBtn(btnCamera, OnBtnCameraClick);
        // The fuel buttons act on press only; AddEventDown leaves any earlier release handler in
        // place.
        AddEventDown(btnFullG, OnDownOnlyInGameScene);
        AddEventDown(btnFullA1, OnDownOnlyInGameScene);
        AddEventDown(btnFullA2, OnDownOnlyInGameScene);
        AddEventDown(btnFullW, OnDownOnlyInGameScene);
        AddEventAlways(btnBrakeW, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnBrakeG, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnBrakeA1, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnBrakeA2, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnSteerLeft, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnSteerRight, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
    }
    public void InitInGuideScene() {
        AddEventForBrakeFristInGuideScene();
        // With raycastTarget off, the images receive no pointer events, so these buttons stay
        // unresponsive until a later step turns it back on, as InitFullGuideScene does for the
        // fuel buttons.
        btnBrakeW.image.raycastTarget = false;
        btnBrakeG.image.raycastTarget = false;
        btnBrakeA1.image.raycastTarget = false;
        btnBrakeA2.image.raycastTarget = false;
        btnSteerLeft.image.raycastTarget = false;
        btnSteerRight.image.raycastTarget = false;
        btnFullG.image.raycastTarget = false;
        btnFullA1.image.raycastTarget = false;
        btnFullA2.image.raycastTarget = false;
        btnFullW.image.raycastTarget = false;
    }
    public void InitFullGuideScene() {
        AddEventDown(btnFullG, OnDownOnlyInGuideScene);
        AddEventDown(btnFullA1, OnDownOnlyInGuideScene);
        AddEventDown(btnFullA2, OnDownOnlyInGuideScene);
        AddEventDown(btnFullW, OnDownOnlyInGuideScene);
        btnFullG.image.raycastTarget = true;
        btnFullA1.image.raycastTarget = true;
        btnFullA2.image.raycastTarget = true;
        btnFullW.image.raycastTarget = true;
    }

    #endregion

    #region UI面板按钮

    private void OnBtnPauseClick() {
        // Every active AudioSource in the scene is disabled before pausing; no code in this class
        // enables them again.
        AudioSource[] audios = GameObject.FindObjectsOfType<AudioSource>();
        for(int i=0;i<audios.Length;i++){
            audios[i].enabled = false;
        }
        // The callback hides this panel and opens PauseView; ShowPanel later shows the panel again
        // and resets Time.timeScale to 1.
        GameManager.GamePause(delegate {
            UIGameObject.SetActive(false);
            PauseView.Instance.ShowPanel();
        });
    }

    private void OnBtnCameraClick()
    {
        GameMgr.Instance.SetCamera();
    }

    private void AddEventAlways(Button btn, VoidDelegate OnDown, VoidDelegate OnUp)
    {
        // Handlers are assigned, not added, so each call replaces the button's previous down and
        // up handlers; the guide steps rely on this to swap behaviour.
        EventTriggerListener listener = EventTriggerListener.Get(btn.gameObject);
        listener.onDown = OnDown;
        listener.onUp = OnUp;
    }

    private void AddEventDown(Button btn, VoidDelegate OnDown)
    {
        EventTriggerListener listener = EventTriggerListener.Get(btn.gameObject);
        listener.onDown = OnDown;
    }

    public void ShowPanel()
    {
        UIGameObject.SetActive(true);
        Time.timeScale = 1;
    }

    #endregion

    #region InGame
    private void OnUpAlwaysInGameScene(GameObject go) {
        BtnAlwaysInGameScene(go, false);
    }

    private void OnDownAlwaysInGameScene(GameObject go) {
        BtnAlwaysInGameScene(go, true);
    }

    private void BtnAlwaysInGameScene(GameObject go, bool down) {
        // Dispatch is by GameObject name, so renaming a button in the scene silently stops its
        // input. All four brake buttons share one action, and Brake is called here without
        // canDift.
        switch (go.name)
        {
            case "btnSteerLeft":
                InputSystem.Instance.left = down;
                break;
            case "btnSteerRight":
                InputSystem.Instance.right = down;
                break;
            case "btnBrakeW":
                InputSystem.Instance.Brake(down);
                break;
            case "btnBrakeG":
                InputSystem.Instance.Brake(down);
                break;
            case "btnBrakeA1":
                InputSystem.Instance.Brake(down);
                break;
            case "btnBrakeA2":
                InputSystem.Instance.Brake(down);
                break;
        }
    }
    #endregion

    #region Guide

    private void OnDownAlwaysInGuideScene(GameObject go) {
        BtnAlwaysInGuideScene(go, true);
    }

    /// <summary>
    /// Same mapping as the in-game one, except that each brake call passes canDift. It only handles
    /// presses; releases go to OnUpAlwaysInGameScene.
    /// </summary>
    private void BtnAlwaysInGuideScene(GameObject go, bool down) {
        switch (go.name){
            case "btnSteerLeft":
                InputSystem.Instance.left = down;
                break;
            case "btnSteerRight":
                InputSystem.Instance.right = down;
                break;
            case "btnBrakeW":
                InputSystem.Instance.Brake(down,canDift);
                break;
            case "btnBrakeG":
                InputSystem.Instance.Brake(down, canDift);
                break;
            case "btnBrakeA1":
                InputSystem.Instance.Brake(down, canDift);
                break;
            case "btnBrakeA2":
                InputSystem.Instance.Brake(down, canDift);
                break;
        }
    }
    public void AddEventForSteerFristInGuideScene() {
        AddEventAlways(btnSteerLeft,BtnSteerFristDown, BtnSteerFristUp);
        AddEventAlways(btnSteerRight, BtnSteerFristDown, BtnSteerFristUp);
    }
    private void BtnSteerFristDown(GameObject go) {
        BtnSteerInGuideSceneFrist(go, true);
    }
    private void BtnSteerFristUp(GameObject go) {
        BtnSteerInGuideSceneFrist(go, false);
    }
    /// <summary>
    /// Whichever event arrives first, press or release, reports the step to GuideView and swaps
    /// both steer buttons to the general guide handlers. A press that starts here is therefore
    /// released through OnUpAlwaysInGameScene.
    /// </summary>
    private void BtnSteerInGuideSceneFrist(GameObject go,bool down) {
        switch (go.name)
        {
            case "btnSteerLeft":
                InputSystem.Instance.left = down;
                break;
            case "btnSteerRight":
                InputSystem.Instance.right = down;
                break;
        }
        GuideView.Instance.OnBtnStreeClick();
        AddEventAlways(btnSteerLeft, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnSteerRight, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
    }

    private void AddEventForBrakeFristInGuideScene() {
        AddEventAlways(btnBrakeA1, BtnBrakeFristDown,BtnBrakeFristUp);
        AddEventAlways(btnBrakeA2, BtnBrakeFristDown, BtnBrakeFristUp);
        AddEventAlways(btnBrakeG, BtnBrakeFristDown, BtnBrakeFristUp);
        AddEventAlways(btnBrakeW, BtnBrakeFristDown,BtnBrakeFristUp);
    }
    private void BtnBrakeFristDown(GameObject go) {
        BtnBrakeInGuideSceneFrist(go, true);
    }

    private void BtnBrakeFristUp(GameObject go) {
        BtnBrakeInGuideSceneFrist(go, false);
    }
    /// <summary>
    /// Works like the first steer step for all four brakes: the first brake event applies braking,
    /// notifies GuideView, and hands every brake button to the general guide handlers.
    /// </summary>
    public void BtnBrakeInGuideSceneFrist(GameObject go, bool down) {
        switch (go.name)
        {
            case "btnBrakeW":
                InputSystem.Instance.Brake(down, canDift);
                break;
            case "btnBrakeG":
                InputSystem.Instance.Brake(down, canDift);
                break;
            case "btnBrakeA1":
                InputSystem.Instance.Brake(down, canDift);
                break;
            case "btnBrakeA2":
                InputSystem.Instance.Brake(down, canDift);
                break;
        }
        GuideView.Instance.OnBtnBrakeClick();
        AddEventAlways(btnBrakeW, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnBrakeA2, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnBrakeG, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnBrakeA1, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
    }

    /// <summary>
    /// Only left steer and the G and A1 brakes get this step's handlers; right steer and the W and
    /// A2 brakes keep whatever was set before.
    /// </summary>
    public void AddEventForSteerSecondInGuideScene() {
        AddEventAlways(btnSteerLeft, BtnSteerSecondDown, BtnSteerSecondUp);
        AddEventAlways(btnBrakeG, BtnBrakeSceondDown,BtnBrakeSceondUp);
        AddEventAlways(btnBrakeA1, BtnBrakeSceondDown, BtnBrakeSceondUp);
    }
    private void BtnSteerSecondDown(GameObject go) {
        BtnSteerInGuideSceneSecond(go,true);
    }
    private void BtnSteerSecondUp(GameObject go) {
        BtnSteerInGuideSceneSecond(go, false);
    }
    private void BtnSteerInGuideSceneSecond(GameObject go, bool down) {
        switch (go.name)
        {
            case "btnSteerLeft":
                InputSystem.Instance.left = down;
                // Holding left is what lets the next brake press count, because canDift is passed
                // to Brake and tested in BtnBrakeInGuideSceneSecond.
                canDift = down;
                break;
        }
    }
    private void BtnBrakeSceondDown(GameObject go) {
        BtnBrakeInGuideSceneSecond(go,true);
    }
    private void BtnBrakeSceondUp(GameObject go) {
        BtnBrakeInGuideSceneSecond(go, false);
    }
    private void BtnBrakeInGuideSceneSecond(GameObject go, bool down) {
        switch (go.name)
        {
            case "btnBrakeG":
                InputSystem.Instance.Brake(down, canDift);
                // Mirrors the G brake's held state in the public flag; the A1 brake updates no
                // flag.
                btnBrakeGDown = down;
                break;
            case "btnBrakeA1":
                InputSystem.Instance.Brake(down, canDift);
                break;
        }
        // The step ends only when a brake press arrives while left is already held. It then
        // restores the general guide handlers on all steer and brake buttons; the releases of left
        // and of the G brake keep this step's handlers, so they still clear canDift and btnBrakeGDown.
        if (canDift) {
            if (down) {
                GuideView.Instance.HintOver();
                AddEventAlways(btnSteerRight, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
                AddEventAlways(btnSteerLeft, OnDownAlwaysInGuideScene, BtnSteerSecondUp);
                AddEventAlways(btnBrakeW, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
                AddEventAlways(btnBrakeA2, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
                AddEventAlways(btnBrakeG, OnDownAlwaysInGuideScene, BtnBrakeSceondUp);
                AddEventAlways(btnBrakeA1, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
            }
        }
    }

    private void OnDownOnlyInGameScene(GameObject go) {
        // Every in-game fuel press calls UseFullInGame with both arguments false.
        GameMgr.Instance.gameControll.UseFullInGame(false, false);
    }
    private void OnDownOnlyInGuideScene(GameObject go) {
        GameMgr.Instance.gameControll.UseFullInGuide();
        // The guide hints fire only on the first and second presses; third and later presses just
        // refuel.
        fullPressCount++;
        if (fullPressCount == 1) {
            GuideView.Instance.OnFullClickOnce();
        }
        if (fullPressCount == 2) {
            GuideView.Instance.OnFullClickTwice();
        }
    }
    #endregion
}
