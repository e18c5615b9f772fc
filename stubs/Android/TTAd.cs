// Stand-in for the TT (toutiao) ad SDK's Java side, com.norvario.toutiaoad.TT_AD: init with the ids,
// ads ready after init unless StandInAds.NoFill, showRewardAd sends RewardCallBack to the GameObject
// "TTAdsMgr" a moment later, banner shown/hidden; each call prints a line "TT_AD <call>".
using System;

namespace UnityEngine
{
    internal class TTAdStandIn : JavaStandIn
    {
        private const float RewardDelay = 0.5f;
        private static bool _initialized;

        internal override object Invoke(string methodName, object[] args)
        {
            switch (methodName)
            {
                case "init":
                    Console.WriteLine("TT_AD init " + string.Join(" ", args[1..]));
                    _initialized = true;
                    StandInDriver.Later(0, () => Send("InitCallBack", "true"));
                    return null;
                case "IsRewardAdReady":
                case "IsBannerLoadReady":
                case "IsInterstitialLoadReady":
                case "IsInterstitialLoadReady2":
                case "IsFullScreenVideoAdReady":
                case "IsCubeAdLoadReady":
                    return _initialized && !StandInAds.NoFill;
                case "showRewardAd":
                    if (!_initialized || StandInAds.NoFill)
                    {
                        Console.WriteLine("TT_AD showRewardAd: no ad");
                        return null;
                    }
                    Console.WriteLine("TT_AD showRewardAd");
                    StandInDriver.Later(RewardDelay, () => Send("RewardCallBack", "true"));
                    return null;
                case "showBannerAd":
                case "hideBannerAd":
                case "showInterteristalAd":
                case "showInterteristalAd2":
                case "showFullScreenVideoAd":
                case "showCubeAd":
                case "hideCubeAd":
                    Console.WriteLine("TT_AD " + methodName);
                    return null;
                default:
                    throw NoMethod(methodName);
            }
        }

        private static void Send(string message, string value)
        {
            GameObject receiver = GameObject.Find("TTAdsMgr");
            if (receiver != null)
            {
                receiver.SendMessage(message, value);
            }
        }
    }
}
