/*
 * Per-channel asset of placement ID strings. TTAdsMgr.Init loads it from a Resources folder by the
 * name "<channel>_TTAdAsset", so each channel's asset needs that prefix added to the default
 * fileName.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TTAdAsset", menuName = "P_SDK/CreatTTAdAsset")]
public class TTAdConfig : ScriptableObject
{
    [Header("广告AppID *必填")]
    public string AdAppId = "";
    [Header("横幅bannerID")]
    public string BannerCodeID = "";
    [Header("方形广告ID")]
    public string CubeCodeID = "";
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
    [Header("游戏名称 如果有广告ID此为必填参数")]
    public string AppName = "";
}
