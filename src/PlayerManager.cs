using UnityEngine;

/// <summary>
/// 玩家数据: coins, diamonds (Tickets), nos, gifts and tier locks, all kept in PlayerPrefs so the
/// next start finds what this one saved.
/// </summary>
public class PlayerManager
{
    public static readonly PlayerManager Instance = new PlayerManager();

    public int Coins { get { return PlayerPrefs.GetInt("Coins", 5000); } set { PlayerPrefs.SetInt("Coins", value); } }
    public int Tickets { get { return PlayerPrefs.GetInt("Tickets", 10); } set { PlayerPrefs.SetInt("Tickets", value); } }
    public int Nos { get { return PlayerPrefs.GetInt("Nos", 3); } set { PlayerPrefs.SetInt("Nos", value); } }
    /// <summary>
    /// 比赛次数
    /// </summary>
    public int PlayNum { get { return PlayerPrefs.GetInt("PlayNum", 0); } set { PlayerPrefs.SetInt("PlayNum", value); } }

    public bool Gift0 { get { return PlayerPrefs.GetInt("Gift0", 0) == 1; } set { PlayerPrefs.SetInt("Gift0", value ? 1 : 0); } }
    public bool Gift1 { get { return PlayerPrefs.GetInt("Gift1", 0) == 1; } set { PlayerPrefs.SetInt("Gift1", value ? 1 : 0); } }
    public bool Gift2 { get { return PlayerPrefs.GetInt("Gift2", 0) == 1; } set { PlayerPrefs.SetInt("Gift2", value ? 1 : 0); } }

    /// <summary>
    /// The stars won on all tracks.
    /// </summary>
    public int Star { get { return MapManager.Stars(MapManager.Instance.mapList); } }

    public bool AmaterueLocked { get { return TierLocked(0); } set { SetTierLocked(0, value); } }
    public bool UrbanLocked { get { return TierLocked(1); } set { SetTierLocked(1, value); } }
    public bool ClubLocked { get { return TierLocked(2); } set { SetTierLocked(2, value); } }
    public bool ProfessionalLocked { get { return TierLocked(3); } set { SetTierLocked(3, value); } }
    public bool ClassicLocked { get { return TierLocked(4); } set { SetTierLocked(4, value); } }

    /// <summary>
    /// A tier opens once Star reaches GameData.unLcokedStars[tier], or once it is bought.
    /// </summary>
    public bool TierLocked(int tier)
    {
        return Star < GameData.unLcokedStars[tier] && PlayerPrefs.GetInt("TierLocked" + tier, 1) == 1;
    }

    void SetTierLocked(int tier, bool locked)
    {
        PlayerPrefs.SetInt("TierLocked" + tier, locked ? 1 : 0);
    }

    /// <summary>
    /// Spends n coins when the balance covers it; otherwise changes nothing and returns false.
    /// </summary>
    public bool GetCoins(int n)
    {
        if (Coins < n)
            return false;
        Coins -= n;
        return true;
    }

    /// <summary>
    /// Spends n diamonds when the balance covers it; otherwise changes nothing and returns false.
    /// </summary>
    public bool GetTickets(int n)
    {
        if (Tickets < n)
            return false;
        Tickets -= n;
        return true;
    }

    public void AddCoins(int n)
    {
        Coins += n;
    }

    public void AddTickets(int n)
    {
        Tickets += n;
    }

    public void AddNos(int n)
    {
        Nos += n;
    }
}
