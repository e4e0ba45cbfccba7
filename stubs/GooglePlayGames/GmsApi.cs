// Stand-in for the Google Play services Java bindings of the Play Games plugin (Com.Google.Android.Gms.*): the types that
// src/com/Google/Android/Gms/Common/Api/android_google_play_games_native_aot_stub.cs names. No Android runtime here.
namespace Com.Google.Android.Gms.Common.Api {
    public class Status {
        public int StatusCode { get; private set; }
        public Status(int statusCode) { StatusCode = statusCode; }
    }

    public class GoogleApiClient { }

    /// <summary>A result that is never delivered here: there is no Google Play services connection.</summary>
    public class PendingResult<R> where R : Result { }
}

namespace Com.Google.Android.Gms.Games.Stats {
    using Com.Google.Android.Gms.Common.Api;

    public class Stats_LoadPlayerStatsResultObject : Stats_LoadPlayerStatsResult {
        private readonly Status status;
        private readonly PlayerStats stats;
        public Stats_LoadPlayerStatsResultObject(Status status, PlayerStats stats) { this.status = status; this.stats = stats; }
        public Status getStatus() { return status; }
        public PlayerStats getPlayerStats() { return stats; }
    }
}
