using UnityEngine;

/// <summary>
/// 赛道: fixed data from GameData, with the best stars and best time kept in PlayerPrefs. A track
/// is locked while its tier is.
/// </summary>
public class Map
{
    /// <summary>
    /// Index in MapManager.mapList.
    /// </summary>
    public int Id;
    /// <summary>
    /// 0 to 4: Amateur, Urban, Club, Professional, Classic.
    /// </summary>
    public int tier;
    public int sceneId;
    public GameMode gameMode;
    public CarLevel limitCar;
    public int laps;
    /// <summary>
    /// Seconds; finishing within limit-20 gives 3 stars, limit-10 2 stars, limit 1 star.
    /// </summary>
    public float limitTime;

    public Map(int id, int tier, int sceneId, GameMode gameMode, CarLevel limitCar, int laps, float limitTime)
    {
        Id = id;
        this.tier = tier;
        this.sceneId = sceneId;
        this.gameMode = gameMode;
        this.limitCar = limitCar;
        this.laps = laps;
        this.limitTime = limitTime;
    }

    public int StarLocked { get { return GameData.unLcokedStars[tier]; } }

    public bool Locked { get { return PlayerManager.Instance.TierLocked(tier); } }

    /// <summary>
    /// 最多星星, 0 to 3
    /// </summary>
    public int StarNum
    {
        get { return PlayerPrefs.GetInt("MapStar" + Id, 0); }
        set { PlayerPrefs.SetInt("MapStar" + Id, value); }
    }

    /// <summary>
    /// 最好成绩 in seconds; 0 while the track has not been finished.
    /// </summary>
    public float BestTime
    {
        get { return PlayerPrefs.GetFloat("MapBest" + Id, 0f); }
        set { PlayerPrefs.SetFloat("MapBest" + Id, value); }
    }

    public int BestMinute { get { return (int)BestTime / 60; } }
    public int BestSecond { get { return (int)BestTime % 60; } }
    /// <summary>
    /// Hundredths of a second, shown with two digits.
    /// </summary>
    public int BestMillisecond { get { return (int)(BestTime * 100) % 100; } }
}
