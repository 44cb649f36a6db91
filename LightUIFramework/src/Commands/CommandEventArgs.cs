/*
 * Carries a command's name together with the EventArgs of the control event that fired it.
 * CommandsManager looks up handlers by CommandName and passes SenderArgs on to them.
 */
using System;

namespace LightUIFramework.Commands
{
    public class CommandEventArgs : EventArgs
    {
        private EventArgs senderArgs;
        private string commandName;

        public CommandEventArgs(string commandName, EventArgs senderArgs)
        {
            this.commandName = commandName;
            this.senderArgs = senderArgs;
        }

        public EventArgs SenderArgs
        {
            get { return senderArgs; }
        }

        public string CommandName
        {
            get { return commandName; }
        }
    }
}
