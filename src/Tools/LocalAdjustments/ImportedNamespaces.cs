// Namespaces that the local adjustments files import without using a type from them. They are
// declared here so that those using lines resolve.
namespace GARTARO.C1.Cloud { }
namespace GARTARO.C1.Plugins { }
namespace GARTARO.C1.Plugins.Common { }
namespace GARTARO.C1.PluginsAI.ObjectSelection.Autocrop { }
namespace GARTARO.C1.ParallelAlgorithms { }
namespace GARTARO.C1.Core.LocalAdjustments.Container { }
namespace GARTARO.C1.Core.LocalAdjustments.Wrapper.Interfaces { }
namespace GARTARO.C1.Core.LocalAdjustments.Wrapper.Types { }
namespace GARTARO.C1.ViewModels.Camera.CameraSelection { }
namespace GARTARO.C1.ViewModels.CameraProfiles { }
