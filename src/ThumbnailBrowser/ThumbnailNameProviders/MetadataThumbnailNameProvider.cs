/*
 * Shows and edits a thumbnail name stored in one named metadata property of the variant. Name
 * reads and writes that property directly. A weak property-changed subscription, filtered to the
 * same property name, re-raises Name when the variant changes it elsewhere. TryUpdateName writes
 * the text without validation, then moves to a neighbouring thumbnail and ends editing.
 */
using System.ComponentModel;
using System.Reflection;
using GARTARO.C1.Core;
using GARTARO.ResharperAnnotations;
using GARTARO.C1.ViewModels.ThumbnailBrowser.Interfaces;
using GARTARO.C1.ViewModels.ThumbnailBrowser.Navigation.Renaming;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser.ThumbnailNameProviders
{
    [Obfuscation(
        ApplyToMembers = true, 
        Exclude = false, 
        Feature = "-rename")]
    public class MetadataThumbnailNameProvider : ViewModelBase, IThumbnailNameProvider
    {
        [NotNull] private readonly IVariant m_variant;
        private readonly string m_metadataPropertyName;
        [NotNull] private readonly IThumbnailBrowserRenameNavigate m_navigator;
        private bool m_isEditing;

        public MetadataThumbnailNameProvider(
            [NotNull] IVariant                        argVariant, 
            string                                    argMetadataPropertyName,
            [NotNull] IThumbnailBrowserRenameNavigate argNavigator)
        {
            m_variant              = argVariant;
            m_metadataPropertyName = argMetadataPropertyName;
            m_navigator            = argNavigator;

            // The weak event manager does not keep this provider alive through the variant.
            PropertyChangedEventManager.AddHandler(m_variant, OnMetadataPropertyChanged, argMetadataPropertyName);
        }

        private void OnMetadataPropertyChanged(object argSender, PropertyChangedEventArgs argE)
        {
            OnPropertyChanged(nameof(Name));
        }

        public string Name
        {
            get { return m_variant.GetValue<string>(m_metadataPropertyName); }
            set { m_variant.SetValue<string>(m_metadataPropertyName, value); }
        }

        public bool IsEditing
        {
            get { return m_isEditing; }
            // No Name notification is raised here, because this Name does not depend on the
            // editing state.
            set { NotifyIfValueChanged(value, ref m_isEditing); }
        }

        public bool TryUpdateName(string argNewValue, EndEditOption argEndEditOption)
        {
            if (argEndEditOption == EndEditOption.EscKeyPressed)
            {
                // Escape returns false without writing the value or changing IsEditing.
                return false;
            }

            // The neighbours are taken before the write, so navigation uses the variant's position
            // from before the change.
            var (variantPrev, variantNext) = m_navigator?.PossibleNavigations(m_variant) 
                ?? (null, null);

            Name = argNewValue;
            m_navigator?.Navigate(variantPrev, variantNext, argEndEditOption);
            IsEditing = false;
            return true;
        }
    }
}
