/*
 * Maps response code 8 of a command 34 reply to its own text and leaves every other code to the
 * shared ResponseStatus lookup; HartCommonCmdsDevice.Command34 builds it from the two reply status
 * bytes.
 */
using CommonHartCmd.UniversalCommands;
/************************************************************
* Class definition of send command 34
************************************************************/
namespace CommonHartCmd.CommonPracticeCommands
{
    public class Command34Status : ResponseStatus
    {
        public Command34Status(byte[] buffer) : base(buffer) { }

        protected override string CommandStateName()
        {
            switch (this.CommandResponse)
            {
                case 8:
                    {
                        return "Device Not In Write Protect Mode";
                    }

                default:
                    return base.CommandStateName();
            }
        }
    }
}
