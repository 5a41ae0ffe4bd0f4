/*
 * Tests the command, button-descriptor and text-value-pair view model helpers through their
 * ICommand and property-change surfaces. Each test counts runs, parameters and change events,
 * checking that events fire only when state really changes. The async command tests use a
 * TaskCompletionSource to hold an execution open and check the command's state while it runs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using GARTARO.C1.ViewModels.Collections;
using GARTARO.C1.ViewModels.MVVM;
using GARTARO.C1.ViewModels.MVVM.Commands;
using NSubstitute;
using Xunit;

namespace GARTARO.C1.ViewModels.Tests
{
    public class MvvmTests
    {
        [Fact]
        public void BasicCommand_RunsActionAndRaisesChangeOnlyOnRealChange()
        {
            var runs = 0;
            var command = new BasicCommand(() => runs++);
            var changes = 0;
            ((ICommand)command).CanExecuteChanged += (_, _) => changes++;

            ((ICommand)command).Execute(null);
            // Ending with one change event shows CanExecute starts true: setting true is a no-op,
            // and only the switch to false raises.
            command.CanExecute = true;
            command.CanExecute = false;

            Assert.Equal(1, runs);
            Assert.Equal(1, changes);
            Assert.False(((ICommand)command).CanExecute(null));
        }

        [Fact]
        public void SimpleCommand_PassesTypedParameterAndReportsFlag()
        {
            var received = new List<string?>();
            // The command starts unable to execute, so setting true raises exactly one change.
            var command = new SimpleCommand<string>(received.Add, argCanExecute: false);
            var changes = 0;
            command.CanExecuteChanged += (_, _) => changes++;

            ((ICommand)command).Execute("a");
            // The typed Execute and ICommand.Execute both reach the action.
            command.Execute("b");
            command.CanExecute = true;

            Assert.Equal(new[] { "a", "b" }, received);
            Assert.Equal(1, changes);
            Assert.True(((ICommand)command).CanExecute(null));
            // A parameter that is not a string fails the cast.
            Assert.Throws<InvalidCastException>(() => ((ICommand)command).Execute(42));
        }

        [Fact]
        public async Task SimpleCommandAsync_CannotExecuteWhileRunningAndIgnoresSecondCall()
        {
            // The gate keeps the first run pending until SetResult.
            var gate = new TaskCompletionSource<bool>();
            var runs = 0;
            var command = new SimpleCommandAsync(() => { runs++; return gate.Task; });

            var first = command.ExecuteAsync();
            // The command reports it cannot execute while the first run is still pending.
            Assert.False(((ICommand)command).CanExecute(null));
            // A second call during the run returns without running the action, so runs stays 1.
            await command.ExecuteAsync();
            gate.SetResult(true);
            await first;

            Assert.Equal(1, runs);
            Assert.True(((ICommand)command).CanExecute(null));
        }

        [Fact]
        public void SimpleCommandAsync_RethrowsSynchronousFailureOfAction()
        {
            // The action returns an already faulted task.
            var command = new SimpleCommandAsync(() => Task.FromException(new InvalidOperationException("fail")));

            // ICommand.Execute rethrows the fault, and CanExecute is true again afterwards.
            var exception = Assert.Throws<InvalidOperationException>(() => ((ICommand)command).Execute(null));

            Assert.Equal("fail", exception.Message);
            Assert.True(((ICommand)command).CanExecute(null));
        }

        [Fact]
        public void MVVMGenericCommand_UsesConditionAndRaisesOnRequest()
        {
            object? executed = null;
            // The condition accepts only int parameters.
            var command = new MVVMGenericCommand(p => executed = p, p => p is int);
            var changes = 0;
            command.CanExecuteChanged += (_, _) => changes++;

            command.Execute(5);
            // Executing raises no change event; only RaiseCanExecuteChanged does, once.
            command.RaiseCanExecuteChanged();

            Assert.Equal(5, executed);
            Assert.True(command.CanExecute(1));
            Assert.False(command.CanExecute("x"));
            Assert.Equal(1, changes);
        }

        [Fact]
        public void UserAnalyticsCommand_ForwardsToWrappedCommand()
        {
            var wrapped = Substitute.For<ICommand>();
            wrapped.CanExecute("p").Returns(true);
            var command = new UserAnalyticsCommand(wrapped) { UserAnalyticsId = "id", UserAnalyticsFeatureKey = "key" };
            EventHandler handler = (_, _) => { };

            command.Execute("p");
            command.CanExecuteChanged += handler;

            wrapped.Received(1).Execute("p");
            // Subscribing a handler subscribes it on the wrapped command.
            wrapped.Received(1).CanExecuteChanged += handler;
            Assert.True(command.CanExecute("p"));
            // With no wrapped command, CanExecute is false.
            Assert.False(new UserAnalyticsCommand(null!).CanExecute("p"));
        }

        [Theory]
        [InlineData(ButtonDescriptor.ButtonFunctions.None, "None", false, false, false)]
        [InlineData(ButtonDescriptor.ButtonFunctions.CancelButton, "CancelButton", false, false, true)]
        [InlineData(ButtonDescriptor.ButtonFunctions.DefaultToAcceptButton, "DefaultButton", true, true, false)]
        public void ButtonDescriptor_DerivesFlagsAndAutomationId(ButtonDescriptor.ButtonFunctions argFunctions, string argId,
                                                                 bool argDefault, bool argAccept, bool argCancel)
        {
            // A null display name becomes the empty string.
            var button = new ButtonDescriptor(null!, 1, argFunctions);

            Assert.Equal(string.Empty, button.DisplayName);
            Assert.Equal(argId, button.AutomationId);
            Assert.Equal(argDefault, button.IsDefaultButton);
            Assert.Equal(argAccept, button.IsAcceptButton);
            Assert.Equal(argCancel, button.IsCancelButton);
        }

        [Fact]
        public void TextValuePairs_NotifyTextAndEnabledChanges()
        {
            var pair = new TextValuePair<int>(1, "one");
            var extended = new TextValuePairExtended<int>(2, "two", true);
            var changed = new List<string?>();
            pair.PropertyChanged += (_, e) => changed.Add(e.PropertyName);
            extended.PropertyChanged += (_, e) => changed.Add(e.PropertyName);

            // Setting the same text raises nothing; only the change to "uno" raises Text.
            pair.Text = "one";
            pair.Text = "uno";
            extended.IsEnabled = true;

            Assert.Equal(new[] { "Text", "IsEnabled" }, changed);
            // ToString returns the pair's text.
            Assert.Equal("uno", pair.ToString());
            Assert.Equal("two", extended.ToString());
        }
    }
}
