// Stand-in switch for the ad networks (contract 3): when NoFill is true neither Unity Ads nor the
// TT ad SDK stand-in has an ad ready.
public static class StandInAds
{
    public static bool NoFill;
}
