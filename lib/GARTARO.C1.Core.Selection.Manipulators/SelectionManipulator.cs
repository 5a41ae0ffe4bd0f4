/*
 * Works out a new selection and primary variant for a collection from a chosen variant and a mode.
 * It uses the collection's filtered variants in their listed order and matches them by reference.
 * The result is written back with SetSelection only when it differs from the current state, and
 * the return value tells the caller whether that happened.
 */
using System.Collections.Generic;
using System.Linq;
using GARTARO.C1.Core.ModelEntities;

namespace GARTARO.C1.Core.Selection.Manipulators
{
    /// <summary>
    /// Selects, toggles or extends to a variant of the collection; the chosen variant becomes the
    /// primary one unless it was toggled off.
    /// </summary>
    public class SelectionManipulator : ISelectionManipulator
    {
        public bool UpdateSelection(ISimpleCollection argCollection, IVariant argVariant, VariantSelectionMode argSelectionMode)
        {
            // The list is built once so that the indices used for ranges all refer to the same
            // order.
            var variants = argCollection.GetAllFilteredVariants().ToList();
            int index = IndexOf(variants, argVariant);
            // A variant that is not among the filtered variants, for example one that is filtered
            // out, leaves the selection as it is.
            if (index < 0)
            {
                return false;
            }

            var oldSelected = argCollection.SelectedVariants;
            List<IVariant> selected;
            // The chosen variant becomes primary for Single, for Range and for a Toggle that adds
            // it.
            IVariant? primary = argVariant;
            switch (argSelectionMode)
            {
                case VariantSelectionMode.Toggle:
                    selected = oldSelected.ToList();
                    if (selected.Remove(argVariant))
                    {
                        // The last selected variant stays selected.
                        if (selected.Count == 0)
                        {
                            return false;
                        }
                        // When the removed variant was the primary one, the first remaining
                        // selected variant takes over. For example, with [A,B,C] selected and B
                        // primary, toggling B leaves [A,C] with A as primary.
                        primary = ReferenceEquals(argCollection.PrimaryVariant, argVariant)
                            ? selected[0]
                            : argCollection.PrimaryVariant;
                    }
                    else
                    {
                        selected.Add(argVariant);
                    }
                    break;
                case VariantSelectionMode.Range:
                    selected = oldSelected.ToList();
                    // When there is no primary variant, or it is filtered out, the anchor falls
                    // back to the chosen variant, so the range is just that one variant.
                    int anchor = argCollection.PrimaryVariant == null ? -1 : IndexOf(variants, argCollection.PrimaryVariant);
                    if (anchor < 0)
                    {
                        anchor = index;
                    }
                    // Both ends are included, and the range works in either direction. For
                    // example, anchor 5 and index 2 add the variants at 2, 3, 4 and 5.
                    for (int i = System.Math.Min(anchor, index); i <= System.Math.Max(anchor, index); i++)
                    {
                        if (!selected.Contains(variants[i]))
                        {
                            selected.Add(variants[i]);
                        }
                    }
                    break;
                // Single, and any other value, replaces the whole selection.
                default:
                    selected = new List<IVariant> { argVariant };
                    break;
            }

            // Order is ignored here. With the same primary, old [A,B] and new [B,A] count as
            // unchanged and return false.
            if (ReferenceEquals(primary, argCollection.PrimaryVariant)
                && selected.Count == oldSelected.Count
                && selected.All(oldSelected.Contains))
            {
                return false;
            }
            argCollection.SetSelection(primary, selected);
            return true;
        }

        /// <summary>
        /// Compares by reference, not Equals. It returns the first match, or -1 when the variant is
        /// absent.
        /// </summary>
        private static int IndexOf(IReadOnlyList<IVariant> argVariants, IVariant argVariant)
        {
            for (int i = 0; i < argVariants.Count; i++)
            {
                if (ReferenceEquals(argVariants[i], argVariant))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
