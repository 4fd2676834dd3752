using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 新手引导 on the first race: brake, steer, drift, then refuel twice. GameView's guide handlers
/// call each step; the end is saved, so later races are normal ones.
/// </summary>
public class GuideView : PanelBase<GuideView>
{
    public Text txtGuide;
    public float stepDelay = 1f;

    public static bool GuideOver
    {
        get { return PlayerPrefs.GetInt("GuideOver", 0) == 1; }
    }

    /// <summary>
    /// First step: only the brake buttons take touches.
    /// </summary>
    public void ShowGuide()
    {
        Show();
        txtGuide.text = "Tap BRAKE to slow down";
        GameView gv = PanelBase<GameView>.Instance;
        gv.btnBrakeW.image.raycastTarget = true;
        gv.btnBrakeG.image.raycastTarget = true;
        gv.btnBrakeA1.image.raycastTarget = true;
        gv.btnBrakeA2.image.raycastTarget = true;
    }

    public void OnBtnBrakeClick()
    {
        txtGuide.text = "Tap LEFT or RIGHT to steer";
        GameView gv = PanelBase<GameView>.Instance;
        gv.btnSteerLeft.image.raycastTarget = true;
        gv.btnSteerRight.image.raycastTarget = true;
        gv.AddEventForSteerFristInGuideScene();
    }

    /// <summary>
    /// The drift step starts a moment later: GameView rebinds the steer buttons after this call.
    /// </summary>
    public void OnBtnStreeClick()
    {
        txtGuide.text = "Good!";
        StartCoroutine(DriftStep());
    }

    IEnumerator DriftStep()
    {
        yield return new WaitForSeconds(stepDelay);
        txtGuide.text = "Hold LEFT and tap BRAKE to drift";
        PanelBase<GameView>.Instance.AddEventForSteerSecondInGuideScene();
    }

    public void HintOver()
    {
        txtGuide.text = "Tap FUEL to refuel";
        PanelBase<GameView>.Instance.InitFullGuideScene();
    }

    public void OnFullClickOnce()
    {
        txtGuide.text = "Tap FUEL once more";
    }

    public void OnFullClickTwice()
    {
        PlayerPrefs.SetInt("GuideOver", 1);
        Hide();
        PanelBase<GameView>.Instance.InitInGameScene();
    }
}
