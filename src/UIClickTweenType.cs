/*
 * Serializable click tween choice: None, scale ping-pong, or press shrink.
 */
using System;
[Serializable]
public enum UIClickTweenType
{
    None = 0,
    ScalePingpong,
    PressShrink
}
