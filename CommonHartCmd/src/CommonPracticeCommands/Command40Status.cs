/*
 * Gives response code 11 of a command 40 reply its own text and sends every other code to
 * ResponseStatus; HartCommonCmdsDevice.Command40 creates it after asking the device to enter or
 * leave fixed current mode.
 */
using CommonHartCmd.UniversalCommands;
/***********************************************************
* Class definition of send command 40
**********************************************************/
namespace CommonHartCmd.CommonPracticeCommands
{
    public class Command40Status : ResponseStatus
    {
        public Command40Status(byte[] buffer) : base(buffer) { }

        protected override string CommandStateName()
        {
            switch (this.CommandResponse)
            {
                case 11:
                    {
                        return "Multi Sensor Transmitters Or Snesor Not Supported";
                    }
            }
            return base.CommandStateName();
        }
    }
}
