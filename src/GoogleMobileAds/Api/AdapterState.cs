using System;

namespace GoogleMobileAds.Api
{
    // Enum types that indicates the state of a mediation adapter.
    public enum AdapterState
    {
        // The adapter is not initialized and won't be ready to serve the ad request.
        NotReady,
        // The adapter is initialized and can serve the ad request.
        Ready
    }
}
