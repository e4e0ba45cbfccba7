// Stand-in for the Prime31 Etcetera plugin for Android (Prime31.EtceteraAndroid): there is no Play Store here, so the
// review page cannot be opened; the request is only logged.
using UnityEngine;

namespace Prime31 {
    public static class EtceteraAndroid {
        public static void openReviewPageInPlayStore(bool useMarketApp) {
            Debug.Log("[Etcetera] Play Store review page not available on this platform");
        }
    }
}
