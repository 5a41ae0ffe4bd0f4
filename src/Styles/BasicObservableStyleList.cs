/*
 * A bindable list of styles that also holds the document it belongs to, and that never reports any
 * of its styles as filtered out.
 */
using System.Collections.ObjectModel;
using GARTARO.C1.Components.Styles;
using GARTARO.C1.Core;
using GARTARO.C1.Core.ModelEntities;

namespace GARTARO.C1.ViewModels.Styles
{
    public class BasicObservableStyleList : ObservableCollection<IStyle>, IObservableStyleList
    {
        public ICaptureOneDocument Document { get; set; }

        public bool StyleFilteredOut(IStyle argS)
        {
            return false;
        }
    }
}
