using System;
using System.ComponentModel;
using GARTARO.C1.Common.DestinationNaming;
using GARTARO.C1.Core;
using GARTARO.C1.Core.DestinationProcessing;

namespace GARTARO.C1.ViewModels.DestinationNaming
{
    /// <summary>
    /// Builds file and folder names from a naming format of tokens. Raises PropertyChanged for
    /// <see cref="TokenNameRepresentation"/>.
    /// </summary>
    public interface INamingManager : INotifyPropertyChanged
    {
        /// <summary>
        /// The naming format, as text with its tokens.
        /// </summary>
        string TokenNameRepresentation { get; set; }

        /// <summary>
        /// Restores the default naming format.
        /// </summary>
        void ResetSettings();

        /// <summary>
        /// A counter token of <paramref name="argCounterType"/>; it advances its counter when
        /// <paramref name="argAdvanceCounter"/> is true.
        /// </summary>
        IToken CreateNamingCounterToken(NamingCounterType argCounterType, bool argAdvanceCounter);

        /// <summary>
        /// The name that the naming format gives the variant of the image in the collection.
        /// </summary>
        string RetrieveName(IToken argCounterToken, IImage? argImage, IVariant? argVariant,
            IDestinationProcessingSettings? argDestination, string argCollectionName, string? argJobName,
            int argJobIndex, string? argCaptureName, string? argSubName, DateTime argTime);
    }
}
