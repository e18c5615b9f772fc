/*
 * Serializable material choice: ImageGrey is zero and UIDefault is one.
 */
using System;
[Serializable]
public enum MaterialType
{
    ImageGrey = 0,
    UIDefault = 1
}
