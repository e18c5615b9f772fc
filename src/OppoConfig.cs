/*
 * Asset holding one channel's app and ad placement ID strings, created from the
 * P_SDK/CreatOppoAsset menu. Every field defaults to an empty string, and the Header attributes
 * only label the fields in the Inspector.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "OppoAsset", menuName = "P_SDK/CreatOppoAsset")]
public class OppoConfig : ScriptableObject
{
    [Header("联运AppID")]
    public string AppSecret = "";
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
    [Header("全屏视频ID")]
    public string FullScreenVideoCodeID = "";
}
