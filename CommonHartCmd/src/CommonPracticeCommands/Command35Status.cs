/*
 * Turns the response code of a command 35 reply, which writes a units code plus upper and lower
 * range values, into text for codes 9 to 14. HartCommonCmdsDevice.Command35 creates it from the
 * reply status bytes, and codes outside that set get the base ResponseStatus name.
 */
using System;
using CommonHartCmd.UniversalCommands;
/**************************************************************
* Class definition of send command 35
*************************************************************/
namespace CommonHartCmd.CommonPracticeCommands
{
    public class Command35Status : ResponseStatus
    {
        public Command35Status(byte[] buffer) : base(buffer) { }

        protected override string CommandStateName()
        {
            switch (this.CommandResponse)
            {
                case 9:
                    {
                        return "Unsupported Sensor Units";
                    }
                case 10:
                    {
                        return "Upper Range Value To High";
                    }
                case 11:
                    {
                        return "Lower Range Value For High";
                    }
                case 12:
                    {
                        return "Span Too Small";
                    }
                case 13:
                    {
                        return "Unit Not Same For Sensors";
                    }
                case 14:
                    {
                        return "Value Not In The Sensor Limit";
                    }
            }

            // Any code the switch does not return for, such as 8 or 15, falls through to the
            // shared lookup in ResponseStatus.
            return base.CommandStateName();
        }
    }
}
