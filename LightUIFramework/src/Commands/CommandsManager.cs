/*
 * Static registry that links commands to handler methods found by reflection. RegisterCommand
 * creates an empty handler list and an empty exception-handler list under the command's name and
 * subscribes to its Action. RegisterHandlers and RegisterExceptionHandlers later fill those lists
 * from the attributed public methods of a given object. When a command fires, its handlers run in
 * registration order. An exception thrown inside one goes to that command's exception handlers, or
 * is rethrown if there are none. Commands must therefore be registered before any object carrying
 * handlers for them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace LightUIFramework.Commands
{
    public static class CommandsManager
    {
        private static Dictionary<string, List<HandlerInfo>> handlers =
            new Dictionary<string, List<HandlerInfo>>();

        private static Dictionary<string, CommandBase> commands = new Dictionary<string, CommandBase>();

        public static Dictionary<string, CommandBase> Commands
        {
            get { return commands; }
        }

        private static Dictionary<string, List<HandlerInfo>> exceptionHandlers =
           new Dictionary<string, List<HandlerInfo>>();

        public static void RegisterCommand(CommandBase command)
        {
            // Add throws ArgumentException on a duplicate name, so each command can be registered
            // only once. The three dictionaries are kept on the same keys.
            commands.Add(command.Name, command);
            handlers.Add(command.Name, new List<HandlerInfo>());
            exceptionHandlers.Add(command.Name, new List<HandlerInfo>());

            command.Action += command_Action;
        }

        static void command_Action(object sender, CommandEventArgs e)
        {
            object[] objs;

            foreach (HandlerInfo handlerInfo in handlers[e.CommandName])
            {
                // Each handler is invoked with the firing control and the original control args,
                // so its parameters must accept (object, EventArgs).
                objs = new object[] { sender, e.SenderArgs };
                try
                {
                    handlerInfo.MethodInfo.Invoke(handlerInfo.Obj, objs);
                }

                catch (TargetInvocationException ex) 
                {
                    // Reflection wraps a handler's exception in TargetInvocationException, and the
                    // inner exception is what exception handlers receive. If exception handlers
                    // exist, the remaining handlers still run.
                    handleException(e.CommandName, sender, ex.InnerException);
                }
            }
        }

        private static void handleException(string commandName, object sender, Exception e) 
        {
            if (exceptionHandlers[commandName].Count > 0)
            {
                object[] objs;

                foreach (HandlerInfo handlerInfo in exceptionHandlers[commandName])
                {
                    // Exception handlers are called with the firing control and the exception, so
                    // their parameters must accept (object, Exception).
                    objs = new object[] { sender, e };

                    handlerInfo.MethodInfo.Invoke(handlerInfo.Obj, objs);
                }
            }
            else 
            {
                throw e;
            }
        }


        internal static void RegisterHandlers(object obj)
        {
            Type type = obj.GetType();
            
            MethodInfo[] methods = type.GetMethods();

            foreach (MethodInfo method in methods)
            {
                // Inherited attributes are included. Each attribute adds one entry, so a method
                // tagged for two commands runs for both.
                CommandHandlerAttribute[] attribs = method.GetCustomAttributes(typeof(CommandHandlerAttribute), true) as CommandHandlerAttribute[];

                if (attribs != null)
                {
                    foreach (CommandHandlerAttribute attrib in attribs)
                    {
                        HandlerInfo handlerInfo = new HandlerInfo(method, obj);
                        // Throws KeyNotFoundException if the named command is not registered yet.
                        // Calling this twice for one object registers its handlers twice.
                        handlers[attrib.CommandName].Add(handlerInfo);
                    }
                }

            }
        }

        internal static void RegisterExceptionHandlers(object obj) 
        {
            Type type = obj.GetType();
            
            MethodInfo[] methods = type.GetMethods();

            foreach (MethodInfo method in methods)
            {
                ExceptionHandlerAttribute[] attribs = method.GetCustomAttributes(typeof(ExceptionHandlerAttribute), true) as ExceptionHandlerAttribute[];

                if (attribs != null)
                {
                    foreach (ExceptionHandlerAttribute attrib in attribs)
                    {
                        HandlerInfo handlerInfo = new HandlerInfo(method, obj);
                        // Same rules as handler registration: the command must already be
                        // registered, or the lookup throws.
                        exceptionHandlers[attrib.CommandName].Add(handlerInfo);
                    }
                }

            }
        }

        /// <summary>
        /// Pairs a method with the instance it is invoked on; for static methods Invoke ignores the
        /// instance.
        /// </summary>
        private class HandlerInfo
        {
            private MethodInfo methodInfo;
            private object obj;

            public HandlerInfo(MethodInfo methodInfo, object obj)
            {
                this.methodInfo = methodInfo;
                this.obj = obj;
            }

            public MethodInfo MethodInfo
            {
                get { return methodInfo; }
            }

            public object Obj
            {
                get { return obj; }
            }
        }
        
        
    }
}
