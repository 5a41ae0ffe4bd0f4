using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GARTARO.C1.ViewModels.Commands.Processing {
    /// <summary>
    /// A <see cref="IShortcutProcessor"/> to process <see cref="CompoundCommand"/> shortcuts. 
    /// </summary>
    public class CompoundCommandsShortcutProcessor : IShortcutProcessor {
        /// <summary>
        /// The custom command register that is operated on.
        /// </summary>
        private readonly ICustomCommands m_commands;
        /// <summary>
        /// The command processors that handle command overrides, if any are available.
        /// </summary>
        private readonly IReadOnlyCollection<ICommandOverrideProcessor> m_commandProcessors;

        /// <summary>
        /// Constructs this processor.
        /// </summary>
        /// <param name="argCommands">
        /// The custom command register that is operated on.
        /// </param>
        /// <param name="argCommandProcessorsFactory">
        /// The factory that produces a command processor for each overridable <see cref="Command"/>.
        /// </param>
        public CompoundCommandsShortcutProcessor(
            ICustomCommands argCommands,
            Func<ICustomCommands, IReadOnlyCollection<ICommandOverrideProcessor>> argCommandProcessorsFactory) {
            m_commands = argCommands;
            // The factory is handed this instance's command register, and it runs once, so the set
            // of processors is fixed for the lifetime of this object.
            m_commandProcessors = argCommandProcessorsFactory(m_commands);
        }

        /// <inheritdoc />
        public bool Process(Keys argShortcutKeys) {
            // Only the first command bound to these keys is considered; other commands sharing the
            // same shortcut are never tried here.
            var command = m_commands.GetFirstCommandForShortcut(argShortcutKeys);
            if (command == null)
                return false;

            // Processors are asked in collection order and the first one that accepts the command
            // ends the search.
            foreach (var commandProcessor in m_commandProcessors) {
                if (commandProcessor.TryHandleCommand(command)) {
                    return true;
                }
            }

            // False means no processor took the command, so the key press was not consumed.
            return false;
        }
    }
}
