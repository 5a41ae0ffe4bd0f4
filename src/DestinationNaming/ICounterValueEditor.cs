namespace GARTARO.C1.ViewModels.DestinationNaming
{
    /// <summary>
    /// Edits the naming counter, in the Edit Counter dialog.
    /// </summary>
    public interface ICounterValueEditor
    {
        void ResetValue();

        void EditValue();

        void EditValueIncrement();
    }
}
