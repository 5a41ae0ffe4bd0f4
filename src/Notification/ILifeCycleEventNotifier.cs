using System;
using GARTARO.C1.Core.ModelEntities;

namespace GARTARO.C1.ViewModels.Notification
{
    /// <summary>
    /// Driven by the application: hands the active document on to everything registered.
    /// </summary>
    public interface ILifeCycleEventNotifier : IDisposable
    {
        void SetDocument(ICaptureOneDocument? argDocument);
    }
}
