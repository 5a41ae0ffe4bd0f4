/*
 * Holds one preset folder as a node of a tree: its name, the subfolders that hold the same preset
 * type, and the presets that sit directly in it.
 */
using System.Collections.Generic;

namespace GARTARO.C1.Core.Presets
{
    /// <summary>
    /// A folder of presets with its subfolders.
    /// </summary>
    public class PresetDirectory<T> where T : PresetBase
    {
        /// <summary>
        /// The sequences are stored as they are passed in, and nothing here enumerates or checks
        /// them.
        /// </summary>
        public PresetDirectory(string argDirName, IEnumerable<PresetDirectory<T>> argSubDirs, IEnumerable<T> argPresets)
        {
            DirName = argDirName;
            SubDirs = argSubDirs;
            Presets = argPresets;
        }

        public string DirName { get; }

        public IEnumerable<PresetDirectory<T>> SubDirs { get; }

        public IEnumerable<T> Presets { get; }
    }
}
