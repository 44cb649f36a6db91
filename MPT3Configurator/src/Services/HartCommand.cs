using System;

namespace MPT3Configurator.Services
{
    /// <summary>
    /// One numbered device command as the presenter queues it: the service method that sends it,
    /// the arguments it is sent with and whether its last reply arrived.
    /// </summary>
    public class HartCommand
    {
        private CommandInvoker invoker;

        public HartCommand(int no, CommandInvoker invoker)
        {
            this.No = no;
            this.invoker = invoker;
        }

        public int No { get; private set; }

        public string Description { get; set; }

        public HartCommandArgs CommandArgs { get; set; }

        public bool Readed { get; set; }

        public SetViewDelegate SetViewMethod { get; set; }

        /// <summary>
        /// Sends the command with CommandArgs; true when the reply arrived.
        /// </summary>
        public Boolean Do()
        {
            return invoker(CommandArgs);
        }
    }
}
