using System;
using GARTARO.C1.Common;
using GARTARO.C1.Core;
using GARTARO.C1.ImageCoreWrapper.CoordinateSystem;
using GARTARO.C1.ImageCoreWrapper.Dehaze;

namespace GARTARO.C1.ViewModels.Viewer.Layers.Picker
{
    /// <summary>
    /// View model containing the logic for choosing a hazecolor based on a picked point.
    /// </summary>
    public sealed class HazeColorPickerViewModel
    {
        private readonly Func<string, string> m_localizeSetVariantPropertyString;
        private readonly Func<ICoreVariant, CanvasCoordinate, ColorRGB> m_getHazeColor;
        
        public HazeColorPickerViewModel(Func<string, string> argLocalizeSetVariantPropertyString, 
            Func<ICoreVariant, CanvasCoordinate, ColorRGB> argGetHazeColor)
        {
            m_localizeSetVariantPropertyString = argLocalizeSetVariantPropertyString;
            m_getHazeColor = argGetHazeColor;
        }

        /// <summary>
        /// Set the pixel color at the argRelativeCanvasCoordinate to the haze color.
        /// This is used for the haze color picker.
        /// </summary>
        public void PickHazeColor(ICoreVariant argVariant, CanvasCoordinate argRelativeCanvasCoordinate)
        {
            var hazeColor = m_getHazeColor(argVariant, argRelativeCanvasCoordinate);
            // An undefined haze color leaves the property untouched and opens no undo group.
            if (!DehazeOperations.IsHazeColorDefined(hazeColor))
            {
                return;
            }

            // The value is written to the active local adjustment layer, or to the variant when no
            // layer is active.
            SetActiveLayerProperty(argVariant, "DehazeColor", hazeColor);
        }

        private void SetActiveLayerProperty<TValue>(ICoreVariant argVariant, string argPropertyName, TValue argValue)
        {
            // The scope is named from the localized property name and is disposed only after
            // SetValue, so the change is recorded inside it.
            using var undoGroupingKeepAllScope = argVariant.UndoManager.UndoGroupingKeepAllScope(
                m_localizeSetVariantPropertyString(argPropertyName));
            var model = argVariant.LocalAdjustmentsLayers.ActiveLayer ?? argVariant;
            model.SetValue(argPropertyName, argValue);
        }
    }
}
