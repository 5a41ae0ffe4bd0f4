using System.ComponentModel;

namespace GARTARO.C1.Core.DestinationProcessing
{
    /// <summary>
    /// The program that opens a process recipe's files once they are written; empty for none.
    /// </summary>
    public interface IAutoOpenProcessingSettings : INotifyPropertyChanged
    {
        string AutoOpenProgramName { get; }

        string AutoOpenProgramPath { get; }

        void SetAutoOpenProgram(string argName, string argPath);
    }
}
