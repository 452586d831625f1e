/// <summary>
/// Compile-time string IDs for five zombie-invasion achievements and two leaderboards, experiment
/// and kill. Other code references them by name instead of repeating the literals.
/// </summary>
public static class GPGSIds {
	public const string achievement_zombie_invasion_1 = "YOUR_ACHIEVEMENT_ID_1";
	public const string achievement_zombie_invasion_2 = "YOUR_ACHIEVEMENT_ID_2";
	public const string achievement_zombie_invasion_3 = "YOUR_ACHIEVEMENT_ID_3";
	public const string achievement_zombie_invasion_4 = "YOUR_ACHIEVEMENT_ID_4";
	public const string achievement_zombie_invasion_5 = "YOUR_ACHIEVEMENT_ID_5";
	public const string leaderboard_experiment = "YOUR_LEADERBOARD_ID_EXPERIMENT";
	public const string leaderboard_kill = "YOUR_LEADERBOARD_ID_KILL";
}
