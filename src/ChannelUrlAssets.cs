/*
 * Asset type, created from the editor's Create menu, that pairs one ChannelType with ten string
 * fields: mainPage, rateUs and moreGame1 through moreGame8.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewChannelUrl", menuName = "CreateChannelUrl")]
public class ChannelUrlAssets : ScriptableObject
{
    public ChannelType type;
    public string mainPage;
    public string rateUs;
    public string moreGame1;
    public string moreGame2;
    public string moreGame3;
    public string moreGame4;
    public string moreGame5;
    public string moreGame6;
    public string moreGame7;
    public string moreGame8;
}
