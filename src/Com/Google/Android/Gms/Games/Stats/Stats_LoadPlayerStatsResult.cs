/*
 * Player-stats load result, adding getPlayerStats to the status that every Result reports.
 */
using UnityEngine;
using Com.Google.Android.Gms.Common.Api;
using Com.Google.Android.Gms.Games.Stats;


namespace Com.Google.Android.Gms.Games.Stats
{
	public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
	{
		
		
		Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
		
	}
}
