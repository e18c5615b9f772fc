// The no-ads switch of the ad-network stand-ins, set by the start's --no-ads: when NoFill is true neither
// the Unity Ads stand-in nor the TT ad SDK stand-in has an ad ready.
public static class StandInAds
{
    public static bool NoFill;
}
