/*
 * Declares an API for loading player statistics and the result type that carries them.
 */
namespace Com.Google.Android.Gms.Games.Stats
{
    public interface Stats
    {
        /// <summary>
        /// The bool is passed through as given. The returned PendingResult yields a
        /// LoadPlayerStatsResultObject.
        /// </summary>
        Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject>
            loadPlayerStats(
                Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1,
                bool arg_bool_2);
    }

    public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
    {
        PlayerStats getPlayerStats();
    }
}
