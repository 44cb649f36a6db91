/*
 * Names response codes 9, 10 and 14 for a command 37 reply and passes other codes to
 * ResponseStatus; HartCommonCmdsDevice.Command37 builds it from the reply status bytes.
 */
using CommonHartCmd.UniversalCommands;
/*************************************************************
* Class definition of send command 37
************************************************************/
namespace CommonHartCmd.CommonPracticeCommands
{
    public class Command37Status : ResponseStatus
    {
        public Command37Status(byte[] buffer) : base(buffer) { }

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
                // Same code number as the sensor-limit text in Command36Status, but here it names
                // a different condition.
                case 14:
                    {
                        return "Select Variables Not Allowed";
                    }
            }

            return base.CommandStateName();
        }
    }
}
