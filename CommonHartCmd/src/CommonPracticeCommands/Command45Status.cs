/*
 * Names response codes 9 to 11 for replies to the output trim commands; HartCommonCmdsDevice uses
 * this one class for both Command45 and Command46, and any other code goes to ResponseStatus.
 */
using System;
using CommonHartCmd.UniversalCommands;

namespace CommonHartCmd.CommonPracticeCommands
{
    public class Command45Status : ResponseStatus
    {
        public Command45Status(byte[] buffer) : base(buffer) { }

        protected override string CommandStateName()
        {
            switch (this.CommandResponse)
            {
                case 9:
                    {
                        return "output Current Not Within 2% Of Output Cell Range";    
                    }
                case 10:
                    {
                        return "Output Current Not Within 2% Of Output Cell Range";    
                    }
                case 11:
                    {
                        return "Multi Sensor Transmitters Or Snesor Not Supported"; 
                    }
            }
            return base.CommandStateName();
        }
    }
}
