/*
 * Keys for pooled hang-up objects, namely papers and flying text.
 */
using UnityEngine;
public enum PoolLoadType
{
    Hangup_Papers,
    Hangup_TextFly
}
