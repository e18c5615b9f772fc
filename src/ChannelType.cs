/// <summary>
/// Values follow position, so Unknown is 0. Append new channels at the end.
/// </summary>
public enum ChannelType
{
    Unknown,
    NULL,
    FenroVio,           //tt
    WanDouJia,          //wdj
    Xiaoyouxi233,       //m233
    HaoYouKuaiBao,      //hykb
}
