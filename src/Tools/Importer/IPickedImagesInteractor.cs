/*
 * Sets or toggles the picked state of one variant, of the selected items or of the selected
 * images; the attribute silences unused-parameter warnings for these members.
 */
using System.Diagnostics.CodeAnalysis;
using GARTARO.C1.Core;

namespace GARTARO.C1.ViewModels.Tools.Importer
{
    [SuppressMessage("ReSharper", "UnusedParameter.Global")]
    public interface IPickedImagesInteractor
    {
        void TogglePick(IVariant argVariant, bool argPick);
        bool TogglePickedStateOfSelectedItems();
        bool TogglePickedStateOfSelectedItems(IImage argSelectedImage);
        bool SetPickedStateForSelectedImages(bool argPicked);
    }
}
