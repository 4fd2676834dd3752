using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 赛道管理: every track, the five tier lists and the current track.
/// </summary>
public class MapManager
{
    public static readonly MapManager Instance = new MapManager();

    /// <summary>
    /// Index is the track id.
    /// </summary>
    public List<Map> mapList = new List<Map>(GameData.maps);
    public List<Map> Amateur, Urban, Club, Professional, Classic;
    public Map currentMap;

    List<Map>[] tiers;

    MapManager()
    {
        Amateur = mapList.FindAll(m => m.tier == 0);
        Urban = mapList.FindAll(m => m.tier == 1);
        Club = mapList.FindAll(m => m.tier == 2);
        Professional = mapList.FindAll(m => m.tier == 3);
        Classic = mapList.FindAll(m => m.tier == 4);
        tiers = new List<Map>[] { Amateur, Urban, Club, Professional, Classic };
        currentMap = mapList[PlayerPrefs.GetInt("CurrentMap", 0)];
    }

    public int AmateurStar { get { return Stars(Amateur); } }
    public int UrbanStar { get { return Stars(Urban); } }
    public int ClubStar { get { return Stars(Club); } }
    public int ProfessionalStar { get { return Stars(Professional); } }
    public int ClassicStar { get { return Stars(Classic); } }

    /// <summary>
    /// Makes the first track of that tier current.
    /// </summary>
    public void OtherListMap(int level)
    {
        currentMap = tiers[level][0];
    }

    /// <summary>
    /// 保存当前赛道
    /// </summary>
    public void ContinerMap()
    {
        PlayerPrefs.SetInt("CurrentMap", currentMap.Id);
    }

    public static int Stars(List<Map> maps)
    {
        int stars = 0;
        foreach (Map map in maps)
            stars += map.StarNum;
        return stars;
    }
}
