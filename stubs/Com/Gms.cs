// Stand-in for the Google Play services types that src/Com's plugin interfaces name: bare declarations.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
    public class PendingResult<T> { }
    public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class PlayerStats { }
    public class Stats_LoadPlayerStatsResultObject { }
}
