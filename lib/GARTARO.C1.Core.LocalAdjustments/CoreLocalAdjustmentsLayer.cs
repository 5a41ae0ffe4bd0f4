using System;
using System.Collections.Generic;
using System.ComponentModel;
using GARTARO.C1.Common;
using GARTARO.C1.Core.Dehaze;
using GARTARO.C1.Core.Interfaces;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Framework.Messaging;
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;
using GARTARO.ModelCoreWrapper;

namespace GARTARO.C1.Core.LocalAdjustments
{
    /// <summary>
    /// One layer of a variant's local adjustments: its name, enabled state, opacity and clone
    /// method. The mask's pixels are the image core's, so the mask operations go to the variant's
    /// core image, and a feather preview is applied or dropped there too. Change notifications use
    /// the core's names: "Name", "Enabled". The layer carries its own adjustment values, so the
    /// tools read and write it as they would the variant; what belongs to the whole variant (image,
    /// settings, layers, undo, document, engine) is the variant's.
    /// </summary>
    public class CoreLocalAdjustmentsLayer : ICoreLocalAdjustmentsLayer, ICoreVariant, IMaskedCoreLocalAdjustmentsLayer
    {
        private readonly Dictionary<string, object?> m_values = new();
        private string m_name;
        private bool m_enabled = true;

        public event PropertyChangedEventHandler? PropertyChanged;

        public CoreLocalAdjustmentsLayer(string argName, CoreCloneMethod argMethod, float argOpacity = 1f,
            ICoreVariant? argVariant = null)
        {
            Variant = argVariant;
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

        public void ApplyFeatherMask(ICoreImage argCoreImage, float argFeather)
        {
            argCoreImage.FeatherLayerMask(this, argFeather);
        }

        public void CancelFeatherMask()
        {
            Variant?.CoreImage?.CancelLayerMaskFeather(this);
        }

        /// <summary>
        /// The variant the layer belongs to.
        /// </summary>
        public ICoreVariant? Variant { get; }

        /// <summary>
        /// UUID of the style brush the layer is painted with, or null.
        /// </summary>
        public string? BrushStyleUUID { get; set; }

        public bool TryGetValue<T>(string argPropertyName, out T argValue)
        {
            if (m_values.TryGetValue(argPropertyName, out var value) && value is T typedValue)
            {
                argValue = typedValue;
                return true;
            }

            argValue = default!;
            return false;
        }

        public T GetValue<T>(string argPropertyName)
        {
            TryGetValue(argPropertyName, out T value);
            return value;
        }

        public void SetValue<T>(string argPropertyName, T argValue)
        {
            m_values[argPropertyName] = argValue;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(argPropertyName));
        }

        public ColorRGB CalculatedDehazeColor => GetValue<ColorRGB>(DehazePropertiesProvider.CalculatedDehazeColorPropertyName);

        public ColorRGB DehazeColor
        {
            get => GetValue<ColorRGB>(DehazePropertiesProvider.DehazeColorPropertyName);
            set => SetValue(DehazePropertiesProvider.DehazeColorPropertyName, value);
        }

        ICoreImage? ICoreVariant.CoreImage => Variant?.CoreImage;

        IVariantSettings ICoreVariant.Settings => Variant!.Settings;

        ILocalAdjustmentsLayerCollection ICoreVariant.LocalAdjustmentsLayers
        {
            get => Variant!.LocalAdjustmentsLayers;
            set => Variant!.LocalAdjustmentsLayers = value;
        }

        IUndoManager ICoreVariant.UndoManager => Variant!.UndoManager;

        ICaptureOneDocument? IDocumentProvider.Document => Variant?.Document;

        CoProcessingEngine ICoreVariant.ProcessingEngine => Variant?.ProcessingEngine ?? CoProcessingEngine.None;
    }
}
