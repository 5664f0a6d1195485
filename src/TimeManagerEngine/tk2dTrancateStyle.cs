/*
 * Serializable enum of four styles, with kNone at zero as the default value.
 */
using System;

namespace TimeManagerEngine
{
[Serializable]
public enum tk2dTrancateStyle
{
    kNone,
    kTrancateLeft,
    kTrancateCenter,
    kTrancateRight
}
}
