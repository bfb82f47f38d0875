/*
 * Display layers as single-bit powers of two, combinable as flags; None is 0.
 */
using UnityEngine;

/// <summary>
/// 显示图层
/// </summary>
public enum ViewLayer
{
    None        = 0,
    BaseUI      = 2,
    UI2         = 4,  
    TopUI       = 8,
    MessageUI   = 16,
    UIModel     = 32,
    Character   = 64,
    Default     = 128,
}
