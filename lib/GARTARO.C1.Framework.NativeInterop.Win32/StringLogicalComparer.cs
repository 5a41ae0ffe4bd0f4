/*
 * Compares two strings chunk by chunk from the left, reading each pair of facing digit runs as
 * whole numbers and every other pair singly, and returns at the first chunk that differs.
 */
using System;
using System.Collections.Generic;

namespace GARTARO.C1.Framework.NativeInterop.Win32
{
    /// <summary>
    /// Orders strings as Windows Explorer does (shlwapi's StrCmpLogicalW), in managed code: runs of
    /// digits compare by their number, everything else case-insensitively, so "Preset 2" comes before
    /// "Preset 10".
    /// </summary>
    public class StringLogicalComparer : IComparer<string>
    {
        public int Compare(string? argX, string? argY)
        {
            // Null sorts before any string, and two nulls are equal.
            if (argX == null || argY == null)
                return argX == null ? (argY == null ? 0 : -1) : 1;

            int x = 0, y = 0;
            while (x < argX.Length && y < argY.Length)
            {
                int result;
                if (char.IsDigit(argX[x]) && char.IsDigit(argY[y]))
                {
                    int xStart = x, yStart = y;
                    while (x < argX.Length && char.IsDigit(argX[x])) x++;
                    while (y < argY.Length && char.IsDigit(argY[y])) y++;
                    // Leading zeros are dropped, so "007" and "7" tie and the scan goes on; runs
                    // are compared as text, so any length works without overflow.
                    string xDigits = argX.Substring(xStart, x - xStart).TrimStart('0');
                    string yDigits = argY.Substring(yStart, y - yStart).TrimStart('0');
                    // More significant digits means a larger number, and equal lengths compare
                    // digit by digit, so "10" follows "9".
                    result = xDigits.Length != yDigits.Length
                        ? xDigits.Length.CompareTo(yDigits.Length)
                        : string.CompareOrdinal(xDigits, yDigits);
                }
                else
                {
                    // A digit facing a letter, or two non-digits, compare as single characters
                    // ignoring case, so "a" ties "A".
                    result = string.Compare(argX, x, argY, y, 1, StringComparison.CurrentCultureIgnoreCase);
                    x++;
                    y++;
                }

                if (result != 0)
                    return result;
            }

            // When one string runs out, the one with characters left sorts after, e.g. "a1" before
            // "a1b".
            return (argX.Length - x).CompareTo(argY.Length - y);
        }
    }
}
