/// <summary>
/// Holds string constants used as achievement and leaderboard identifiers: five achievement entries
/// and six leaderboard entries. Being const, each value is copied into calling code at compile
/// time, so changing one means rebuilding every caller.
/// </summary>
public static class GPGSIds
{
    public const string achievement_primary_drift_racing = "ACHIEVEMENT_PRIMARY_ID";
    public const string leaderboard_professional_championship = "LEADERBOARD_PROFESSIONAL_ID";
    public const string achievement_assassin_drift_racing = "ACHIEVEMENT_ASSASSIN_ID";
    public const string leaderboard_urban_rivals = "LEADERBOARD_URBAN_ID";
    public const string achievement_senior_drift_racing = "ACHIEVEMENT_SENIOR_ID";
    public const string achievement_elite_drift_racing = "ACHIEVEMENT_ELITE_ID";
    public const string leaderboard_club_league = "LEADERBOARD_CLUB_ID";
    public const string leaderboard_best_score = "LEADERBOARD_BEST_SCORE_ID";
    public const string leaderboard_amateur_challenge = "LEADERBOARD_AMATEUR_ID";
    public const string achievement_advanced_drift_racing = "ACHIEVEMENT_ADVANCED_ID";
    public const string leaderboard_classic_master = "LEADERBOARD_CLASSIC_ID";
}
