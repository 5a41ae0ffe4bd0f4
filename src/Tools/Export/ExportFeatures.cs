/*
 * Combinable bit flags for export options; 3 sets both ExportAsEIP and AddToFavorites.
 */
using System;

namespace GARTARO.C1.ViewModels.Tools.Export
{
    [Flags]
    public enum ExportFeatures
    {
        None          = 0,
        ExportAsEIP   = 1 << 0,
        AddToFavorites = 1 << 1
    }
}
