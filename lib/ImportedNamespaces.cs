// Namespaces of the program that files of the library import without using any of their types.
// They are declared here so that those using lines resolve.
namespace GARTARO.C1.Core.ColorProfile { }
namespace GARTARO.C1.Core.Enablers { }
namespace GARTARO.C1.Core.Setups { }
namespace GARTARO.C1.Framework.MVVM { }
namespace GARTARO.C1.Framework.ValueNotificationService { }
namespace GARTARO.C1.ModelEntities.Jobs { }
