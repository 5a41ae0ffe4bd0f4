/*
 * Holds one shared constant: the path segment for projects, ending in a slash.
 */
namespace GARTARO.C1.ViewModels.Components.BriviVelLive;

public static class Constants
{
    public const string c_projectPath = "project/";
}
