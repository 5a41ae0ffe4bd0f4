/*
 * Groups styles into a folder tree by their source path. A leading root prefix is cut off, the
 * rest is split at slashes and backslashes with empty parts dropped, and each part becomes a
 * folder under the previous one. GetOrAddFolder shares folders of the same name, and a style with
 * no source lands at the top level.
 */
using System;
using System.Collections.Generic;
using GARTARO.C1.Core;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool.PresetsMenu.Nodes
{
    /// <summary>
    /// Arranges styles in folders by their preset path (IStyle.StyleSource), taken relative to the
    /// root path.
    /// </summary>
    public class NodeTreeBuilder
    {
        private static readonly char[] s_separators = { '\\', '/' };

        [NotNull] private readonly string m_root;

        public NodeTreeBuilder([NotNull] string argRoot)
        {
            m_root = argRoot;
        }

        /// <summary>
        /// The top-level nodes: folders as ParentStyleNode, styles as StyleNode&lt;IStyle&gt;.
        /// </summary>
        public IEnumerable<IStyleNode> BuildTree([NotNull] IEnumerable<IStyle> argStyles)
        {
            var root = new ParentStyleNode(string.Empty, m_root);
            foreach (var style in argStyles)
            {
                string path = style.StyleSource ?? string.Empty;
                // The prefix test ignores case; a path outside the root keeps all its parts.
                if (path.StartsWith(m_root, StringComparison.OrdinalIgnoreCase))
                    path = path.Substring(m_root.Length);

                var parent = root;
                string folderPath = m_root;
                foreach (var folder in path.Split(s_separators, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Paths are rebuilt from the root with backslashes: root C:\P and source
                    // C:\P/a/b give folders a and b with paths C:\P\a and C:\P\a\b.
                    folderPath = folderPath.Length == 0 ? folder : folderPath + "\\" + folder;
                    parent = parent.GetOrAddFolder(folder, folderPath);
                }

                parent.AddStyle(new StyleNode<IStyle>(style, style.StyleSource ?? string.Empty));
            }

            return root.Children;
        }
    }
}
