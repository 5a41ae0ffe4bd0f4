using System;
using System.ComponentModel;
using GARTARO.C1.Framework.Messaging;
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;

namespace GARTARO.C1.Core.LocalAdjustments
{
    /// <summary>
    /// One layer of a variant's local adjustments: its name, enabled state, opacity and clone
    /// method. The mask's pixels are the image core's, so the mask operations go to the variant's
    /// core image. Change notifications use the core's names: "Name", "Enabled".
    /// </summary>
    public class CoreLocalAdjustmentsLayer : ICoreLocalAdjustmentsLayer, INotifyPropertyChanged
    {
        private string m_name;
        private bool m_enabled = true;

        public event PropertyChangedEventHandler? PropertyChanged;

        public CoreLocalAdjustmentsLayer(string argName, CoreCloneMethod argMethod, float argOpacity = 1f)
        {
            m_name = argName;
            Method = argMethod;
            LayerOpacity = argOpacity;
        }

        public string LayerName
        {
            get => m_name;
            set
            {
                if (m_name == value) return;
                m_name = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Name"));
            }
        }

        public bool LayerEnabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Enabled"));
            }
        }

        public float LayerOpacity { get; }

        public bool HasLumaMask { get; }

        public LocalAdjustmentsMask.GeneratedMaskContentsType GeneratedMaskContents { get; }

        public CoreCloneMethod Method { get; }

        public void CopyMaskFromOtherAdjustmentLayer(CoreLocalAdjustmentsLayer argSourceLayer, ICoreVariant argVariant)
        {
            argVariant.CoreImage?.CopyLayerMask(argSourceLayer, this);
        }

        /// <summary>
        /// Filling rasterizes the mask. A callback that returns false refuses it and leaves the
        /// mask as it is; a null callback approves.
        /// </summary>
        public void FillMask(ICoreVariant argVariant, Func<bool>? argApproveMaskRasterizationCallback)
        {
            if (argApproveMaskRasterizationCallback?.Invoke() == false) return;
            argVariant.CoreImage?.FillLayerMask(this);
        }

        public void InvertMask(ICoreVariant argVariant)
        {
            argVariant.CoreImage?.InvertLayerMask(this);
        }

        public void RasterizeMask(ICoreVariant argVariant, bool argIsPreview)
        {
            argVariant.CoreImage?.RasterizeLayerMask(this, argIsPreview);
        }

        public void ClearMask(ICoreVariant argVariant, IMessageBus? argMessageBus)
        {
            argVariant.CoreImage?.ClearLayerMask(this);
        }
    }
}
