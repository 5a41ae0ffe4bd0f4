/*
 * Tests the list of advanced command shortcuts, a single advanced shortcut, and the compound
 * processor that dispatches a key. ResetAndApplyAdvancedCommandShortcuts rebuilds the list from
 * defaults or from serialized entries and reports each shortcut with its key through a binding
 * callback. The list gets each shortcut's name and text from a text callback, and GetText marks
 * which of the two was asked for. The compound processor looks up the first command for a key and
 * offers it, in order, to the processors its factory returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GARTARO.C1.Core.Interfaces.Commands;
using GARTARO.C1.ViewModels.Commands;
using GARTARO.C1.ViewModels.Commands.Processing;
using NSubstitute;
using Xunit;

namespace GARTARO.C1.ViewModels.Tests
{
    public class CommandsTests
    {
        /// <summary>
        /// Prefixes the string the list passes with "name " or "text ". The list passes the group
        /// together with an item, as in "ApplyStyle: …".
        /// </summary>
        private static string GetText(string argGroup, bool argIsName) => (argIsName ? "name " : "text ") + argGroup;

        /// <summary>
        /// With the last flag true, the serialized F2 entry is ignored and the ten defaults are
        /// built. The first is ApplyStyle on Alt+1, the fifth uses Alt+5 and the sixth is
        /// SelectStyleBrush on Ctrl+Alt+1. Each shortcut is bound once, in list order, with its own
        /// key.
        /// </summary>
        [Fact]
        public void AdvancedCommandShortcuts_DefaultSetBindsTenStylesAndBrushesAndIgnoresSerialized()
        {
            var shortcuts = new AdvancedCommandShortcuts();
            var group = new CommandGroup();
            var bound = new List<(Keys, AdvancedCommandShortcut)>();
            var serialized = new[] { new SerializedAdvancedCommandShortcut { Group = "ApplyStyle", Item = "x", ItemText = "X", Shortcut = (int)Keys.F2 } };

            shortcuts.ResetAndApplyAdvancedCommandShortcuts(serialized, group, (k, s) => bound.Add((k, s)), GetText, true);

            Assert.Equal(10, shortcuts.Count);
            Assert.Equal(shortcuts, bound.Select(b => b.Item2));
            Assert.All(bound, b => Assert.Equal(b.Item1, b.Item2.Key));
            var first = shortcuts[0];
            Assert.Same(group, first.Group);
            Assert.Equal(AdvancedCommandGroup.ApplyStyle, first.CommandGroup);
            Assert.Equal(Keys.Alt | Keys.D1, first.Key);
            Assert.Equal("name ApplyStyle: feda3238-0c9b-4e99-86ce-e64858c4a06a", first.Name);
            Assert.Equal("text ApplyStyle: Bright Contrast", first.Text);
            Assert.Equal(Keys.Alt | Keys.D5, shortcuts[4].Key);
            Assert.Equal(AdvancedCommandGroup.SelectStyleBrush, shortcuts[5].CommandGroup);
            Assert.Equal(Keys.Control | Keys.Alt | Keys.D1, shortcuts[5].Key);
            Assert.Equal("text SelectStyleBrush: Highlights (recover)", shortcuts[9].Text);
        }

        /// <summary>
        /// With the flag false, the serialized entries replace the list. The entry with an unknown
        /// group is dropped, which turns three entries into two. A Shortcut of 0 becomes Keys.None,
        /// which is still bound but leaves the shortcut inactive. The name comes from the item id
        /// and the text from the item text.
        /// </summary>
        [Fact]
        public void AdvancedCommandShortcuts_SerializedEntriesReplaceListAndUnknownGroupIsSkipped()
        {
            var shortcuts = new AdvancedCommandShortcuts();
            var bound = new List<Keys>();
            shortcuts.ResetAndApplyAdvancedCommandShortcuts(null, new CommandGroup(), (k, _) => bound.Add(k), GetText, true);
            var serialized = new[]
            {
                new SerializedAdvancedCommandShortcut { Group = "SelectStyleBrush", Item = "b1", ItemText = "Brush", Shortcut = (int)(Keys.Shift | Keys.F3) },
                new SerializedAdvancedCommandShortcut { Group = "NoSuchGroup", Item = "x1", ItemText = "Renamed", Shortcut = (int)Keys.F4 },
                new SerializedAdvancedCommandShortcut { Group = "ApplyStyle", Item = "s1", ItemText = "Style", Shortcut = 0 }
            };
            // Discards the bindings of the default set, so only those of the second call are
            // counted.
            bound.Clear();

            shortcuts.ResetAndApplyAdvancedCommandShortcuts(serialized, new CommandGroup(), (k, _) => bound.Add(k), GetText, false);

            Assert.Equal(2, shortcuts.Count);
            Assert.Equal(Keys.Shift | Keys.F3, bound[0]);
            Assert.Equal(Keys.None, bound[1]);
            Assert.Equal(2, bound.Count);
            Assert.Equal(AdvancedCommandGroup.SelectStyleBrush, shortcuts[0].CommandGroup);
            Assert.Equal("name SelectStyleBrush: b1", shortcuts[0].Name);
            Assert.Equal("Brush", shortcuts[0].CommandItemText);
            Assert.Equal(AdvancedCommandGroup.ApplyStyle, shortcuts[1].CommandGroup);
            Assert.Equal("text ApplyStyle: Style", shortcuts[1].Text);
            Assert.False(shortcuts[1].IsActive);
        }

        /// <summary>
        /// A null command group, or a null binding callback, leaves the list empty and binds
        /// nothing.
        /// </summary>
        [Fact]
        public void AdvancedCommandShortcuts_AddsNothingWithoutGroupOrBindingCallback()
        {
            var shortcuts = new AdvancedCommandShortcuts();
            var bindings = 0;

            shortcuts.ResetAndApplyAdvancedCommandShortcuts(null, null, (_, _) => bindings++, GetText, true);
            Assert.Empty(shortcuts);
            shortcuts.ResetAndApplyAdvancedCommandShortcuts(null, new CommandGroup(), null, GetText, true);

            Assert.Empty(shortcuts);
            Assert.Equal(0, bindings);
        }

        /// <summary>
        /// A shortcut is active only while it has a key. sameAction has different texts and no key
        /// but still matches because its group and item are the same, while a different group does
        /// not match. Each setter raises PropertyChanged under its own name, in the order the
        /// setters run.
        /// </summary>
        [Fact]
        public void AdvancedCommandShortcut_ActiveWithKeyComparesActionAndNotifies()
        {
            var group = new CommandGroup();
            var shortcut = new AdvancedCommandShortcut(group, "t", "n", AdvancedCommandGroup.SelectStyleBrush, "item", "Item", Keys.Alt | Keys.D1);
            var sameAction = new AdvancedCommandShortcut(group, "t2", "n2", AdvancedCommandGroup.SelectStyleBrush, "item");
            var otherGroup = new AdvancedCommandShortcut(group, "t", "n", AdvancedCommandGroup.ApplyStyle, "item", "Item", Keys.Alt | Keys.D1);
            var changed = new List<string?>();
            shortcut.PropertyChanged += (_, e) => changed.Add(e.PropertyName);

            Assert.True(shortcut.IsActive);
            Assert.False(sameAction.IsActive);
            Assert.True(shortcut.DoesTheSameThing(sameAction));
            Assert.False(shortcut.DoesTheSameThing(otherGroup));

            shortcut.Key = Keys.None;
            shortcut.CommandGroup = AdvancedCommandGroup.ApplyStyle;
            shortcut.CommandItem = "other";
            shortcut.CommandItemText = "Other";

            Assert.False(shortcut.IsActive);
            Assert.Equal(new[] { "Key", "CommandGroup", "CommandItem", "CommandItemText" }, changed);
        }

        /// <summary>
        /// The factory receives the same command set, and the command for D1 is offered first to
        /// refusing and then to accepting, once each, while notAsked is never asked. Process
        /// returns false for D2, and refusing is asked only once in total, so no processor is
        /// offered anything for D2.
        /// </summary>
        [Fact]
        public void CompoundCommandsShortcutProcessor_HandsFirstCommandToProcessorsUntilOneTakesIt()
        {
            var commands = Substitute.For<ICustomCommands>();
            var command = new Command(new CommandGroup(), "Rate", "Rate1");
            commands.GetFirstCommandForShortcut(Keys.D1).Returns(command);
            var refusing = Substitute.For<ICommandOverrideProcessor>();
            var accepting = Substitute.For<ICommandOverrideProcessor>();
            accepting.TryHandleCommand(command).Returns(true);
            var notAsked = Substitute.For<ICommandOverrideProcessor>();
            ICustomCommands? handedToFactory = null;
            var processor = new CompoundCommandsShortcutProcessor(commands, c =>
            {
                handedToFactory = c;
                return new[] { refusing, accepting, notAsked };
            });

            Assert.True(processor.Process(Keys.D1));
            Assert.False(processor.Process(Keys.D2));

            Assert.Same(commands, handedToFactory);
            Received.InOrder(() =>
            {
                refusing.TryHandleCommand(command);
                accepting.TryHandleCommand(command);
            });
            notAsked.DidNotReceiveWithAnyArgs().TryHandleCommand(default!);
            refusing.Received(1).TryHandleCommand(Arg.Any<ICaptureOneCommand>());
        }

        /// <summary>
        /// When every processor refuses, Process returns false, so the key is not consumed. The
        /// same processor listed twice is asked twice.
        /// </summary>
        [Fact]
        public void CompoundCommandsShortcutProcessor_DoesNotConsumeKeyWhenAllProcessorsRefuse()
        {
            var commands = Substitute.For<ICustomCommands>();
            var command = new Command(new CommandGroup(), "Rate", "Rate1");
            commands.GetFirstCommandForShortcut(Keys.D1).Returns(command);
            var refusing = Substitute.For<ICommandOverrideProcessor>();
            var processor = new CompoundCommandsShortcutProcessor(commands, _ => new[] { refusing, refusing });

            Assert.False(processor.Process(Keys.D1));
            refusing.Received(2).TryHandleCommand(command);
        }
    }
}
