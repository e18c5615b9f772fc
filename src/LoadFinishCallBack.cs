/*
 * Declares a callback that receives a loaded UnityEngine.Object asset.
 */
using System;
using UnityEngine;

public delegate void LoadFinishCallBack(UnityEngine.Object Asset);
