/*
 * Shows a cross-promotion popup with a randomly chosen icon, picture and name, at most three times
 * per GameMgr instance. The game button opens a store page.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 推广页面
/// </summary>
public class PopularizeView : PanelBase<PopularizeView> {
        /// <summary>
        /// 关闭按钮
        /// </summary>
        public Button btnClose;
        /// <summary>
        /// 游戏3
        /// </summary>
        public Button btnGame3;
        /// <summary>
        /// 贴纸名字
        /// </summary>
        public Text txtTgName;
        /// <summary>
        /// icon
        /// </summary>
        public Image TGIcon;
        public Image TGXc;

        /// <summary>
        /// 下载索引
        /// </summary>
        public int index;

        /// <summary>
        /// 贴纸图片精灵组
        /// </summary>
        public Sprite[] icons;
        public Sprite[] xcs;

        /// <summary>
        /// 名字组
        /// </summary>
        public string[] tgNane;

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Awake ()
    {
                base.Awake ();

                //注册关闭按钮
                RegisterBtn (btnClose, Hide);
                //注册游戏3的按钮
                RegisterBtn(btnGame3, OnBtnGame3Click);

        }

    //游戏3按钮事件
    void OnBtnGame3Click()
    {
            // Indexes 0 to 2 each open the same store page; any other index does nothing.
            switch(index)
            {
            case 1:

                GameManager.OpenDownload("com.IxvaZa.CrazyDriftRacingCity3D");
                break;
            case 0:

                GameManager.OpenDownload("com.IxvaZa.CrazyDriftRacingCity3D");

                break;

            case 2:
                GameManager.OpenDownload("com.IxvaZa.CrazyDriftRacingCity3D");
                break;

        }
    }

    //设置对象为活动状态
    //这是显示这个界面的方法
    public void ShowPanel()
    {
        // The counter rises on every call, even on refused ones, so only the first three calls
        // show the panel.
        GameMgr.Instance.tgcount++;
        if (GameMgr.Instance.tgcount > 3)
            return;

        UIGameObject.SetActive(true);
        // Random.Range with ints excludes the upper bound, so index runs from 0 to icons.Length-1.
        // xcs and tgNane are read at the same index and need at least as many entries as icons.
        index = Random.Range(0, icons.Length);
        TGIcon.sprite = icons[index] ;
        TGXc.sprite = xcs[index];


           txtTgName.text = tgNane[index];

    }
}
