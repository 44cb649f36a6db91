namespace CommonHartCmd.UniversalCommands
{
    using System;
    using CommonHartCmd.HartFrames;

    /// <summary>
    /// An implementation of the HartUinversalCommands interface, for a device.
    /// </summary>
    public class HartUniversalCmdsDevice : IHartUniversalCommands
    {
        #region Fields which cached from a last command

        /// <summary>
        /// Pooling address
        /// </summary>
        protected byte poolingAddress;

        /// <summary>
        /// 0, Manufacturer identification code.
        /// </summary>
        protected byte manufacturerIdCode;

        /// <summary>
        /// 0, Manufacturer device type code.
        /// </summary>
        protected byte manufacuterDeviceTypeCode;

        /// <summary>
        /// 0, Number of preambles.
        /// </summary>
        protected byte numberOfPreambles;

        /// <summary>
        /// 0, Universal command revision.
        /// </summary>
        protected byte universalCommandRevision;

        /// <summary>
        /// 0, Transmitter specific command revision.
        /// </summary>
        protected byte transmitterSpecCmdRev;

        /// <summary>
        /// 0, Software revision 
        /// </summary>
        protected byte softwareRevision;

        /// <summary>
        /// 0, Hardware and signaling, physical layer revision
        /// </summary>
        protected byte hardwareRevision;

        /// <summary>
        /// 0, Device function flags.
        /// </summary>
        protected byte deviceFunctionFlags;

        /// <summary>
        /// 0, Device id number.
        /// </summary>
        protected int deviceIdNumber;

        /// <summary>
        /// 1, 3 and 15, PV unit code.
        /// </summary>
        internal UnitsCodes pvUnitsCode;

        /// <summary>
        /// 1 and 3, PV value.
        /// </summary>
        private float primaryVariable;

        /// <summary>
        /// 2 and 3, Loop current.
        /// </summary>
        protected float current;

        /// <summary>
        /// 2, PV % of range.
        /// </summary>
        private float percentRange;

        /// <summary>
        /// 3, SV unit code.
        /// </summary>
        private UnitsCodes svUnitsCode;

        /// <summary>
        /// 3, SV valie.
        /// </summary>
        private float secondaryVariable;

        /// <summary>
        /// TV unit code.
        /// </summary>
        private UnitsCodes tvUnitsCode;

        /// <summary>
        /// TV value.
        /// </summary>
        private float thirdVariable;

        /// <summary>
        /// FV unit code.
        /// </summary>
        private UnitsCodes fvUnitsCode;

        /// <summary>
        /// FV value.
        /// </summary>
        private float fourthVariable;

        /// <summary>
        /// 12, Message.
        /// </summary>
        private PackedAscii message;

        /// <summary>
        /// 13, Tag.
        /// </summary>
        private PackedAscii tag;

        /// <summary>
        /// 13, Descriptor.
        /// </summary>
        private PackedAscii descriptor;

        /// <summary>
        /// 13, Date.
        /// </summary>
        private DateTime date;

        /// <summary>
        /// 14, Sensor serial number.
        /// </summary>
        protected int sensorSerialNumber;

        /// <summary>
        /// 14, Upper sensor limit.
        /// </summary>
        private float upperSensorLimit;

        /// <summary>
        /// 14, Lower sensor limit.
        /// </summary>
        private float lowerSensorLimit;

        /// <summary>
        /// 14, Minimum span.
        /// </summary>
        private float minimumSpan;

        /// <summary>
        /// 14, Sensor limits and minimum span unit code.
        /// </summary>
        private UnitsCodes sensorUnitsCode;

        /// <summary>
        /// 15, Alarm selection code.
        /// </summary>
        private byte alarmSelCode;

        /// <summary>
        /// 15, Transfer function code.
        /// </summary>
        protected TransferFunctionCodes transferFunctionCode;

        /// <summary>
        /// 15, Upper range value.
        /// </summary>
        protected float upperRangeValue;

        /// <summary>
        /// 15, Lower range value.
        /// </summary>
        protected float lowerRangeValue;

        /// <summary>
        /// 15, Damping Value.
        /// </summary>
        protected float dampingValue;

        /// <summary>
        /// 15, Write protect code.
        /// </summary>
        protected byte writeProtectCode;

        /// <summary>
        /// Private label distributer code
        /// </summary>
        private byte privateLabelDistrCode;        

        /// <summary>
        /// 16, Final assembly number.
        /// </summary>
        private uint finalAssemblyNumber;

        /// <summary>
        /// Status of the last reply.
        /// </summary>
        protected ResponseStatus status = new ResponseStatus();

        #endregion

        #region Constructors of class

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonHartCmd.UniversalCommands.HartUniversalCmdsDevice"/> class.
        /// </summary>
        public HartUniversalCmdsDevice()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the status of the last reply.
        /// </summary>
        public ResponseStatus Status
        {
            get { return this.status; }
        }

        /// <summary>
        /// Gets the long address of the device.
        /// </summary>
        public byte[] Address
        {
            get
            {
                // The long address is five bytes: the manufacturer id, the device type, then the
                // low three bytes of the id number, highest first.
                byte[] address = new byte[5];
                address[0] = this.ManufacturerIdentificationCode;
                address[1] = this.ManufacturerDeviceTypeCode;
                // BitConverter follows machine byte order, so idBytes[0] is the lowest byte only
                // on little-endian hardware; the top byte is dropped. For example, id 0x00123456
                // gives 12 34 56.
                byte[] idBytes = BitConverter.GetBytes(this.DeviceIdNumber);
                address[2] = idBytes[2];
                address[3] = idBytes[1];
                address[4] = idBytes[0];
                return address;
            }
        }

        /// <summary>
        /// Gets the polling address.
        /// </summary>
        public byte PollingAddress
        {
            get { return this.poolingAddress; }
        }

        /// <summary>
        /// Gets the manufacturer identification code.
        /// </summary>
        public byte ManufacturerIdentificationCode
        {
            get { return this.manufacturerIdCode; }
        }

        /// <summary>
        /// Gets the manufacturer device type code.
        /// </summary>
        public byte ManufacturerDeviceTypeCode
        {
            get { return this.manufacuterDeviceTypeCode; }
        }

        /// <summary>
        /// Gets the number of preambles.
        /// </summary>
        public byte NumberOfPreambles
        {
            get { return this.numberOfPreambles; }
        }

        /// <summary>
        /// Gets the universal command revision.
        /// </summary>
        public byte UniversalCommandRevision
        {
            get { return this.universalCommandRevision; }
        }

        /// <summary>
        /// Gets the transmitter specific command revision.
        /// </summary>
        public byte TransmitterSpecificCmdRevision
        {
            get { return this.transmitterSpecCmdRev; }
        }

        /// <summary>
        /// Gets the software revision.
        /// </summary>
        public byte SoftwareRevision
        {
            get { return this.softwareRevision; }
        }

        /// <summary>
        /// Gets the hardware revision.
        /// </summary>
        public byte HardwareRevision
        {
            get { return this.hardwareRevision; }
        }

        /// <summary>
        /// Gets the device function flags.
        /// </summary>
        public byte DeviceFunctionFlags
        {
            get { return this.deviceFunctionFlags; }
        }

        /// <summary>
        /// Gets the device id number.
        /// </summary>
        public int DeviceIdNumber
        {
            get { return this.deviceIdNumber; }
        }

        /// <summary>
        /// Gets the PV unit code.
        /// </summary>
        public UnitsCodes PVUnitsCode
        {
            get { return this.pvUnitsCode; }
        }

        /// <summary>
        /// Gets the PV value.
        /// </summary>
        public float PrimaryVariable
        {
            get { return this.primaryVariable; }
        }

        /// <summary>
        /// Gets the loop current.
        /// </summary>
        public float Current
        {
            get { return this.current; }
        }

        /// <summary>
        /// Gets the PV % of range.
        /// </summary>
        public float PercentOfRange
        {
            get { return this.percentRange; }
        }

        /// <summary>
        /// Gets the SV unit code.
        /// </summary>
        public UnitsCodes SVUnitsCode
        {
            get { return this.svUnitsCode; }
        }

        /// <summary>
        /// Gets the SV value.
        /// </summary>
        public float SecondVariable
        {
            get { return this.secondaryVariable; }
        }

        /// <summary>
        /// Gets the TV unit code.
        /// </summary>
        public UnitsCodes TVUnitsCode
        {
            get { return this.tvUnitsCode; }
        }

        /// <summary>
        /// Gets the TV value.
        /// </summary>
        public float ThirdVariable
        {
            get { return this.thirdVariable; }
        }

        /// <summary>
        /// Gets the FV unit code.
        /// </summary>
        public UnitsCodes FVUnitsCode
        {
            get { return this.fvUnitsCode; }
        }

        /// <summary>
        /// Gets the FV value.
        /// </summary>
        public float FourthVariable
        {
            get { return this.fourthVariable; }
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        public PackedAscii Message
        {
            get { return this.message; }
        }

        /// <summary>
        /// Gets the tag.
        /// </summary>
        public PackedAscii Tag
        {
            get { return this.tag; }
        }

        /// <summary>
        /// Gets the descriptor.
        /// </summary>
        public PackedAscii Descriptor
        {
            get { return this.descriptor; }
        }

        /// <summary>
        /// Gets the date.
        /// </summary>
        public DateTime Date
        {
            get { return this.date; }
        }

        /// <summary>
        /// Gets the sensor serial number.
        /// </summary>
        public int SensorSerialNumber
        {
            get { return this.sensorSerialNumber; }
        }

        /// <summary>
        /// Gets the upper sensor limit.
        /// </summary>
        public float UpperSensorLimit
        {
            get { return this.upperSensorLimit; }
        }

        /// <summary>
        /// Gets the lower sensor limit.
        /// </summary>
        public float LowerSensorLimit
        {
            get { return this.lowerSensorLimit; }
        }

        /// <summary>
        /// Gets the minimum span.
        /// </summary>
        public float MinimumSpan
        {
            get { return this.minimumSpan; }
        }

        /// <summary>
        /// Gets the sensor limits and minimum span unit code.
        /// </summary>
        public UnitsCodes SensorLimitUnitsCode
        {
            get { return this.sensorUnitsCode; }
        }

        /// <summary>
        /// Gets the alarm selection code.
        /// </summary>
        public byte AlarmSelectCode
        {
            get { return this.alarmSelCode; }
        }

        /// <summary>
        /// Gets the transfer function code.
        /// </summary>
        public TransferFunctionCodes TransferFunctionCode
        {
            get { return this.transferFunctionCode; }
        }

        /// <summary>
        /// Gets the upper range value.
        /// </summary>
        public float UpperRangeValue
        {
            get { return this.upperRangeValue; }
        }

        /// <summary>
        /// Gets the lower range value.
        /// </summary>
        public float LowerRangeValue
        {
            get { return this.lowerRangeValue; }
        }

        /// <summary>
        /// Gets the damping value.
        /// </summary>
        public float DampingValue
        {
            get { return this.dampingValue; }
        }

        /// <summary>
        /// Gets the write protect code.
        /// </summary>
        public byte WriteProtectCode
        {
            get { return this.writeProtectCode; }
        }

        /// <summary>
        /// Gets the private label distributor code.
        /// </summary>
        public byte PrivateLabelDistributorCode
        {
            get { return this.privateLabelDistrCode; }
        }

        /// <summary>
        /// Gets the final assembly number.
        /// </summary>
        public uint FinalAssemblyNumber
        {
            get { return this.finalAssemblyNumber; }
        }

        #endregion

        #region IHartUniversalCommands Members

        /// <summary>
        /// 0, Read Unique Identifier (Command #0).
        /// </summary>
        public bool Command0(IHartModemDriver port, byte poolAddr)
        {
            // Command 0 goes in a short frame because the long address is not known until this
            // reply has been read.
            ShortFrame shortFrame = new ShortFrame();
            shortFrame.Address = poolAddr;
            // The reply buffer has a fixed size; a reply longer than 40 bytes cannot be held in
            // full.
            byte[] buffer = new byte[40];
            int length;
            if (port.SendFrame(shortFrame.Buffer, shortFrame.Length, buffer, out length) == true)
            {
                ShortReplyFrame shortReply;
                if (ShortReplyFrame.TryParse(buffer, out shortReply) == false)
                    return false;
                this.status = new ResponseStatus(shortReply.Status);
                byte[] data = shortReply.Data;
                // Fields are cached only when all twelve identity bytes are present. A shorter
                // reply still updates Status but returns false, and the cached long address is
                // left as it was.
                if (data.Length >= 12)
                {
                    this.manufacturerIdCode = data[1];
                    this.manufacuterDeviceTypeCode = data[2];
                    this.numberOfPreambles = data[3];
                    this.universalCommandRevision = data[4];
                    this.transmitterSpecCmdRev = data[5];
                    this.softwareRevision = data[6];
                    this.hardwareRevision = data[7];
                    this.deviceFunctionFlags = data[8];
                    // The three id bytes arrive highest first and are reversed into a
                    // little-endian int with a zero top byte, so the result is always between 0
                    // and 0xFFFFFF.
                    byte[] bytes = new byte[4];
                    bytes[2] = data[9];
                    bytes[1] = data[10];
                    bytes[0] = data[11];
                    this.deviceIdNumber = BitConverter.ToInt32(bytes, 0);
                    // The polling address is stored only after a full identity reply, so
                    // PollingAddress always matches the cached long address.
                    this.poolingAddress = poolAddr;
                    return true;
                }
            }
            return false;
        }        

        /// <summary>
        /// 1, Read Primary Variable (Command #1).
        /// </summary>
        public bool Command1(IHartModemDriver port)
        {
            // Every long-frame command builds its address from the fields cached by Command0.
            // Without a successful Command0 first, the frame carries an all-zero address and no
            // preamble count.
            LongFrame longFrame = new LongFrame(this.NumberOfPreambles);
            longFrame.Address = this.Address;
            longFrame.Command = 1;
            byte[] buffer = new byte[48];
            int length;
            if (port.SendFrame(longFrame.Buffer, longFrame.Length, buffer, out length) == true)
            {
                LongReplyFrame longReply;
                if (LongReplyFrame.TryParse(buffer, out longReply) == false)
                    return false;
                this.status = new ResponseStatus(longReply.Status);
                byte[] data = longReply.Data;
                // A reply that is too short still returns true and replaces Status, but it leaves
                // the cached values from earlier calls in place.
                if (data.Length >= 5)
                {
                    this.pvUnitsCode = (UnitsCodes)data[0];
                    this.primaryVariable = Converters.GetFloat(data, 1);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 2, Read Loop Current and Percent of Range (Command #2).
        /// </summary>
        public bool Command2(IHartModemDriver port)
        {
            LongFrame longFrame = new LongFrame(this.NumberOfPreambles);
            longFrame.Address = this.Address;
            longFrame.Command = 2;
            byte[] buffer = new byte[48];
            int length;
            if (port.SendFrame(longFrame.Buffer, longFrame.Length, buffer, out length) == true)
            {
                LongReplyFrame longReply;
                if (LongReplyFrame.TryParse(buffer, out longReply) == false)
                    return false;
                this.status = new ResponseStatus(longReply.Status);
                byte[] data = longReply.Data;
                // Loop current is in bytes 0 to 3 and percent of range in bytes 4 to 7.
                if (data.Length >= 8)
                {
                    this.current = Converters.GetFloat(data, 0);
                    this.percentRange = Converters.GetFloat(data, 4);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 3, Read Dynamic Variables and Loop Current (Command #3).
        /// </summary>
        public bool Command3(IHartModemDriver port)
        {
            LongFrame longFrame = new LongFrame(this.NumberOfPreambles);
            longFrame.Address = this.Address;
            longFrame.Command = 3;
            byte[] buffer = new byte[64];
            int length;
            if (port.SendFrame(longFrame.Buffer, longFrame.Length, buffer, out length) == true)
            {
                LongReplyFrame longReply;
                if (LongReplyFrame.TryParse(buffer, out longReply) == false)
                    return false;
                this.status = new ResponseStatus(longReply.Status);
                byte[] data = longReply.Data;
                // Four groups of a unit byte followed by a float come after the current, at
                // offsets 4, 9, 14 and 19, which uses 24 bytes. Command3 overwrites the PV unit
                // and value that Command1 also sets.
                if (data.Length >= 24)
                {
                    this.current = Converters.GetFloat(data, 0);
                    this.pvUnitsCode = (UnitsCodes)data[4];
                    this.primaryVariable = Converters.GetFloat(data, 5);
                    this.svUnitsCode = (UnitsCodes)data[9];
                    this.secondaryVariable = Converters.GetFloat(data, 10);
                    this.tvUnitsCode = (UnitsCodes)data[14];
                    this.thirdVariable = Converters.GetFloat(data, 15);
                    this.fvUnitsCode = (UnitsCodes)data[19];
                    this.fourthVariable = Converters.GetFloat(data, 20);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 6, Write Polling Address (Command #6).
        /// </summary>
        public bool Command6(IHartModemDriver port, byte poolAddr)
        {
            LongFrame longFrame = new LongFrame(this.NumberOfPreambles);
            longFrame.Address = this.Address;
            longFrame.Command = 6;

            // The single data byte is the requested polling address. The cached address is taken
            // from the device's echo, not from the argument.
            longFrame.Data = new byte[1];
            longFrame.Data[0] = poolAddr;
            byte[] buffer = new byte[32];
            int length;
            if (port.SendFrame(longFrame.Buffer, longFrame.Length, buffer, out length) == true)
            {
                LongReplyFrame longReply;
                if (LongReplyFrame.TryParse(buffer, out longReply) == false)
                    return false;
                this.status = new ResponseStatus(longReply.Status);
                if (longReply.Data.Length >= 1)
                {
                    this.poolingAddress = longReply.Data[0];
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 12, Read Message (Command #12).
        /// </summary>
        public bool Command12(IHartModemDriver port)
        {
            LongFrame longFrame = new LongFrame(this.NumberOfPreambles);
            longFrame.Address = this.Address;
            longFrame.Command = 12;
            byte[] buffer = new byte[64];
            int length;
            if (port.SendFrame(longFrame.Buffer, longFrame.Length, buffer, out length) == true)
            {
                LongReplyFrame longReply;
                if (LongReplyFrame.TryParse(buffer, out longReply) == false)
                    return false;
                this.status = new ResponseStatus(longReply.Status);
                // The whole data block of at least 24 bytes is kept as the packed message, so any
                // extra bytes stay in it too.
                if (longReply.Data.Length >= 24)
                {
                    this.message = new PackedAscii(longReply.Data);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 13, Read Tag, Descriptor, Date (Command #13).
        /// </summary>
        public bool Command13(IHartModemDriver port)
        {
            LongFrame longFrame = new LongFrame(this.NumberOfPreambles);
            longFrame.Address = this.Address;
            longFrame.Command = 13;
            byte[] buffer = new byte[56];
            int length;
            if (port.SendFrame(longFrame.Buffer, longFrame.Length, buffer, out length) == true)
            {
                LongReplyFrame longReply;
                if (LongReplyFrame.TryParse(buffer, out longReply) == false)
                    return false;
                this.status = new ResponseStatus(longReply.Status);
                if (longReply.Data.Length >= 21)
                {
                    // Bytes 0 to 5 hold the packed tag (8 characters), bytes 6 to 17 the packed
                    // descriptor (16 characters), and bytes 18 to 20 the day, month and year minus
                    // 1900.
                    this.tag = new PackedAscii(longReply.Data, 0, 6);
                    this.descriptor = new PackedAscii(longReply.Data, 6, 12);
                    try
                    {
                        // A day or month of zero, or any impossible date, makes DateTime throw.
                        // That becomes a HartException after Status has already been replaced.
                        this.date = new DateTime(longReply.Data[20] + 1900,
                                                    longReply.Data[19],
                                                    longReply.Data[18]);
                    }
                    catch (System.ArgumentOutOfRangeException e)
                    {
                        throw new HartException("Invalid value of a date in the HART reply packet on command 13", e);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 14, Read Primary Variable Sensor Information (Command #14).
        /// </summary>
        public bool Command14(IHartModemDriver port)
        {
            LongFrame longFrame = new LongFrame(this.NumberOfPreambles);
            longFrame.Address = this.Address;
            longFrame.Command = 14;
            byte[] buffer = new byte[64];
            int length;
            if (port.SendFrame(longFrame.Buffer, longFrame.Length, buffer, out length) == true)
            {
                LongReplyFrame longReply;
                if (LongReplyFrame.TryParse(buffer, out longReply) == false)
                    return false;
                this.status = new ResponseStatus(longReply.Status);
                byte[] data = longReply.Data;
                if (data.Length >= 16)
                {
                    // The 24-bit sensor serial number is put together the same way as the device
                    // id.
                    byte[] bytes = new byte[4];
                    bytes[2] = data[0];
                    bytes[1] = data[1];
                    bytes[0] = data[2];
                    this.sensorSerialNumber = BitConverter.ToInt32(bytes, 0);
                    this.sensorUnitsCode = (UnitsCodes)data[3];
                    this.upperSensorLimit = Converters.GetFloat(data, 4);
                    this.lowerSensorLimit = Converters.GetFloat(data, 8);
                    this.minimumSpan = Converters.GetFloat(data, 12);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 15, Read Primary Variable Output Information (Command #15).
        /// </summary>
        public bool Command15(IHartModemDriver port)
        {
            LongFrame longFrame = new LongFrame(this.NumberOfPreambles);
            longFrame.Address = this.Address;
            longFrame.Command = 15;
            byte[] buffer = new byte[64];
            int length;
            if (port.SendFrame(longFrame.Buffer, longFrame.Length, buffer, out length) == true)
            {
                LongReplyFrame longReply;
                if (LongReplyFrame.TryParse(buffer, out longReply) == false)
                    return false;
                this.status = new ResponseStatus(longReply.Status);
                byte[] data = longReply.Data;
                if (data.Length >= 17)
                {
                    this.alarmSelCode = data[0];
                    this.transferFunctionCode = (TransferFunctionCodes)data[1];
                    // Command15 also overwrites the cached PV unit code.
                    this.pvUnitsCode = (UnitsCodes)data[2];
                    this.upperRangeValue = Converters.GetFloat(data, 3);
                    this.lowerRangeValue = Converters.GetFloat(data, 7);
                    this.dampingValue = Converters.GetFloat(data, 11);
                    this.writeProtectCode = data[15];
                    // Private label distributor code
                    this.privateLabelDistrCode = data[16];
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 16, Read Final Assembly Number (Command #16).
        /// </summary>
        public bool Command16(IHartModemDriver port)
        {
            LongFrame longFrame = new LongFrame(this.NumberOfPreambles);
            longFrame.Address = this.Address;
            longFrame.Command = 16;
            byte[] buffer = new byte[56];
            int length;
            if (port.SendFrame(longFrame.Buffer, longFrame.Length, buffer, out length) == true)
            {
                LongReplyFrame longReply;
                if (LongReplyFrame.TryParse(buffer, out longReply) == false)
                    return false;
                this.status = new ResponseStatus(longReply.Status);
                if (longReply.Data.Length >= 3)
                {
                    byte[] bytes = new byte[4];
                    // The top byte is set to zero so the 24-bit value converts to a uint between 0
                    // and 16777215.
                    bytes[3] = 0;
                    bytes[2] = longReply.Data[0];
                    bytes[1] = longReply.Data[1];
                    bytes[0] = longReply.Data[2];
                    this.finalAssemblyNumber = BitConverter.ToUInt32(bytes, 0);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 17, Write Message (Command #17).
        /// </summary>
        public bool Command17(IHartModemDriver port, PackedAscii message)
        {
            LongFrame longFrame = new LongFrame(this.NumberOfPreambles);
            longFrame.Address = this.Address;
            longFrame.Command = 17;
            // The message buffer is sent as given, so its length sets the data length. Its size is
            // not checked here.
            longFrame.Data = message.Buffer;
            byte[] buffer = new byte[64];
            int length;
            if (port.SendFrame(longFrame.Buffer, longFrame.Length, buffer, out length) == true)
            {
                LongReplyFrame longReply;
                if (LongReplyFrame.TryParse(buffer, out longReply) == false)
                    return false;
                this.status = new ResponseStatus(longReply.Status);
                if (longReply.Data.Length >= 24)
                {
                    this.message = new PackedAscii(longReply.Data);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 18, Write Tag, Descriptor, Date (Command #18).
        /// </summary>
        public bool Command18(IHartModemDriver port, PackedAscii tag, PackedAscii descriptor, DateTime date)
        {
            LongFrame longFrame = new LongFrame(this.NumberOfPreambles);
            longFrame.Address = this.Address;
            longFrame.Command = 18;

            // The layout matches what Command13 reads. The tag must be 6 packed bytes and the
            // descriptor 12, otherwise CopyTo throws or the two overlap.
            longFrame.Data = new byte[21];

            tag.Buffer.CopyTo(longFrame.Data, 0);
            descriptor.Buffer.CopyTo(longFrame.Data, 6);
            longFrame.Data[18] = (byte)(date.Day);
            longFrame.Data[19] = (byte)(date.Month);
            // Only years from 1900 to 2155 fit into the year byte; other years wrap when cast.
            longFrame.Data[20] = (byte)(date.Year - 1900);
            byte[] buffer = new byte[56];
            int length;
            if (port.SendFrame(longFrame.Buffer, longFrame.Length, buffer, out length) == true)
            {
                LongReplyFrame longReply;
                if (LongReplyFrame.TryParse(buffer, out longReply) == false)
                    return false;
                this.status = new ResponseStatus(longReply.Status);
                // The arguments are cached whenever the reply has any data at all; the echoed
                // values are not compared with them.
                if (longReply.Data.Length > 0)
                {
                    this.tag = tag;
                    this.descriptor = descriptor;
                    this.date = date;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 19, Write Final Assembly Number (Command #19).
        /// </summary>
        public bool Command19(IHartModemDriver port, uint finalAssemblyNumber)
        {
            LongFrame longFrame = new LongFrame(this.NumberOfPreambles);
            longFrame.Address = this.Address;
            longFrame.Command = 19;
            longFrame.Data = new byte[3];
            // Only the low three bytes are sent, highest first, so values above 0xFFFFFF lose
            // their top byte.
            byte[] bytes = BitConverter.GetBytes(finalAssemblyNumber);
            longFrame.Data[0] = bytes[2];
            longFrame.Data[1] = bytes[1];
            longFrame.Data[2] = bytes[0];
            byte[] buffer = new byte[56];
            int length;
            if (port.SendFrame(longFrame.Buffer, longFrame.Length, buffer, out length) == true)
            {
                LongReplyFrame longReply;
                if (LongReplyFrame.TryParse(buffer, out longReply) == false)
                    return false;
                this.status = new ResponseStatus(longReply.Status);
                if (longReply.Data.Length >= 3)
                {
                    byte[] data = new byte[4];
                    data[3] = 0;
                    data[2] = longReply.Data[0];
                    data[1] = longReply.Data[1];
                    data[0] = longReply.Data[2];
                    this.finalAssemblyNumber = BitConverter.ToUInt32(data, 0);
                }
                return true;
            }
            return false;
        }

        #endregion
    }
}
