// Stand-in for an action of the plug-in host: here only the program that opens processed files,
// known by the name it is shown under.
namespace GARTARO.C1.Plugins
{
    public class PluginAction
    {
        public PluginAction(string argDisplayName)
        {
            DisplayName = argDisplayName;
        }

        public string DisplayName { get; }
    }
}
