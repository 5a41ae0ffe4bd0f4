/*
 * Exposes three commands whose execute step ignores its parameter and calls the matching action
 * handed to the constructor. Each can-execute check returns true, so none of the commands is ever
 * disabled by this class.
 */
namespace GARTARO.C1.ViewModels.Slipstream;
using System;
using MVVM.Commands;
using GARTARO.C1.ViewModels;

public class JobManagementMainViewModel : ViewModelBase
{
    public MVVMGenericCommand CloseSlipstreamCommand { get; }
    public MVVMGenericCommand ContinuePreviousCommand { get; }
    public MVVMGenericCommand StartNewJobCommand { get; }

    public JobManagementMainViewModel(Action argCloseSlipstreamAction, Action argContinueAction, Action argStartNewJobAction)
    {
        CloseSlipstreamCommand = new MVVMGenericCommand(o => argCloseSlipstreamAction(), _ => true);
        ContinuePreviousCommand = new MVVMGenericCommand(o => argContinueAction(), _ => true);
        StartNewJobCommand = new MVVMGenericCommand(o => argStartNewJobAction(), _ => true);
    }
}
