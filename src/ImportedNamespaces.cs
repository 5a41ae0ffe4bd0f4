// Namespaces of the view models that files of the library import without using any of their types.
// They are declared here so that those using lines resolve.
namespace GARTARO.C1.ViewModels.Camera.CameraSelection { }
namespace GARTARO.C1.ViewModels.CameraProfiles { }
namespace GARTARO.C1.ViewModels.CaptureHandling.ViewModels { }
namespace GARTARO.C1.ViewModels.IntegratedApps { }
namespace GARTARO.C1.ViewModels.Notifications { }
namespace GARTARO.C1.ViewModels.ThumbnailBrowser.Utility { }
