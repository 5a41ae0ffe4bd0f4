using System.Collections.Generic;
using System.Linq;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool.PresetsMenu.Nodes
{
    /// <summary>
    /// A folder of the styles hierarchy. Its subfolders come before its styles, each in the order
    /// they were added.
    /// </summary>
    public class ParentStyleNode : IStyleNode
    {
        private readonly List<ParentStyleNode> m_folders = new List<ParentStyleNode>();
        private readonly List<IStyleNode> m_styles = new List<IStyleNode>();

        public ParentStyleNode(string argDisplayName, string argStylePath)
        {
            DisplayName = argDisplayName;
            StylePath = argStylePath;
        }

        public string DisplayName { get; }

        public string StylePath { get; }

        public IEnumerable<IStyleNode> Children => m_folders.Concat(m_styles);

        /// <summary>
        /// The subfolder of that name, created when missing.
        /// </summary>
        public ParentStyleNode GetOrAddFolder(string argName, string argStylePath)
        {
            var folder = m_folders.FirstOrDefault(f => f.DisplayName == argName);
            if (folder == null)
            {
                folder = new ParentStyleNode(argName, argStylePath);
                m_folders.Add(folder);
            }

            return folder;
        }

        public void AddStyle(IStyleNode argStyle)
        {
            m_styles.Add(argStyle);
        }
    }
}
