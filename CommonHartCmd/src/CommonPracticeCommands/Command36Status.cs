/*
 * Names the command-specific response codes 9, 10 and 14 of a command 36 reply and defers every
 * other code to ResponseStatus; HartCommonCmdsDevice.Command36 builds it from the reply status
 * bytes.
 */
using CommonHartCmd.UniversalCommands;
/******************************************************************
* Class definition of send command 36
* ****************************************************************/
namespace CommonHartCmd.CommonPracticeCommands
{
    public class Command36Status : ResponseStatus
    {
        public Command36Status(byte[] buffer) : base(buffer) { }

        protected override string CommandStateName()
        {
            switch (this.CommandResponse)
            {
                case 9:
                    {
                        return "Setting Fixed Current Output Not Implemented";
                    }
                case 10:
                    {
                        return "Not In Fixed Current Mode";
                    }
                // Code 14 has the same text as in Command35Status, while Command37Status gives
                // code 14 a different text, so each command keeps its own table.
                case 14:
                    {
                        return "Value Not In The Sensor Limit";
                    }
            }

            return base.CommandStateName();
        }
    }
}
