/*
 * Marks a public method as a handler for the named command. CommandsManager.RegisterHandlers finds
 * it by reflection, and AllowMultiple lets one method serve several commands.
 */
using System;

namespace LightUIFramework.Commands
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple=true)]
    public class CommandHandlerAttribute : Attribute
    {
        string commandName;

        public CommandHandlerAttribute(string commandName)
        {
            this.commandName = commandName;            
        }

        public string CommandName
        {
            get { return commandName; }
            set { commandName = value; }
        }
    }
}
