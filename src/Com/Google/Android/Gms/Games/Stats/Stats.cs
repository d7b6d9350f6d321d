/*
 * Stats API contract: loadPlayerStats takes a GoogleApiClient and a flag and returns a pending
 * player-stats result.
 */
using UnityEngine;
using Com.Google.Android.Gms.Common.Api;
using Com.Google.Android.Gms.Games.Stats;


namespace Com.Google.Android.Gms.Games.Stats
{
	public interface Stats
	{
		
		
		Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);

		
	}
}
