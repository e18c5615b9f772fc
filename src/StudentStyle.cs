/*
 * Normal, Sleep and Fast are 0 to 2, whereas StateID puts Fast before Sleep.
 */
using System;
[Serializable]
public enum StudentStyle
{
    Normal,
    Sleep,
    Fast
}
