/*
 * Shows a quit prompt, or a more-games variant of the same window. ShowPanel opens it as a QUIT
 * prompt: Yes quits the application, while No or Close hides it. ShowPanelAndMore reuses
 * ShowPanel, then hides Yes and No and retitles the window MORE.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 分享界面
/// </summary>
public class ShareView : PanelBase<ShareView> {

        /// <summary>
        /// 按钮1
        /// </summary>
        public Button btnGame1;
        /// <summary>
        /// 按钮2
        /// </summary>
        public Button btnGame2;
        /// <summary>
        /// 关闭按钮
        /// </summary>
        public Button btnClose;
        /// <summary>
        /// 确定
        /// </summary>
        public Button btnYes;
        /// <summary>
        /// 取消
        /// </summary>
        public Button btnNo;
        /// <summary>
        /// 标题
        /// </summary>
        public Text txtTitle;

    //初始化
        public override void Awake ()
    {
        base.Awake ();
        RegisterBtn (btnGame1, OnBtnGameClick, 1);
                RegisterBtn (btnGame2, OnBtnGameClick, 2);

                RegisterBtn (btnClose, HidePanel);
                RegisterBtn (btnNo, HidePanel);
                // Application.Quit has no effect in the Editor, so Yes closes only a built player.
                RegisterBtn (btnYes, Application.Quit);
        }

    //游戏按钮事件
        void OnBtnGameClick (int i)
        {
                // Ids 1 and 2 open the same store page; other ids do nothing.
                switch (i) {
                case 1:
                        GameManager.OpenDownload ("com.IxvaZa.CrazyDriftRacingCity3D");
                        break;
                case 2:
                        GameManager.OpenDownload ("com.IxvaZa.CrazyDriftRacingCity3D");
                        break;
                }
        }
    
    //显示出退出游戏窗口
        public void ShowPanel ()
        {
                base.UIGameObject.SetActive (true);

                ShowYesNo ();
        }
    //隐藏有退出游戏窗口
        public void HidePanel ()
        {
                base.UIGameObject.SetActive (false);
        }
    //显示结束并且显阿是更多游戏的窗口
        public void ShowPanelAndMore ()
        {
                // ShowPanel sets up the QUIT layout first and HideYesNo then overrides it, so this
                // call order decides the final title and buttons.
                ShowPanel ();
                HideYesNo ();
        }
        public void ShowYesNo ()
        {
                btnYes.gameObject.SetActive (true);
                btnNo.gameObject.SetActive (true);

                txtTitle.text = "QUIT";
        }
        public void HideYesNo ()
        {
                btnYes.gameObject.SetActive (false);
                btnNo.gameObject.SetActive (false);

                txtTitle.text = "MORE";
        }
}
