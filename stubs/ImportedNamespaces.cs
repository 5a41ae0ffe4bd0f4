// Stand-in for namespaces of the cloud clients, plug-ins and AI that files of the library import
// without using any of their types: declared so that those using lines resolve.
namespace GARTARO.C1.Cloud.BriviVelLive { }
namespace GARTARO.C1.Cloud.CaptureOneLive { }
namespace GARTARO.C1.Plugins { }
namespace GARTARO.C1.Plugins.Common { }
namespace GARTARO.C1.Plugins.Verification { }
namespace GARTARO.C1.PluginsAI.ObjectSelection.Autocrop { }
