/*
 * Serializable set of easing choices, with none as the zero default.
 */
using System;

[Serializable]
public enum EasingType
{
    none,
    easeIn,
    easeOut,
    easeInOut,
    easeInOutMild
}
