/*
 * Serializable student sex, with Boy as the default zero value.
 */
using System;
[Serializable]
public enum StudentSex
{
    Boy,
    Girl
}
