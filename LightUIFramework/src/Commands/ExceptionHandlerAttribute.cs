/*
 * Marks a public method to receive exceptions thrown by the named command's handlers.
 * CommandsManager.RegisterExceptionHandlers collects it, and one method may name several commands.
 */
using System;

namespace LightUIFramework.Commands
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
     public class ExceptionHandlerAttribute:Attribute
    {
        string commandName;

        public ExceptionHandlerAttribute(string commandName)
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
