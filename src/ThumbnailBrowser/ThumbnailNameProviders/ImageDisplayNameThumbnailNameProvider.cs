/*
 * Supplies and edits the name shown under an image thumbnail, where renaming means renaming the
 * image file. Name shows DisplayNameWithExtension normally and DisplayName while IsEditing is
 * true, and it is re-raised when the image's DisplayNameWithExtension changes or when editing
 * toggles. TryUpdateName handles the end of an edit: Esc cancels, and the text is checked by the
 * file-name validator. Unchanged text only moves to a neighbour. A changed name must pass the
 * image checks before the rename callback is invoked. Those checks are an online file node, the
 * extension, and no catalog path conflict.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Media;
using System.Threading;
using GARTARO.C1.Core;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Framework.Validation;
using GARTARO.C1.Localization;
using GARTARO.C1.ViewModels.MVVM;
using GARTARO.C1.ViewModels.ThumbnailBrowser.Interfaces;
using GARTARO.C1.ViewModels.ThumbnailBrowser.Navigation.Renaming;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser.ThumbnailNameProviders
{
    [System.Reflection.Obfuscation(
        ApplyToMembers =   true, 
        Exclude        =   false, 
        Feature        =   "-rename")]
    public class ImageDisplayNameThumbnailNameProvider : ViewModelBase, IThumbnailNameProvider
    {
        [NotNull] private readonly IVariant m_variant;
        /// <summary>
        /// This is optional. When it is null, a name that passes validation counts as a successful
        /// rename.
        /// </summary>
        [CanBeNull] private readonly ImageRenameCallback m_imageRenameCallback;
        [CanBeNull] private readonly IMessageBoxPresenter m_messageBoxPresenter;
        private bool m_isEditing;
        [NotNull] private readonly IValidator<string> m_fileNameValidator;
        [NotNull] private readonly IThumbnailBrowserRenameNavigate m_navigator;

        public delegate bool ImageRenameCallback(IImage argImage, string argNewFileName);

        public ImageDisplayNameThumbnailNameProvider(
            [NotNull] IVariant                      argVariant,
            [CanBeNull] ImageRenameCallback         argImageRenameCallback,
            [CanBeNull] IMessageBoxPresenter        argMessageBoxPresenter,
            [NotNull] IValidator<string>            argFileNameValidator,
            [NotNull] IThumbnailBrowserRenameNavigate argNavigator
            )
        {
            m_variant              = argVariant;
            m_imageRenameCallback  = argImageRenameCallback;
            m_messageBoxPresenter  = argMessageBoxPresenter;
            m_fileNameValidator    = argFileNameValidator;
            m_navigator            = argNavigator;

            // The handler is registered through the weak event manager and filtered to
            // DisplayNameWithExtension. A variant without an image gets no handler, and its Name
            // stays null.
            if (m_variant.Image is { } img) 
                PropertyChangedEventManager.AddHandler(img, OnImgPropertyChanged, "DisplayNameWithExtension"); 
        }

        private void OnImgPropertyChanged(object argSender, PropertyChangedEventArgs argE)
        {
            OnPropertyChanged(nameof(Name));
        }

        private enum FileNameValidationResult
        {
            NoChange,
            Invalid,
            Valid
        }

        public string Name
        {
            get
            { 
                // While editing, the user works on DisplayName; otherwise the full name with its
                // extension is shown. A null image yields null in both cases.
                return (m_isEditing) 
                    ? (m_variant.Image)?.DisplayName 
                    : ((ICoreImage)m_variant.Image)?.DisplayNameWithExtension;
            }
        }

        public bool IsEditing
        {
            get { return m_isEditing; }
            set
            {
                if (NotifyIfValueChanged(value, ref m_isEditing))
                {
                    // Name's value depends on IsEditing, so bindings must re-read it after
                    // NotifyIfValueChanged reports a switch.
                    OnPropertyChanged(nameof(Name));
                }
            }
        }

        public bool TryUpdateName([NotNull] string argNewValue, EndEditOption argEndEditOption)
        {
            // Escape ends editing and discards the text; false tells the caller that nothing was
            // saved.
            if (argEndEditOption == EndEditOption.EscKeyPressed)
            {
                IsEditing = false;
                return false;
            }

            var (effectsNewFilename, validFilename) = ValidateFileName(argNewValue);
            if (effectsNewFilename == FileNameValidationResult.Invalid)
            {
                return false;
            }

            // The neighbours are looked up before any rename, so Navigate uses the positions as
            // they were when editing ended. Without a navigator both are null and no navigation
            // happens.
            var (variantPrev, variantNext) = m_navigator?.PossibleNavigations(m_variant) 
                                             ?? (null, null);
            
            if (effectsNewFilename == FileNameValidationResult.NoChange)
            {
                // Text equal to the current Name renames nothing, but it still moves to the next
                // or previous thumbnail as the end-edit option asks.
                m_navigator?.Navigate(variantPrev, variantNext, argEndEditOption);
                IsEditing = false;
                return true;
            }
            
            IImage image = m_variant.Image;
            var imageValidation = ValidateImage(image, validFilename);
            if (imageValidation.Result == ImageValidationResult.Invalid)
            {
                return false;
            }

            bool ok;
            try
            {
                // Any exception thrown by the callback counts as a failed rename, and a missing
                // callback counts as success.
                ok = m_imageRenameCallback?.Invoke(image, imageValidation.ExtendedFilename) ?? true;
            }
            catch 
            {
                ok = false;
            }
            
            // Only a successful rename moves on and ends editing. On failure the method returns
            // false without changing IsEditing, so editing continues.
            if(ok)
            {
                m_navigator?.Navigate(variantPrev, variantNext, argEndEditOption);
                IsEditing = false;
            }

            return ok;
        }

        private enum ImageValidationResult
        {
            Invalid,
            Valid
        }

        /// <summary>
        /// Returns the name to pass to the callback, with the extension ensured. The result is
        /// Invalid in three cases: a null image, an image whose file node is missing or not online,
        /// or a new path that already exists in the catalog. The last two cases also show a message
        /// box when a presenter is set.
        /// </summary>
        private (ImageValidationResult Result, string ExtendedFilename) ValidateImage([CanBeNull] IImage argImage, [NotNull] string argFileName)
        {
            if (argImage == null)
            {
                return (ImageValidationResult.Invalid, string.Empty);
            }
            if (((ICoreImage)argImage).ImageFileNode?.IsOnline != true)
            {
                m_messageBoxPresenter?.Show(I18N.CANT_RENAME_SELECTION_TITLE, I18N.CANT_RENAME_SELECTION_EXPLAIN);
                return (ImageValidationResult.Invalid, string.Empty);
            }
            string filenameWithExtension = AddExtensionIfMissing(argFileName, ((ICoreImage)argImage).FileNameExtension);
            if (ConflictDetected(argImage, filenameWithExtension))
            {
                m_messageBoxPresenter?.Show(I18N.FS_FAILURE_RENAME_IMAGE, I18N.FS_ERROR_FILE_EXISTS);
                return (ImageValidationResult.Invalid, string.Empty);
            }

            return (ImageValidationResult.Valid, filenameWithExtension);
        }
        
        /// <summary>
        /// The comparison ignores case. With the extension ".jpg", both "beach" and "beach." become
        /// "beach.jpg", while "beach.JPG" is returned unchanged. Trailing dots are trimmed only
        /// when the extension has to be added.
        /// </summary>
        private static string AddExtensionIfMissing(string argFileName, string argFileNameExtension)
        {
            string filenameWithExtension = argFileName;
            if (!filenameWithExtension.EndsWith(argFileNameExtension, StringComparison.InvariantCultureIgnoreCase))
            {
                filenameWithExtension = filenameWithExtension.TrimEnd('.');
                filenameWithExtension += argFileNameExtension;
            }
            return filenameWithExtension;
        }

        private (FileNameValidationResult Result, string ValidatedFileName) ValidateFileName(
            [NotNull] string argFileName)
        {
            if (!m_fileNameValidator.IsValid(argFileName))
            {
                // The beep plays on its own thread, and the method returns Invalid with an empty
                // name straight away.
                new Thread(() => { SystemSounds.Beep.Play(); }).Start();
                return (FileNameValidationResult.Invalid, string.Empty);
            }

            var newFilename = argFileName.Trim();
            // The text is validated raw and then trimmed before this check. The comparison is
            // case-sensitive and runs against Name, which is DisplayName while IsEditing is true
            // and DisplayNameWithExtension otherwise.
            if (Name == newFilename)
            {
              return (FileNameValidationResult.NoChange, newFilename);  
            }

            return (FileNameValidationResult.Valid, newFilename);
        }

        private bool ConflictDetected([NotNull] IImage argImage, string argFilenameWithExtention)
        {
            // Only catalog documents are checked: the image's directory is combined with the new
            // file name and looked up in the catalog database. Images in any other document never
            // report a conflict.
            if (argImage.Document is ICatalogDocument catalog
                && catalog.ImageAlreadyExistsInDatabaseBasedOnPath(
                    Path.Combine(((ICoreImage)argImage).PathToImageDirectory, argFilenameWithExtention), true))
            {
                return true;
            }
            return false;
        }
    }
}
