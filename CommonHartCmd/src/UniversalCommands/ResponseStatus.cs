namespace CommonHartCmd.UniversalCommands
{
    using System.Text;

    /// <summary>
    /// The class represents two status bytes of the reply packet of the HART protocol.
    /// </summary>
    public class ResponseStatus
    {
        #region Fields and constructors of class

        /// <summary>
        /// Response Code, Communications error summary.
        /// </summary>
        protected CommunicationsErrorSummaryFlags communicationsError;

        /// <summary>
        /// Response Code, Command response / Error Code.
        /// </summary>
        protected byte commandStatus;

        /// <summary>
        /// Response Code, Field Device Status.
        /// </summary>
        protected FieldDeviceStatusFlags fieldDeviceStatus;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonHartCmd.UniversalCommands.ResponseStatus"/> class.
        /// </summary>
        public ResponseStatus()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonHartCmd.UniversalCommands.ResponseStatus"/> class.
        /// </summary>
        /// <param name="first">The first byte of the both status bytes.</param>
        /// <param name="second">The second byte of the both status bytes.</param>
        public ResponseStatus(byte first, byte second)
        {
            // When the top bit is set, the first byte is a communications error summary made of
            // the low 7 bits, and the command response is set to 0. Otherwise the byte is the
            // command response itself.
            if ((first & 0x80) == 0x80)
            {
                this.communicationsError = (CommunicationsErrorSummaryFlags)(first & 0x7F);
                this.commandStatus = 0;
            }
            else
            {
                this.communicationsError = CommunicationsErrorSummaryFlags.None;
                this.commandStatus = first;
            }
            this.fieldDeviceStatus = (FieldDeviceStatusFlags)second;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonHartCmd.UniversalCommands.ResponseStatus"/> class.
        /// </summary>
        /// <param name="buffer">An array of bytes in which status bytes are contained.</param>
        /// <param name="index">Starting index of the first byte.</param>
        public ResponseStatus(byte[] buffer, int index)
        {
            if ((buffer[index] & 0x80) == 0x80)
            {
                this.communicationsError = (CommunicationsErrorSummaryFlags)(buffer[index] & 0x7F);
                this.commandStatus = 0;
            }
            else
            {
                this.communicationsError = CommunicationsErrorSummaryFlags.None;
                this.commandStatus = buffer[index];
            }
            this.fieldDeviceStatus = (FieldDeviceStatusFlags)buffer[index + 1];
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonHartCmd.UniversalCommands.ResponseStatus"/> class.
        /// </summary>
        /// <param name="buffer">An array of bytes which starts with the both status bytes.</param>
        public ResponseStatus(byte[] buffer)
        {
            if ((buffer[0] & 0x80) == 0x80)
            {
                this.communicationsError = (CommunicationsErrorSummaryFlags)(buffer[0] & 0x7F);
                this.commandStatus = 0;
            }
            else
            {
                this.communicationsError = CommunicationsErrorSummaryFlags.None;
                this.commandStatus = buffer[0];
            }
            this.fieldDeviceStatus = (FieldDeviceStatusFlags)buffer[1];
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the type of the communications error.
        /// </summary>
        public CommunicationsErrorSummaryFlags CommunicationsError
        {
            get { return this.communicationsError; }
        }

        /// <summary>
        /// Gets the command response / error code.
        /// </summary>
        public byte CommandResponse
        {
            get { return this.commandStatus; }
        }

        /// <summary>
        /// Gets the field device status.
        /// </summary>
        public FieldDeviceStatusFlags FieldDeviceStatus
        {
            get { return this.fieldDeviceStatus; }
        }

        /// <summary>
        /// Gets a value indicating whether complete a command is correctly, but with some warning.
        /// </summary>
        /// <value><c>true</c> if is warning; otherwise, <c>false</c>.</value>
        public bool IsWarning
        {
            get
            {
                // Response codes that count as warnings. 0 falls outside both this check and
                // IsError, so it is neither.
                return
                    ((this.commandStatus >= 24) && (this.commandStatus <= 27)) ||
                    ((this.commandStatus >= 96) && (this.commandStatus <= 111)) ||
                    (this.commandStatus == 8) || (this.commandStatus == 14) ||
                    (this.commandStatus == 30) || (this.commandStatus == 31) ||
                    (this.commandStatus >= 112) && (this.commandStatus <= 127);
            }
        }

        /// <summary>
        /// Gets a value indicating whether is error of command execution.
        /// </summary>
        public bool IsError
        {
            get
            {
                // A communications error and the ranges below count as errors. Codes 96 and above
                // are not included, so NoError is true for every warning code.
                return
                    (this.communicationsError != CommunicationsErrorSummaryFlags.None) ||
                    ((this.commandStatus > 0) && (this.commandStatus <= 7)) ||
                    ((this.commandStatus >= 16) && (this.commandStatus <= 23)) ||
                    ((this.commandStatus >= 32) && (this.commandStatus <= 64)) ||
                    ((this.commandStatus >= 9) && (this.commandStatus <= 13)) ||
                    (this.commandStatus == 15) || (this.commandStatus == 28) || (this.commandStatus == 29) ||
                    ((this.commandStatus >= 65) && (this.commandStatus <= 95));
            }
        }

        /// <summary>
        /// Gets a value indicating whether command process is good.
        /// </summary>
        public bool NoError
        {
            get { return !IsError; }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Gets a name of the state of the command execution.
        /// </summary>
        protected virtual string CommandStateName()
        {
            switch (this.CommandResponse)
            {
                case 0: return "No command-specific errors";
                case 2: return "In write-protect mode";
                case 3: return "Update failure, corrupted configuration data, verification failure";
                case 4: return "Set to nearest possible value. Function used to set lower range value, upper range value or sensor limit";
                case 5: return "Not in proper Load Mode";
                case 6: return "Request denied";
                case 7: return "In multi-drop mode";
                case 8: return "Update failure, not saved.  Function saved a variable in device memory but did not save it in non-volatile memory";
                case 16: return "Access restricted";
                case 32: return "Busy";
                case 64: return "Device busy";
                default: return string.Format("Command-specific errors of unknown code ({0})", this.CommandResponse);
            }
        }

        /// <summary>
        /// Gets a string of the names of the bits of the field device status byte.
        /// </summary>
        protected virtual string FieldDeviceStateName()
        {
            StringBuilder states = new StringBuilder();
            // Each set bit adds its own line, and the trailing line break is trimmed off the end.
            if ((this.fieldDeviceStatus & FieldDeviceStatusFlags.FieldDeviceMalfunction) != 0)
                states.AppendLine("Device malfunction (Is set to 1 when the value the device is reporting to HART is unknown or unreliable)");
            if ((this.fieldDeviceStatus & FieldDeviceStatusFlags.ConfigurationChanged) != 0)
                states.AppendLine("Configuration change was made but not yet flagged as Configuration Changed");
            if ((this.fieldDeviceStatus & FieldDeviceStatusFlags.ColdStart) != 0)
                states.AppendLine("Power up has occurred");
            if ((this.fieldDeviceStatus & FieldDeviceStatusFlags.MoreStatusAvailable) != 0)
                states.AppendLine("More status available");
            if ((this.fieldDeviceStatus & FieldDeviceStatusFlags.PrimaryVariableAnalogOutputSaturated) != 0)
                states.AppendLine("Analog channel saturated");
            if ((this.fieldDeviceStatus & FieldDeviceStatusFlags.PrimaryVariableAnalogOutputFixed) != 0)
                states.AppendLine("Loop current fixed");
            if ((this.fieldDeviceStatus & FieldDeviceStatusFlags.PrimaryVariableOutOfLimits) != 0)
                states.AppendLine("The primary variable or primary variable analog output is outside its operating limits");
            return states.ToString().TrimEnd('\r', '\n');
        }

        /// <summary>
        /// Gets a string of the name of the status.
        /// </summary>
        public override string ToString()
        {
            // A communications error takes priority. When there is none, the command response
            // name is followed by the field device status, one line a set bit.
            if (this.communicationsError != CommunicationsErrorSummaryFlags.None)
                return this.communicationsError.ToString();
            else
                return string.Format("{0}:\r\n{1}", this.CommandStateName(), this.FieldDeviceStateName());
        }
        #endregion
    }
}
