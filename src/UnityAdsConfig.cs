/*
 * Asset holding the single Unity Ads game ID that UnityAdMgr loads by the name UnityAdAsset.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "UnityAdAsset", menuName = "P_SDK/CreatUnityAdAsset")]
public class UnityAdsConfig : ScriptableObject
{
    [Header("广告ID")]
        public string AdId = "";

}
