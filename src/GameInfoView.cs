/*
 * Fills the in-race info panel with the best lap time, lap and car counts, and three star time
 * limits derived from one base time. Show also wires the fuel button. Two coroutines drive
 * effects: Nixing blinks a sign while the show flag is true, and FullAni drains a fill image once,
 * guarded by the animating flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using Object = UnityEngine.Object;
using System.Collections.Generic;

public class GameInfoView : PanelBase<GameInfoView> {
#region 变量
    private Vector3 propPos;//不拿的时候的道具位置
    private Vector3 propScale;//不拿得时候的道具大小
    private bool animating;//云雾移动中
    public Image imgFuel, imgNixing;
    public Image imgfull2;
    #region 二级面板
    public Text txtNos;
    public Text txtCurrentSpeed;
    public Text txtCarsNum;
    public Text txtRank;
    public Text txtLap;
    public Text txtNexteltminationTime,txtMinute,txtSecond,txtMilliSecond;
    public Text txtBestMinute, txtBestSecond, txtBestMilliSecond;
    public Text txtFlyTime;
    public Text txtSafeTime;
    public Text txtFullTime;
    public Text txtLapNum;
    public Text txtThreeStar,txtTwoStar,txtOneStar;
    public Button btnUseFull;
    #endregion

    #endregion

    #region 功能函数

    public void Show(float min, float second, float millisecond, int lap, int carNum, int lapNum)
    {
        RegisterBtn(btnUseFull, GameMgr.Instance.gameControll.UseFullInGame,true,true);
        // Floats formatted with "00" are rounded to whole numbers and padded to two digits, so 7.4
        // prints as "07".
        txtBestMinute.text = min.ToString("00") + ":";
        txtBestSecond.text = second.ToString("00") + ":";
        txtBestMilliSecond.text = millisecond.ToString("00");
        txtCarsNum.text ="/"+ carNum;
        txtLapNum .text="/"+lapNum;
        txtLap.text = lap.ToString();
    }
    /// <summary>
    /// The three-star limit is 20 seconds under the one-star limit and the two-star limit is 10
    /// under: for time 95 they read 01:15:00, 01:25:00 and 01:35:00.
    /// </summary>
    public void ShowLimitTime(float time) {
        ShowLimitTime(time - 20, 3);
        ShowLimitTime(time - 10, 2);
        ShowLimitTime(time, 1);
    }
    private void ShowLimitTime(float time,int index) {
        // The cast applies before the division, so whole seconds are divided by 60: for 95.5, min
        // is 1, second 35.5, intSecond 35 and centiSecond 50, shown as 01:35:50. An index other
        // than 1 to 3 changes no text.
        int min = (int)time / 60;
        float second=time-min*60;
        int intSecond = (int)second;
        float fraction=second-intSecond;
        int centiSecond = (int)(fraction * 100);
        switch (index){
            case 3:
                txtThreeStar.text = min.ToString("00") + ":"+intSecond.ToString("00")+":"+centiSecond.ToString("00");
                txtThreeStar.gameObject.SetActive(true);
                break;
            case 2:
                txtTwoStar.text = min.ToString("00") + ":"+intSecond.ToString("00")+":"+centiSecond.ToString("00");
                txtTwoStar.gameObject.SetActive(true);
                break;
            case 1:
                txtOneStar.text =   min.ToString("00") + ":"+intSecond.ToString("00")+":"+centiSecond.ToString("00");
                txtOneStar.gameObject.SetActive(true);
                break;
        }
       
    }
    /// <summary>
    /// 开始闪烁
    /// </summary>
    public void ShowNiXing()
    {
        show = true;
        // A blink still running from an earlier call is stopped, so only one loop toggles the sign.
        StopCoroutine("Nixing");
        StartCoroutine("Nixing");
    }

    /// <summary>
    /// 结束闪烁
    /// </summary>
    public void HideNiXing()
    {
        show = false;
    }
    private bool show; //true启动动画  false 关闭动画
    IEnumerator Nixing()
    {

        // The flag is checked only between full on-off cycles, so after HideNiXing the current
        // cycle finishes and the sign is left hidden.
        while (show)
        {
            imgNixing.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            imgNixing.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// 加100%燃料动画
    /// </summary>
    public void full2Animation()
    {
        // While a drain is running, further calls are ignored rather than restarting it.
        if (!animating)
        {
            StartCoroutine(FullAni());
        }
    }
    /// <summary>
    /// 加100%燃料动画
    /// </summary>
    IEnumerator FullAni()
    {
        animating = true;//进入动画中状态
        float fill = 1f;
        while (fill>0)
        {
            // Yielding a plain value waits one frame; with deltaTime subtracted each frame, the
            // fill falls from 1 to 0 over about one second of scaled time, and it holds still
            // while Time.timeScale is 0.
            yield return 1f;
            fill -= Time.deltaTime;
            imgfull2.fillAmount = fill;
        }
        // The image is refilled at the end so the next run starts from full.
        imgfull2.fillAmount = 1;
        animating = false;//停止动画中状态
    }
    #endregion
}
