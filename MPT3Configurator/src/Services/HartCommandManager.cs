/*
 * Holds registered HART command objects in a dictionary keyed by command number. Register adds to
 * that dictionary. The Commands property returns the single CommandIndexer built in the
 * constructor, which reads its owner's dictionary directly, so commands registered later are
 * visible through it.
 */
namespace MPT3Configurator.Services {
    using System.Collections.Generic;

    class HartCommandManager {
        Dictionary<int, HartCommand> commands = new Dictionary<int,HartCommand>();
        public void Register(HartCommand command) {
            // Dictionary.Add throws ArgumentException if a command with the same number is already
            // registered.
            commands.Add(command.No, command);
        }

        CommandIndexer commandsIndexer;
        public HartCommandManager() {
            this.commandsIndexer = new CommandIndexer(this);
        }

        public CommandIndexer Commands {
            get { return commandsIndexer; }
        }

        public class CommandIndexer : System.Collections.Generic.IEnumerable<HartCommand>
        {
            private HartCommandManager owner;
            public CommandIndexer(HartCommandManager owner) {
                this.owner = owner;
            }
            /// <summary>
            /// The index is a command number, not a position. A number that was never registered
            /// throws KeyNotFoundException.
            /// </summary>
            public HartCommand this[int i] {
                get {
                    return owner.commands[i];
                }
            }

            public int Count {
                get {
                    return owner.commands.Count;
                }
            }

            /// <summary>
            /// Both enumerators return the dictionary's values, and Dictionary does not guarantee
            /// any particular order.
            /// </summary>
            System.Collections.Generic.IEnumerator<HartCommand> System.Collections.Generic.IEnumerable<HartCommand>.GetEnumerator() {
                return owner.commands.Values.GetEnumerator();
            }

            #region IEnumerable Members

            public System.Collections.IEnumerator GetEnumerator() {
                return owner.commands.Values.GetEnumerator();
            }

            #endregion
        }
    }
}
