/// <summary>
/// Holds compile-time string constants that identify ten achievements and one leaderboard, so
/// callers can use these names instead of repeating literal strings. Because they are const,
/// calling assemblies copy the values at compile time and must be recompiled after any change.
/// </summary>
public static class GPGSIds {
	public const string achievement_prison_completed = "ACHIEVEMENT_ID_PRISON_COMPLETED";
	public const string achievement_500_ft_run = "ACHIEVEMENT_ID_500_FT_RUN";
	public const string achievement_20_soldier_kill = "ACHIEVEMENT_ID_20_SOLDIER_KILL";
	public const string achievement_100_ft_run = "ACHIEVEMENT_ID_100_FT_RUN";
	/// <summary>
	/// This is the only leaderboard identifier here, so don't pass it where an achievement
	/// identifier is expected.
	/// </summary>
	public const string leaderboard_levels_completed = "LEADERBOARD_ID_LEVELS_COMPLETED";
	public const string achievement_kill_mountain_creature = "ACHIEVEMENT_ID_KILL_MOUNTAIN_CREATURE";
	public const string achievement_50_soldiers_killed = "ACHIEVEMENT_ID_50_SOLDIERS_KILLED";
	public const string achievement_mountain_levels_complete = "ACHIEVEMENT_ID_MOUNTAIN_LEVELS_COMPLETE";
	public const string achievement_250_ft_run = "ACHIEVEMENT_ID_250_FT_RUN";
	public const string achievement_prison_enemy_escape = "ACHIEVEMENT_ID_PRISON_ENEMY_ESCAPE";
	public const string achievement_5_soldier_kill = "ACHIEVEMENT_ID_5_SOLDIER_KILL";
}
