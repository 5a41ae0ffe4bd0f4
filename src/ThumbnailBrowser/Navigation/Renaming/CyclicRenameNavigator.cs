using System;
using GARTARO.ResharperAnnotations;
using GARTARO.C1.Core;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Framework;
using GARTARO.C1.ViewModels.ThumbnailBrowser.Interfaces;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser.Navigation.Renaming
{
    /// <summary>
    /// Navigates between and highlights variant thumbnails when editing names of thumbnails in the thumbnail browser.
    /// </summary>
    public class CyclicRenameNavigator : IThumbnailBrowserRenameNavigate, IDisposable
    {
        /// <summary>
        /// Setting VariantCollection to null doubles as the disposed state.
        /// </summary>
        [NotNull] private readonly IHighlight<ICoreVariant> m_highlighter;
        [CanBeNull] public IReadOnlyVariantCollection VariantCollection { get; set; }
        private bool IsDisposed => VariantCollection == null;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="argVariantHighlighter">highlights a <see cref="IVariant"/> so it becomes visible and gets focus</param>
        public CyclicRenameNavigator([NotNull] IHighlight<ICoreVariant> argVariantHighlighter)
        {
            m_highlighter = argVariantHighlighter;
        }

        /// <summary>
        /// Neighbours wrap around. In a collection of 3, index 0 gives prev 2 and next 1. With a
        /// single item both are the item itself. A variant that is not found gives index -1, so
        /// prev becomes the last item and next the first.
        /// </summary>
        [ItemCanBeNull] 
        public (IVariant NavigatePrev, IVariant NavigateNext) PossibleNavigations([NotNull] IVariant argVariant)
        {
            if (IsDisposed)
            {
                return (null, null);
            }
            
            int index = VariantCollection.IndexOf(argVariant);
            int nextIndex = NextIndex(index);
            int prevIndex = PrevIndex(index);

            return (VariantCollection[prevIndex], VariantCollection[nextIndex]);
        }

        /// <summary>
        /// Highlights the specified <see cref="IVariant"/>
        /// </summary>
        /// <param name="argVariant"></param>
        public void Highlight(IVariant argVariant)
        {
            if (IsDisposed)
            {
                return;
            }
            // Marks the variant's renamer as renaming before highlighting, so the focused
            // thumbnail opens already in edit mode.
            VariantCollection.GetRenamer(argVariant).IsRenaming = true;
            m_highlighter.Highlight(argVariant);
        }

        public void Navigate(
            [CanBeNull] IVariant argPrevVariant,
            [CanBeNull] IVariant argNextVariant,
            EndEditOption        argEndEditOption)
        {
            // Other end options, such as a plain accept, end editing without moving.
            switch (argEndEditOption)
            {
                case EndEditOption.AcceptAndNext:
                    argNextVariant.IfNotNull(v => Highlight(v));
                    break;
                case EndEditOption.AcceptAndPrev:
                    argPrevVariant.IfNotNull(v => Highlight(v));
                    break;
            }
        }
        
        /// <summary>
        /// Returns the next index in the variant collection. The returned index will
        /// cycle back to a numeric zero if the currently provided index is the last index of the collection. 
        /// </summary>
        /// <param name="argIndex"></param>
        /// <returns>The next index.</returns>
        protected int NextIndex(int argIndex)
        {
            int nextIndex = argIndex + 1;
            // Only an exact match with Count wraps, so an index beyond the end passes through
            // unchanged.
            if (nextIndex == VariantCollection.Count())
            {
                nextIndex = 0;
            }
            return nextIndex;
        }

        /// <summary>
        /// Returns the previous index in the variant collection. The returned index will
        /// cycle back to the last index if the currently provided index is numeric zero (first index of the collection). 
        /// </summary>
        /// <param name="argIndex"></param>
        /// <returns>The previous index.</returns>
        protected int PrevIndex(int argIndex)
        {
            int prevIndex = argIndex - 1;
            if (prevIndex < 0)
            {
                prevIndex = VariantCollection.Count() - 1;
            }

            return prevIndex;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            VariantCollection = null;
        }
    }
}
