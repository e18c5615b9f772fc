/*
 * Serializable kinds of game setting, with Other as the default zero.
 */
using System;

[Serializable]
public enum GameSettingType
{
    Other,
    ToggleAudio,
    ServerTime,
    VersionCode
}
