// Namespaces of the program that files of the library import without using any of their types.
// They are declared here so that those using lines resolve.
namespace GARTARO.C1.Core.ColorProfile { }
namespace GARTARO.C1.Core.Enablers { }
namespace GARTARO.C1.Core.ImageProcessing { }
namespace GARTARO.C1.Core.LocalAdjustments.Container { }
namespace GARTARO.C1.Core.LocalAdjustments.Wrapper.Interfaces { }
namespace GARTARO.C1.Core.LocalAdjustments.Wrapper.Types { }
namespace GARTARO.C1.Core.PlugIn.Tools.Queuing { }
namespace GARTARO.C1.Core.SceneCollection { }
namespace GARTARO.C1.Core.Session { }
namespace GARTARO.C1.Core.Setups { }
namespace GARTARO.C1.Core.Slipstream.Interfaces { }
namespace GARTARO.C1.Core.StylesSupport.Identification { }
namespace GARTARO.C1.Core.TransferQueue { }
namespace GARTARO.C1.Core.Utility { }
namespace GARTARO.C1.Framework.MVVM { }
namespace GARTARO.C1.Framework.ValueNotificationService { }
namespace GARTARO.C1.ModelEntities.Jobs { }
namespace GARTARO.C1.ModelEntities.Path { }
namespace GARTARO.C1.ParallelAlgorithms { }
namespace GARTARO.C1.PostprocessingAndExport { }
