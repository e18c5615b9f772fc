/*
 * Asset of channel app ID and ad placement ID strings, created from the P_SDK/CreatVivoAsset menu;
 * unlike OppoConfig, the first field is UnionAppId and there is no full-screen video ID.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "VivoAsset", menuName = "P_SDK/CreatVivoAsset")]
public class VivoConfig : ScriptableObject
{
    [Header("联运AppID")]
    public string UnionAppId = "";
    [Header("广告AppID")]
    public string AdAppId = "";
    [Header("横幅bannerID")]
    public string BannerCodeID = "";
    
    [Header("插页ID_1")]
    public string InterteristalCodeID = "";
    [Header("插页ID_2")]
    public string InterteristalCodeID2 = "";
    [Header("激励ID")]
    public string RewardVideoCodeID = "";
    [Header("开屏ID")]
    public string SplashCodeID = "";
}
