using UnityEngine;

/// <summary>
/// 比赛控制, on the finish line: starts the race on the current track with the current car, runs
/// the clock, speed, fuel and wrong-way sign every frame, counts laps as the car crosses the line,
/// and ends the race won or lost.
/// </summary>
public class GameControll : MonoBehaviour
{
    public RCC_CarControllerV3 playerCarControll;
    /// <summary>
    /// 每秒消耗的燃料
    /// </summary>
    public float burnRate = 0.2f;
    public const int lapCoins = 100;
    public const int starCoins = 200;

    Map map;
    float raceTime;
    float fuel;
    float maxFuel;
    int lap = 1;
    int nosUsed;
    bool backward;

    void Start()
    {
        map = MapManager.Instance.currentMap;
        Car car = CarManager.Instance.currentCar;
        GameObject obj = Instantiate(GameContext.gameContext.prefabs[car.id]);
        obj.GetComponent<RCC_AICarController>().enabled = false;
        playerCarControll = obj.GetComponent<RCC_CarControllerV3>();
        playerCarControll.maxspeed = car.CurrentMaxSpeed;
        playerCarControll.brakeTorque = car.CurrentBrake;
        playerCarControll.engineTorque = car.CurrentAcc;
        maxFuel = fuel = car.CurrentFuel;

        GameManager.state = GameStateLc.GAMEPLAY;
        // After the race the garage opens on the car screen.
        GameMgr.bp = BackPanel.Cars;

        if (GuideView.GuideOver)
        {
            PanelBase<GameView>.Instance.InitInGameScene();
        }
        else
        {
            PanelBase<GameView>.Instance.InitInGuideScene();
            PanelBase<GuideView>.Instance.ShowGuide();
        }
        PanelBase<GameView>.Instance.ShowPanel();
        GameInfoView.Instance.Show(map.BestMinute, map.BestSecond, map.BestMillisecond, lap, 1, map.laps);
        if (map.gameMode == GameMode.LimitTime)
            GameInfoView.Instance.ShowLimitTime(map.limitTime);
        PauseView.Instance.SetCamera();
        PauseView.Instance.SetController();
    }

    void Update()
    {
        if (GameManager.state != GameStateLc.GAMEPLAY)
            return;
        raceTime += Time.deltaTime;
        fuel = Mathf.Max(0, fuel - burnRate * Time.deltaTime);

        GameInfoView info = GameInfoView.Instance;
        info.txtMinute.text = ((int)raceTime / 60).ToString("00") + ":";
        info.txtSecond.text = ((int)raceTime % 60).ToString("00") + ":";
        info.txtMilliSecond.text = ((int)(raceTime * 100) % 100).ToString("00");
        info.txtCurrentSpeed.text = ((int)Mathf.Abs(playerCarControll.speed)).ToString();
        info.txtNos.text = PlayerManager.Instance.Nos.ToString();
        info.imgFuel.fillAmount = fuel / maxFuel;

        // 逆行
        if (playerCarControll.speed < 0 && !backward)
        {
            backward = true;
            info.ShowNiXing();
        }
        else if (playerCarControll.speed > 0 && backward)
        {
            backward = false;
            info.HideNiXing();
        }

        if (fuel <= 0 || (map.gameMode == GameMode.LimitTime && raceTime > map.limitTime))
            Lose();
    }

    /// <summary>
    /// The player's car crosses the finish line: the next lap, or the finish after the last.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (GameManager.state != GameStateLc.GAMEPLAY)
            return;
        if (lap < map.laps)
        {
            lap++;
            GameInfoView.Instance.txtLap.text = lap.ToString();
            return;
        }
        Win();
    }

    /// <summary>
    /// Spends one nos to fill the tank; with none left the nos offer opens on the pause panel.
    /// Both callers fill the tank the same way.
    /// </summary>
    public void UseFullInGame(bool b, bool b2)
    {
        if (PlayerManager.Instance.Nos > 0)
        {
            PlayerManager.Instance.Nos--;
            nosUsed++;
            UseFullInGuide();
        }
        else
        {
            PauseView.Instance.ShowGetNos();
        }
    }

    /// <summary>
    /// Fills the tank without spending nos.
    /// </summary>
    public void UseFullInGuide()
    {
        fuel = maxFuel;
        GameInfoView.Instance.full2Animation();
    }

    void Win()
    {
        GameManager.state = GameStateLc.GAMEOVER;
        OverArgs oa = new OverArgs();
        oa.star = Stars(raceTime, map.limitTime);
        oa.rank = 1;
        oa.minute = (int)raceTime / 60;
        oa.second = (int)raceTime % 60;
        oa.millisecond = (int)(raceTime * 100) % 100;
        oa.NosTime = nosUsed;
        oa.safeTime = raceTime;
        oa.safeCoins = lapCoins * map.laps;
        oa.allCoins = oa.flyCoins + oa.NosCoins + oa.safeCoins + starCoins * oa.star;

        PlayerManager.Instance.AddCoins(oa.allCoins);
        if (oa.star > map.StarNum)
            map.StarNum = oa.star;
        if (map.BestTime == 0 || raceTime < map.BestTime)
            map.BestTime = raceTime;
        PlayerManager.Instance.PlayNum++;

        PanelBase<GameView>.Instance.Hide();
        OverView.Instance.Show(oa);
    }

    void Lose()
    {
        GameManager.state = GameStateLc.GAMEOVER;
        PanelBase<GameView>.Instance.Hide();
        OverView.Instance.ShowFinish();
    }

    /// <summary>
    /// The limits GameInfoView.ShowLimitTime shows: limit-20 s 3 stars, limit-10 s 2, limit 1.
    /// </summary>
    public static int Stars(float time, float limit)
    {
        if (time <= limit - 20) return 3;
        if (time <= limit - 10) return 2;
        if (time <= limit) return 1;
        return 0;
    }
}
