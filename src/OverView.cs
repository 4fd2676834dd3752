/*
 * Drives the end-of-race screen. Awake wires each button once; Show fills the result panel from an
 * OverArgs, and ShowFinish switches to the upgrade prompt instead. The buttons hand off to
 * GameManager for leaderboards, achievements, rating, sharing and store pages, to AdsManager for
 * rewarded ads, or reload scenes. Show and ShowFinish both turn the panel root on and choose which
 * of imgOverSettle and imgUP is visible, so whichever runs last decides what the player sees.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverView : PanelBase<OverView> {
    public MessageWindow messageWindow;

    public Button btnRank;

    public Button btnLevel;

    public Button btnShare;

    public Button btnRestart;

    public Button btnNext;

    public Button btnGetFreeNos;
    public Button btnGetFreeCoins;
    public Button btnRate;
    public Button btnRate2;
    public Button btnGame1;
    public Button btnGame2;

    public Button btnClose;
    public Button btnCloseUp;
    public Button btnGarageGift;
    public Button btnGarageNextCar;
    public Button btnGarageUpCar;

    public Text txtRank;
    public Text txtTime;

    public Text txtFlyTime;
    public Text txtFlyCoins;

    public Text txtNitroTime;
    public Text txtNitroCoins;

    public Text txtSafeTime;
    public Text txtSafeCoins;

    public Text txtCoins;

    public Image imgRate;
    public Image imgOverSettle;
    public Image imgUP;

    public Image[] stars;

    public override void Awake ()
    {
        base.Awake ();

        RegisterBtn (btnRank, () => {
            
            GameManager.submitScore ("YOUR_LEADERBOARD_ID", PlayerManager.Instance.Star);
            
            GameManager.ShowLeaderboardsRequested ();
        });

        RegisterBtn (btnLevel, () => {
            // Thresholds are strict and cumulative. With Star 25 the first three achievements
            // unlock, and with Star exactly 5 none do. The achievements list opens afterwards
            // either way.
            if (PlayerManager.Instance.Star > 5) {
                GameManager.unlockAchievement ("YOUR_ACHIEVEMENT_ID_1");
            }
            if (PlayerManager.Instance.Star > 10) {
                GameManager.unlockAchievement ("YOUR_ACHIEVEMENT_ID_2");
            }
            if (PlayerManager.Instance.Star > 20) {
                GameManager.unlockAchievement ("YOUR_ACHIEVEMENT_ID_3");
            }
            if (PlayerManager.Instance.Star > 30) {
                GameManager.unlockAchievement ("YOUR_ACHIEVEMENT_ID_4");
            }
            if (PlayerManager.Instance.Star > 50) {
                GameManager.unlockAchievement ("YOUR_ACHIEVEMENT_ID_5");
            }
            
            GameManager.ShowAchievementsRequested ();
        });

        RegisterBtn (btnRate, GameManager.RateGame);
        RegisterBtn (btnRate2, GameManager.RateGame);

        RegisterBtn (btnShare, GameManager.ShareOther);

        RegisterBtn (btnRestart, () => {

            // Reloads the currently active scene by its name, so the race starts again from
            // scratch.
            UnityEngine.SceneManagement.SceneManager.LoadScene (
                UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);
        });
        RegisterBtn (btnNext, () => {
            UnityEngine.SceneManagement.SceneManager.LoadScene ("Garage");
        });

        RegisterBtn (btnGame1, OnBtnGameClick, 1);
        RegisterBtn (btnGame2, OnBtnGameClick, 2);

        // Closing the rate popup only hides that child image; the rest of the screen stays up.
        RegisterBtn (btnClose, () => {
            imgRate.gameObject.SetActive (false);
        }
        );
        RegisterBtn (btnCloseUp, () => {
            imgUP.gameObject.SetActive (false);
        });

        // The garage buttons open the garage on the screen they name.
        RegisterBtn (btnGarageGift, OnBtnGarageClick, (int)BackPanel.Gift);
        RegisterBtn (btnGarageNextCar, OnBtnGarageClick, (int)BackPanel.NextCar);
        RegisterBtn (btnGarageUpCar, OnBtnGarageClick, (int)BackPanel.CarUP);

        RegisterBtn(btnGetFreeNos,OnBtnGetFreeNosClick, 0);
        RegisterBtn(btnGetFreeCoins, OnBtnGetFreeNosClick, 1);

        messageWindow.Init();
    }

    /// <summary>
    /// The choice goes into the static GameMgr.bp before the Garage scene loads. The load destroys
    /// this scene's objects, so only static state carries the choice across.
    /// </summary>
    void OnBtnGarageClick (int bp)
    {
        GameMgr.bp = (BackPanel)bp;
        UnityEngine.SceneManagement.SceneManager.LoadScene ("Garage");
    }

    /// <summary>
    /// Ids other than 1 and 2 do nothing.
    /// </summary>
    void OnBtnGameClick (int i)
    {
        switch (i) {
        case 1:
            GameManager.OpenDownload ("com.IxvaZa.CrazyDriftRacingCity3D");
            break;
        case 2:
            GameManager.OpenDownload ("com.IxvaZa.CrazyDriftRacingCity3D");
            break;
        }
    }
    /// <summary>
    /// adtype 0 asks for nitro and 1 asks for coins, and the choice is left in GameMgr.gt before
    /// the rewarded ad starts. Any other value still shows the ad, with gt unchanged.
    /// </summary>
    void OnBtnGetFreeNosClick(int adtype)
    {
        switch(adtype)
        {
            case 0:
        GameMgr.gt = AdGetType.Nos;
                break;
                        case 1:
        GameMgr.gt = AdGetType.Coins;
                break;
        }

        AdsManager.ShowRewardAds();
    }

    public void Show(OverArgs oa)
    {
        UIGameObject.SetActive(true);

                 string colonStr = ":";
                 // Pads each time part to at least two digits, so minute 3, second 7 and
                 // millisecond 45 become 03:07:45. A three-digit value prints in full.
                 string formatDoubleStr = "00";

                // Only the first oa.star images turn white and the rest keep their current colour.
                // With 2 stars, stars[0] and stars[1] light up.
                for (int a = 0; a < oa.star; a++) {
                        stars [a].color = Color.white;
                }

                //rank
                txtRank.text = oa.rank.ToString();
                //time
                txtTime.text = oa.minute.ToString (formatDoubleStr) + colonStr
                + oa.second.ToString (formatDoubleStr) + colonStr
                + oa.millisecond.ToString (formatDoubleStr);

                //fly
                txtFlyTime.text = oa.flyTime.ToString (formatDoubleStr);
                txtFlyCoins.text = oa.flyCoins.ToString ();
                //nitro
                txtNitroTime.text = oa.NosTime.ToString (formatDoubleStr);
                txtNitroCoins.text = oa.NosCoins.ToString ();
                //safe
                txtSafeTime.text = oa.safeTime.ToString (formatDoubleStr);
                txtSafeCoins.text = oa.safeCoins.ToString ();
                //all coins
                txtCoins.text = oa.allCoins.ToString();
        
        // Shows the result panel and hides the upgrade prompt; imgRate is left as it was.
        imgOverSettle.gameObject.SetActive(true);
        imgUP.gameObject.SetActive(false);
    }
    
    public void ShowFinish()
    {
        // Uses the same root as Show but shows the reverse: imgUP on, and the result and rate
        // panels off.
        UIGameObject.SetActive(true);
        
        imgOverSettle.gameObject.SetActive(false);
        imgRate.gameObject.SetActive(false);
        imgUP.gameObject.SetActive(true);
    }
}
