/*
 * Sends device-specific HART commands to one transmitter and keeps the decoded reply values as
 * read-only properties. Every CommandNNN method follows the same path. It builds a LongFrame with
 * the device's preamble count and Address, packs its parameters with multi-byte integers
 * big-endian, and for protected commands puts the five-byte AccessKey first. It then sends the
 * frame through IHartModemDriver.SendFrame into a fixed receive buffer, parses a LongReplyFrame
 * and stores the reply status in the inherited status field. Read and write commands of a pair
 * decode the same reply layout into the same cached fields, so either call refreshes the
 * properties. A method returns false when sending or parsing fails, and true otherwise, even when
 * the reply data is too short to update any cached value.
 */
using System;
using System.Collections.Generic;
using System.Text;

using CommonHartCmd;
using CommonHartCmd.UniversalCommands;
using CommonHartCmd.CommonPracticeCommands;
using CommonHartCmd.HartFrames;

namespace MPT2HartCmd2
{
    /// <summary>
    /// Adds the device-specific command set on top of the common-practice commands of
    /// HartCommonCmdsDevice. The cached fields are only replaced after a reply that parses and is
    /// long enough, so a property keeps its field default or its last decoded value until then.
    /// </summary>
    public class MPT2Device : HartCommonCmdsDevice, ICommand200Handler
    {
        /// <summary>
        /// The first five bytes of the requests of commands 198 to 201, 204 to 211 and 245 are
        /// copied from this array. Because it is protected, a subclass can change what those
        /// requests carry.
        /// </summary>
        protected byte[] AccessKey = new byte[] { 0, 0, 0, 0, 0 };

        /// <summary>
        /// Leaves every inherited identity field at its default, so Address and NumberOfPreambles
        /// have to be set some other way before any command is sent.
        /// </summary>
        public MPT2Device()
        {
        }

        /// <summary>
        /// Copies the identity learned through the universal commands, such as the ID, preamble
        /// count and polling address, so this device can address the same transmitter without
        /// identifying it again.
        /// </summary>
        public MPT2Device(HartUniversalCmdsDevice universal)
        {
            manufacturerIdCode = universal.ManufacturerIdentificationCode;
            manufacuterDeviceTypeCode = universal.ManufacturerDeviceTypeCode;
            numberOfPreambles = universal.NumberOfPreambles;
            universalCommandRevision = universal.UniversalCommandRevision;
            transmitterSpecCmdRev = universal.TransmitterSpecificCmdRevision;
            softwareRevision = universal.SoftwareRevision;
            hardwareRevision = universal.HardwareRevision;
            deviceFunctionFlags = universal.DeviceFunctionFlags;
            deviceIdNumber = universal.DeviceIdNumber;
            // The inherited field name is used as it stands and is filled from PollingAddress.
            poolingAddress = universal.PollingAddress;
        }

        /// <summary>
        /// Uses only the numeric device ID, so two devices with the same ID print the same text.
        /// </summary>
        public override string ToString()
        {
            return deviceIdNumber.ToString();
        }

        /// <summary>
        /// A static form of ToString that can be passed where a converter delegate is needed; a
        /// null device throws NullReferenceException when it is dereferenced.
        /// </summary>
        public static string MPT2DeviceToString(MPT2Device device)
        {
            return device.ToString();
        }

        #region Command 48 - Read Additional Device Status
        /// <summary>
        /// Command48 fills the fields in this region; they keep their defaults until a reply of at
        /// least 25 data bytes arrives.
        /// </summary>
        private SSModFlags ssMode;
        public SSModFlags SSMod
        {
            get { return ssMode; }
        }

        private GenFlags genFlags;
        public GenFlags GenFlags
        {
            get { return genFlags; }
        }

        private ds33Status pvds33Status;
        public ds33Status PVds33Status
        {
            get { return pvds33Status; }
        }

        private ds33Status sv1ds33Status;
        public ds33Status SV1ds33Status
        {
            get { return sv1ds33Status; }
        }

        private ds33Status sv2ds33Status;
        public ds33Status SV2ds33Status
        {
            get { return sv2ds33Status; }
        }

        private ds33Status ids33Status;
        public ds33Status Ids33Status
        {
            get { return ids33Status; }
        }

        private ds33Status compensationBlockCh1ds33Status;
        public ds33Status CompensationBlockCh1ds33Status
        {
            get { return compensationBlockCh1ds33Status; }
        }

        private ds33Status compensationBlockCh2ds33Status;
        public ds33Status CompensationBlockCh2ds33Status
        {
            get { return compensationBlockCh2ds33Status; }
        }

        private ds33Status inputBlockCh1ds33Status;
        public ds33Status InputBlockCh1ds33Status
        {
            get { return inputBlockCh1ds33Status; }
        }

        private ds33Status inputBlockCh2ds33Status;
        public ds33Status InputBlockCh2ds33Status
        {
            get { return inputBlockCh2ds33Status; }
        }

        private ds33Status inputBlockCJds33Status;
        public ds33Status InputBlockCJds33Status
        {
            get { return inputBlockCJds33Status; }
        }

        private ds33Status cJCompensationBlockCh1ds33Status;
        public ds33Status CJCompensationBlockCh1ds33Status
        {
            get { return cJCompensationBlockCh1ds33Status; }
        }

        private ds33Status cJCompensationBlockCh2ds33Status;
        public ds33Status CJCompensationBlockCh2ds33Status
        {
            get { return cJCompensationBlockCh2ds33Status; }
        }

        /// <summary>
        /// Sends command 48 with no request data and decodes the additional status block into the
        /// flag and ds33Status fields.
        /// </summary>
        public bool Command48(IHartModemDriver port)
        {
            LongFrame readAdditionalDeviceStatus = new LongFrame(NumberOfPreambles);
            readAdditionalDeviceStatus.Address = Address;
            readAdditionalDeviceStatus.Command = 48;
            byte[] receivData = new byte[64];
            int receiveLenght = 0;

            // SendFrame reports success and the received length; only the buffer content is passed
            // to TryParse, so receiveLenght itself is not checked here.
            if (port.SendFrame(readAdditionalDeviceStatus.Buffer,
                readAdditionalDeviceStatus.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                // A reply that does not parse leaves status and all cached fields untouched.
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                // The status is replaced before the length check, so even a short reply updates
                // the response status.
                status = new ResponseStatus(replay.Status);
                // Byte 24 is the last byte read, hence the minimum of 25; bytes 4 to 13 are not
                // decoded by this method.
                if (replay.Data.Length >= 25)
                {
                    // Bytes 0 and 1 form a big-endian 16-bit value. For example 0x01 and 0x20 give
                    // (0x01 << 8) | 0x20 = 0x0120, which is then cast to SSModFlags.
                    UInt16 flags = replay.Data[0];
                    flags <<= 8;
                    flags |= replay.Data[1];
                    ssMode = (SSModFlags)flags;

                    flags = replay.Data[2];
                    flags <<= 8;
                    flags |= replay.Data[3];
                    genFlags = (GenFlags)flags;

                    // Each of the eleven bytes 14 to 24 is cast directly to ds33Status with no
                    // range check, so unnamed values are kept as plain numbers.
                    pvds33Status = (ds33Status)replay.Data[14];
                    sv1ds33Status = (ds33Status)replay.Data[15];
                    sv2ds33Status = (ds33Status)replay.Data[16];
                    ids33Status = (ds33Status)replay.Data[17];
                    compensationBlockCh1ds33Status = (ds33Status)replay.Data[18];
                    compensationBlockCh2ds33Status = (ds33Status)replay.Data[19];
                    inputBlockCh1ds33Status = (ds33Status)replay.Data[20];
                    inputBlockCh2ds33Status = (ds33Status)replay.Data[21];
                    inputBlockCJds33Status = (ds33Status)replay.Data[22];
                    cJCompensationBlockCh1ds33Status = (ds33Status)replay.Data[23];
                    cJCompensationBlockCh2ds33Status = (ds33Status)replay.Data[24];
                }
                // True only means a parsed reply arrived; callers check Status for device-reported
                // errors.
                return true;
            }

            return false;
        }
        #endregion Command 48 - Read Additional Device Status

        #region Command 138 - Undo Sensor Trim
        /// <summary>
        /// The byte value is sent unchanged as the single request byte of command 138.
        /// </summary>
        public enum UndoType : byte
        {
            UndoAll = 0x00,
            UndoSensorTrim = 0x01,
            UndoAnalogOutputTrim = 0x02
        }
        /// <summary>
        /// Sends command 138 with one data byte and reads back only the response status; no cached
        /// field changes.
        /// </summary>
        public bool Command138(IHartModemDriver port, UndoType undo)
        {
            LongFrame frame = new LongFrame(NumberOfPreambles);
            frame.Address = Address;
            frame.Command = 138;
            frame.Data = new byte[1];
            // The enum is byte-based, so the cast keeps the exact value; for example
            // UndoAnalogOutputTrim is sent as 0x02.
            frame.Data[0] = (byte) undo;
            byte[] dataRxed = new byte[56];
            int lenght = 0;
            if (port.SendFrame(frame.Buffer, frame.Length, dataRxed, out lenght)) {
                LongReplyFrame frameRecived;
                if (!LongReplyFrame.TryParse(dataRxed, out frameRecived))
                    return false;

                status = new ResponseStatus(frameRecived.Status);
                return true;
            }
            return false;
        }
        #endregion Command 138 - Undo Sensor Trim

        #region Command 139 - Read Analog Output Configuration Block

        /// <summary>
        /// Filled by Command139 and Command140 from reply byte 0.
        /// </summary>
        private IMode iMode;
        public IMode IMode
        {
            get { return iMode; }
        }


        /// <summary>
        /// Initial value until byte 1 and 2 of a 139 or 140 reply replace it.
        /// </summary>
        private SSModFlags alarmMask = (SSModFlags)0x28;
        public SSModFlags AlarmMask
        {
            get { return alarmMask; }
        }

        /// <summary>
        /// Replaced by the float at reply offset 3 of commands 139 and 140.
        /// </summary>
        private float customAlarmCurrent = (float)3.6;
        public float CustomAlarmCurrent
        {
            get { return customAlarmCurrent; }
        }
        /// <summary>
        /// Neither this field nor highCurrentLimit is assigned by the commands shown, so both
        /// properties return these initial values.
        /// </summary>
        private float lowCurrentLimit = (float)3.9;
        public float LowCurrentLimit
        {
            get { return lowCurrentLimit; }
        }
        private float highCurrentLimit = (float)20.6;
        public float HighCurrentLimit
        {
            get { return highCurrentLimit; }
        }
        /// <summary>
        /// Sends command 139 with no request data and decodes mode, alarm mask and alarm current
        /// from a reply of at least 7 bytes.
        /// </summary>
        public bool Command139(IHartModemDriver port)
        {
            LongFrame readAnalogOutputConfigurationBlock = new LongFrame(NumberOfPreambles);
            readAnalogOutputConfigurationBlock.Address = Address;
            readAnalogOutputConfigurationBlock.Command = 139;
           
            byte[] receivData = new byte[56];
            int receiveLenght = 0;

                   
            if (port.SendFrame(readAnalogOutputConfigurationBlock.Buffer,
                readAnalogOutputConfigurationBlock.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);

                byte[] d = replay.Data;
                // Layout is mode byte 0, big-endian mask bytes 1 and 2, and a four-byte float at
                // offsets 3 to 6, so 7 bytes are the least that can be decoded.
                if (d.Length >= 7)
                {
                    // The mode byte is cast without validation.
                    iMode = (IMode)d[0];
                    UInt16 b = d[1];
                    b <<= 8;
                    b |= d[2];
                    alarmMask = (SSModFlags)b;

                    // Converters.GetFloat reads the four bytes starting at offset 3, the last of
                    // which is byte 6.
                    customAlarmCurrent = Converters.GetFloat(replay.Data, 3);
                }

                return true;
            }

            return false;
        }
        #endregion Command 139 - Read Analog Output Configuration Block

        #region Command 140 - Write Analog Output Configuration Block
        /// <summary>
        /// Sends command 140 with a 7-byte block built from iMode, alarmMask and alarmCurrent, then
        /// reads back the block the device reports and caches it like Command139.
        /// </summary>
        public bool Command140(IHartModemDriver port, IMode iMode,
            SSModFlags alarmMask, float alarmCurrent, float lowCurrent,
            float highCurrent)
        {
            LongFrame writeAnalogOutputConfigurationBlock = new LongFrame(NumberOfPreambles);
            writeAnalogOutputConfigurationBlock.Address = Address;
            writeAnalogOutputConfigurationBlock.Command = 140;

            int j = 0;
            writeAnalogOutputConfigurationBlock.Data = new byte[7];

            // j tracks the write position: the mode goes at 0, the mask at 1 and 2, the float from
            // 3.
            writeAnalogOutputConfigurationBlock.Data[j++] = (byte)iMode;

            UInt16 a;

            // The mask is split big-endian; for example 0x0128 becomes 0x01 then 0x28.
            a = (UInt16)alarmMask;
            writeAnalogOutputConfigurationBlock.Data[j++] = (byte)(a >> 8);
            writeAnalogOutputConfigurationBlock.Data[j++] = (byte)(a & 255);

            // After the two mask bytes j is 3, so the float fills Data[3] to Data[6], which is the
            // full 7-byte block.
            Converters.SetFloat(alarmCurrent, writeAnalogOutputConfigurationBlock.Data, j);

            byte[] dataRxed = new byte[56];
            int lenght = 0;
            if (port.SendFrame(writeAnalogOutputConfigurationBlock.Buffer, writeAnalogOutputConfigurationBlock.Length, dataRxed, out lenght))
            {
                LongReplyFrame confCB;
                if (!LongReplyFrame.TryParse(dataRxed, out confCB))
                    return false;

                status = new ResponseStatus(confCB.Status);

                // The cached values come from the reply, not from the arguments, so the properties
                // show what the device accepted.
                byte[] d = confCB.Data;
                if (d.Length >= 7)
                {
                    this.iMode = (IMode)d[0];
                    UInt16 b = d[1];
                    b <<= 8;
                    b |= d[2];
                    this.alarmMask = (SSModFlags)b;

                    customAlarmCurrent = Converters.GetFloat(confCB.Data, 3);
                }

                return true;
            }
            return false;
        }
        #endregion Command 140 - Write Analog Output Configuration Block

        #region Command 143 - Read Biases and External Reference Junction
        /// <summary>
        /// Filled by Command143 and Command144 from reply byte 0.
        /// </summary>
        private UnitsCodes externalRJUnit = UnitsCodes.Celsius;
        public UnitsCodes ExternalRJUnit
        {
            get { return externalRJUnit; }
        }
        private float externalRJValue = (float)0.0;
        public float ExternalRJValue
        {
            get { return externalRJValue; }
        }
        private UnitsCodes biasUnit = UnitsCodes.mV;
        public UnitsCodes BiasUnit
        {
            get { return biasUnit; }
        }
        private float bias0;
        public float BiasChan0
        {
            get { return bias0; }
        }
        private float bias1;
        public float BiasChan1
        {
            get { return bias1; }
        }
        private float wire0;
        public float WireResComp0
        {
            get { return wire0; }
        }
        private float wire1;
        public float WireResComp1
        {
            get { return wire1; }
        }
        /// <summary>
        /// Sends command 143 with no request data and decodes the reference junction and bias block
        /// into the cached fields.
        /// </summary>
        public bool Command143(IHartModemDriver port)
        {
            LongFrame readBiasesAndExternalReferenceJunction = new LongFrame(NumberOfPreambles);
            readBiasesAndExternalReferenceJunction.Address = Address;
            readBiasesAndExternalReferenceJunction.Command = 143;

            byte[] receivData = new byte[64];
            int receiveLenght = 0;

            if(port.SendFrame(readBiasesAndExternalReferenceJunction.Buffer,readBiasesAndExternalReferenceJunction.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);

                byte[] d = replay.Data;
                // Layout: unit byte 0, float 1 to 4, unit byte 5, floats at 6 and 10, byte 14
                // skipped, floats at 15 and 19; the last float ends at byte 22, hence 23.
                if (d.Length >= 23)
                {
                    externalRJUnit = (UnitsCodes)d[0];
                    externalRJValue = Converters.GetFloat(d, 1);
                    // Byte 14 of the reply is not read; the wire values are stored without a unit.
                    biasUnit = (UnitsCodes)d[5];
                    bias0 = Converters.GetFloat(d, 6);
                    bias1 = Converters.GetFloat(d, 10);
                    // The wire floats start at 15 because byte 14 sits between them and the bias
                    // floats.
                    wire0 = Converters.GetFloat(d, 15);
                    wire1 = Converters.GetFloat(d, 19);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sends command 144 with the same 23-byte layout that Command143 decodes, then caches the
        /// block the device returns.
        /// </summary>
        public bool Command144(IHartModemDriver port, UnitsCodes externalRjUnit, float externalRjValue, UnitsCodes biasUnit, float bias0,
            float bias1, float wire0, float wire1)
        {
            LongFrame writeBiasesAndExternalReferenceJunction = new LongFrame(NumberOfPreambles);
            writeBiasesAndExternalReferenceJunction.Address = Address;
            writeBiasesAndExternalReferenceJunction.Command = 144;

            // Every offset below matches the read layout of Command143, so the two methods have to
            // change together.
            writeBiasesAndExternalReferenceJunction.Data = new byte[23];
            writeBiasesAndExternalReferenceJunction.Data[0] = (byte)externalRjUnit;
            Converters.SetFloat(externalRjValue, writeBiasesAndExternalReferenceJunction.Data, 1);
            // Only the unit byte at 5 comes from the caller; the unit byte at 14 is fixed below.
            writeBiasesAndExternalReferenceJunction.Data[5] = (byte)biasUnit;
            Converters.SetFloat(bias0, writeBiasesAndExternalReferenceJunction.Data, 6);
            Converters.SetFloat(bias1, writeBiasesAndExternalReferenceJunction.Data, 10);

            // WireRes units are Ohm.
            writeBiasesAndExternalReferenceJunction.Data[14] = (byte)UnitsCodes.Ohm;
            // The wire floats follow the fixed unit byte at 14.
            Converters.SetFloat(wire0, writeBiasesAndExternalReferenceJunction.Data, 15);
            Converters.SetFloat(wire1, writeBiasesAndExternalReferenceJunction.Data, 19);

            byte[] receivData = new byte[56];
            int receiveLenght = 0;

            if (port.SendFrame(writeBiasesAndExternalReferenceJunction.Buffer,
                writeBiasesAndExternalReferenceJunction.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                // Command144Status interprets the reply status for this command instead of the
                // general ResponseStatus.
                status = new Command144Status(replay.Status);

                byte[] d = replay.Data;
                // The parameters shadow the fields, so this. is needed for bias and wire; the two
                // RJ fields have no shadowing parameter.
                if (d.Length >= 23)
                {
                    externalRJUnit = (UnitsCodes)d[0];
                    externalRJValue = Converters.GetFloat(d, 1);
                    this.biasUnit = (UnitsCodes)d[5];
                    this.bias0 = Converters.GetFloat(d, 6);
                    this.bias1 = Converters.GetFloat(d, 10);
                    this.wire0 = Converters.GetFloat(d, 15);
                    this.wire1 = Converters.GetFloat(d, 19);
                }
                return true;
            }
            return false;
        }
        #endregion Command 143 - Read Biases and External Reference Junction

        #region Command 145 - Read Input Configuration Block
        /// <summary>
        /// These five fields hold one byte each of the input configuration block from command 145
        /// or 146.
        /// </summary>
        private InputRanges inputRange;
        public InputRanges InputRange
        {
            get { return inputRange; }
        }
        private SensorConnections sensorConnection;
        public SensorConnections SensorConnection
        {
            get { return sensorConnection; }
        }
        private RJTypes rjType;
        public RJTypes RJType
        {
            get { return rjType; }
        }
        private SensorTypes sensorType;
        public SensorTypes SensorType
        {
            get { return sensorType; }
        }
        private MeasureTypeCodes sensorMeasType;
        public MeasureTypeCodes SensorMeasType
        {
            get { return sensorMeasType; }
        }
        /// <summary>
        /// Sends command 145 with no request data and decodes five single-byte settings, one per
        /// byte 0 to 4, by direct cast.
        /// </summary>
        public bool Command145(IHartModemDriver port)
        {
            LongFrame readConfigurationCommands = new LongFrame(NumberOfPreambles);
            readConfigurationCommands.Address = Address;
            readConfigurationCommands.Command = 145;

            byte[] receivData = new byte[56];
            int receiveLenght = 0;

            if (port.SendFrame(readConfigurationCommands.Buffer,
                readConfigurationCommands.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);

                byte[] d = replay.Data;
                // Fewer than 5 data bytes leave all five settings unchanged although the method
                // still returns true.
                if (d.Length >= 5)
                {
                    inputRange = (InputRanges)d[0];
                    sensorConnection = (SensorConnections)d[1];
                    rjType = (RJTypes)d[2];
                    sensorType = (SensorTypes)d[3];
                    sensorMeasType = (MeasureTypeCodes)d[4];
                }
                return true;
            }

            return false;
        }
        /// <summary>
        /// Sends command 146 with the five settings in the same byte order that Command145 reads,
        /// then caches the settings echoed by the device.
        /// </summary>
        public bool Command146(IHartModemDriver port, InputRanges inputRange, SensorConnections sensorConnection,
            RJTypes rjType, SensorTypes sensorType, MeasureTypeCodes measType)
        {
            LongFrame writeConfigurationCommands = new LongFrame(NumberOfPreambles);
            writeConfigurationCommands.Address = Address;
            writeConfigurationCommands.Command = 146;
            // The byte order here (range, connection, RJ type, sensor type, measure type) has to
            // match the decode in Command145.
            writeConfigurationCommands.Data = new byte[5];
            writeConfigurationCommands.Data[0] = (byte)inputRange;
            writeConfigurationCommands.Data[1] = (byte)sensorConnection;
            writeConfigurationCommands.Data[2] = (byte)rjType;
            writeConfigurationCommands.Data[3] = (byte)sensorType;
            writeConfigurationCommands.Data[4] = (byte)measType;

            byte[] receivData = new byte[56];
            int receiveLenght = 0;

            if (port.SendFrame(writeConfigurationCommands.Buffer,
                writeConfigurationCommands.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                // Command146Status interprets the reply status for this command.
                status = new Command146Status(replay.Status);

                byte[] d = replay.Data;
                if (d.Length >= 5)
                {
                    this.inputRange = (InputRanges)d[0];
                    this.sensorConnection = (SensorConnections)d[1];
                    this.rjType = (RJTypes)d[2];
                    this.sensorType = (SensorTypes)d[3];
                    sensorMeasType = (MeasureTypeCodes)d[4];
                }
                return true;
            }
            return false;
        }
        #endregion Command 145 - Read Input Configuration Block

        #region Command 148 - Read, Write and Bump Output User Table
        /// <summary>
        /// Sixty points indexed by the zero-based entry number; each point is filled one at a time
        /// by Command148.
        /// </summary>
        private Point[] outTable = new Point[60];
        public Point[] OutTable
        {
            get { return outTable; }
        }
        /// <summary>
        /// Built from a fixed four-byte array at offset 0 until a reply replaces it with bytes 10
        /// onward.
        /// </summary>
        private UserTableInfo outTableInfo = new UserTableInfo(new byte[] { 0, 60,
            60, 2 }, 0);
        public UserTableInfo OutTableInfo
        {
            get { return outTableInfo; }
        }
        private UserTableStatusFlags outTableStatus;
        public UserTableStatusFlags OutTableStatus
        {
            get { return outTableStatus; }
        }
        /// <summary>
        /// Sends command 148 for one table entry: subCmd is byte 0, the entry goes out one-based in
        /// byte 1, and for subCmd 3 the x and y floats fill bytes 2 to 9. It then caches the echoed
        /// point, the table info and the table status.
        /// </summary>
        public bool Command148(IHartModemDriver port, byte subCmd, byte entry, ref float x, ref float y)
        {
            LongFrame readWriteBumpOutputUserTable = new LongFrame(NumberOfPreambles);
            readWriteBumpOutputUserTable.Address = Address;
            readWriteBumpOutputUserTable.Command = 148;
            readWriteBumpOutputUserTable.Data = new byte[10];
            readWriteBumpOutputUserTable.Data[0] = subCmd;
            // The device numbers entries from 1, so entry 4 is sent as 5.
            readWriteBumpOutputUserTable.Data[1] = (byte)(entry + 1); // Entry is zero based index.


            // Only subCmd 3 carries coordinates; for any other value bytes 2 to 9 stay zero.
            if (subCmd == 3)
            {
                
                Converters.SetFloat(x, readWriteBumpOutputUserTable.Data, 2);
                Converters.SetFloat(y, readWriteBumpOutputUserTable.Data, 6);

            }

            byte[] receivData = new byte[56];
            int receiveLenght = 0;

            if (port.SendFrame(readWriteBumpOutputUserTable.Buffer,
                readWriteBumpOutputUserTable.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new Command148Status(replay.Status);

                byte[] d = replay.Data;

                // Layout of the reply: echoed entry at byte 1, floats at 2 and 6, table info from
                // byte 10, status at byte 14, so 15 bytes are needed.
                if (d.Length >= 15)
                {
                    // Only subCmd 1 and 3 return a point worth storing; other sub-commands only
                    // refresh the info and status below.
                    if (subCmd == 1 || subCmd == 3)
                    {                       
                        // The echoed one-based entry is turned back to zero-based. For example a
                        // reply byte of 5 gives 4, which matches an entry of 4. A mismatch leaves
                        // the table unchanged without error.
                        if (entry == d[1] - 1)
                        {
                            // Entries 60 and above fall outside the 60-point array and throw
                            // instead of writing.
                            if (entry < outTable.Length)
                            {
                                outTable[entry].X = Converters.GetFloat(d, 2);
                                outTable[entry].Y = Converters.GetFloat(d, 6);
                            }
                            else
                            {
                                // The exception text comes from StringLookup by its key.
                                throw new HartException(StringLookup.s(-1584993228));
                            }

                        }
                    }
                    // Info and status are refreshed for every sub-command, including when no point
                    // was stored.
                    outTableInfo = new UserTableInfo(d, 10);
                    outTableStatus = (UserTableStatusFlags)d[14];

                }
                return true;
            }
            return false;
        }
        #endregion Command 148 - Read, Write and Bump Output User Table

        #region Command 149 - Read, Write and Bump Linearization User Table
        /// <summary>
        /// Sixty points indexed by the zero-based entry number, filled one at a time by Command149.
        /// </summary>
        private Point[] linTable = new Point[60];
        public Point[] LinTable
        {
            get { return linTable; }
        }
        private UserTableInfo linTableInfo = new UserTableInfo(
            new byte[] { 0, 60,
                60, 2 }, 0);
        public UserTableInfo LinTableInfo
        {
            get { return linTableInfo; }
        }
        private UserTableStatusFlags linTableStatus;
        public UserTableStatusFlags LinTableStatus
        {
            get { return linTableStatus; }
        }
        /// <summary>
        /// Sends command 149 with the same request layout as Command148 and decodes the reply the
        /// same way into the linearization table.
        /// </summary>
        public bool Command149(IHartModemDriver port, byte subCmd, byte entry, ref float x, ref float y)
        {
            LongFrame readWriteBumpLinearizationUserTable = new LongFrame(NumberOfPreambles);
            readWriteBumpLinearizationUserTable.Address = Address;
            readWriteBumpLinearizationUserTable.Command = 149;
            readWriteBumpLinearizationUserTable.Data = new byte[10];
            readWriteBumpLinearizationUserTable.Data[0] = subCmd;
            readWriteBumpLinearizationUserTable.Data[1] = (byte)(entry + 1); // Entry is zero based index.


            if (subCmd == 3)
            {
                
                Converters.SetFloat(x, readWriteBumpLinearizationUserTable.Data, 2);
                Converters.SetFloat(y, readWriteBumpLinearizationUserTable.Data, 6);

            }

            byte[] receivData = new byte[56];
            int receiveLenght = 0;

            if (port.SendFrame(readWriteBumpLinearizationUserTable.Buffer,
                readWriteBumpLinearizationUserTable.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new Command148Status(replay.Status);

                byte[] d = replay.Data;

                // The reply needs 15 bytes as in Command148: echo at 1, point at 2 and 6, info
                // from 10, status at 14.
                if (d.Length >= 15)
                {
                    if (subCmd == 1 || subCmd == 3)
                    {                       
                        // Here a mismatched echo throws, while an index past the table end is
                        // skipped without error; Command148 handles these two cases the other way
                        // round.
                        if (entry == d[1] - 1)
                        {
                            // Entries 60 and above are ignored, and the info and status are still
                            // updated.
                            if (entry < linTable.Length)
                            {
                                linTable[entry].X = Converters.GetFloat(d, 2);
                                linTable[entry].Y = Converters.GetFloat(d, 6);
                            }
                        }
                        else
                        {
                            // Raised when the device echoes a different entry than requested, with
                            // text from StringLookup by its key.
                            throw new HartException(StringLookup.s(-1584993228));
                        }
                    }
                    linTableInfo = new UserTableInfo(d, 10);
                    linTableStatus = (UserTableStatusFlags)d[14];

                }
                return true;
            }
            return false;
        }
        #endregion Command 149 - Read, Write and Bump Linearization User Table

        #region Command 150 - Read Temperature Test Limits
        /// <summary>
        /// Filled by Command150 and Command207 from reply byte 0.
        /// </summary>
        private UnitsCodes tempLimitUnit = UnitsCodes.Celsius;
        public UnitsCodes TempLimitUnit
        {
            get { return tempLimitUnit; }
        }
        private float lowTempLimit = 0;
        public float LowTempLimit
        {
            get { return lowTempLimit; }
        }
        private float highTempLimit = 0;
        public float HighTempLimit
        {
            get { return highTempLimit; }
        }
        /// <summary>
        /// Sends command 150 with no request data and decodes a unit byte and two floats, low at
        /// offset 1 and high at offset 5, which needs 9 bytes.
        /// </summary>
        public bool Command150(IHartModemDriver port)
        {
            LongFrame readTemperatureTestLimits = new LongFrame(NumberOfPreambles);
            readTemperatureTestLimits.Address = Address;
            readTemperatureTestLimits.Command = 150;

            byte[] receivData = new byte[48];
            int receiveLenght = 0;

            if (port.SendFrame(readTemperatureTestLimits.Buffer,
                readTemperatureTestLimits.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);

                byte[] d = replay.Data;
                // Fewer than 9 bytes leave the unit and both limits unchanged.
                if (d.Length >= 9)
                {
                    tempLimitUnit = (UnitsCodes)d[0];
                    lowTempLimit = Converters.GetFloat(d, 1);
                    highTempLimit = Converters.GetFloat(d, 5);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sends command 207 with the AccessKey in bytes 0 to 4, a temperature unit in byte 5 and
        /// the low and high limits as floats at 6 and 10. It then caches the three values the
        /// device returns.
        /// </summary>
        public bool Command207(IHartModemDriver port, UnitsCodes units, float lowTempLimit, float highTempLimit)
        {
            LongFrame writeTemperatureTestLimits = new LongFrame(NumberOfPreambles);
            writeTemperatureTestLimits.Address = Address;
            writeTemperatureTestLimits.Command = 207;
            writeTemperatureTestLimits.Data = new byte[14];
            AccessKey.CopyTo(writeTemperatureTestLimits.Data, 0);
            // Only Celsius, Fahrenheit, Kelvin and Rankine are passed through; any other unit, for
            // example mV, is replaced by Celsius before sending.
            if ((units == UnitsCodes.Celsius) || (units == UnitsCodes.Fahrenheit) || (units == UnitsCodes.Kelvin) || (units == UnitsCodes.Rankine))
            {
                writeTemperatureTestLimits.Data[5] =
                (byte)units;
            }
            else
                writeTemperatureTestLimits.Data[5] =
                   (byte)UnitsCodes.Celsius;

            // The low limit fills bytes 6 to 9 and the high limit bytes 10 to 13, which matches
            // the 14-byte Data.
            Converters.SetFloat(lowTempLimit, writeTemperatureTestLimits.Data, 6);
            Converters.SetFloat(highTempLimit, writeTemperatureTestLimits.Data, 10);

            byte[] receivData = new byte[48];
            int receiveLenght = 0;

            if (port.SendFrame(writeTemperatureTestLimits.Buffer,
                writeTemperatureTestLimits.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);

                byte[] d = replay.Data;
                if (d.Length >= 9)
                {
                    tempLimitUnit = (UnitsCodes)d[0];
                    this.lowTempLimit = Converters.GetFloat(d, 1);
                    this.highTempLimit = Converters.GetFloat(d, 5);
                }

                return true;
            }
            return false;
        }
        #endregion Command 150 - Read Temperature Test Limits

        #region Command 151 - Read Module Protection Level
        /// <summary>
        /// A single byte read by Command151 and written by Command198; it is kept as a raw byte
        /// with no enum.
        /// </summary>
        private byte modPrzetwornika;
        public byte ModPrzetwornika
        {
            get { return modPrzetwornika; }
        }
        /// <summary>
        /// Sends command 151 with no request data and caches reply byte 0 when at least one data
        /// byte is present.
        /// </summary>
        public bool Command151(IHartModemDriver port)
        {
            LongFrame readModuleProtectionLevel = new LongFrame(NumberOfPreambles);
            readModuleProtectionLevel.Address = Address;
            readModuleProtectionLevel.Command = 151;

            byte[] receivData = new byte[48];
            int receiveLenght = 0;

            if (port.SendFrame(readModuleProtectionLevel.Buffer,
                readModuleProtectionLevel.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);
                if (replay.Data.Length >= 1)
                {
                    modPrzetwornika = replay.Data[0];
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sends command 198 with the AccessKey followed by the new level in byte 5, then caches
        /// the level the device reports.
        /// </summary>
        public bool Command198(IHartModemDriver port, byte modPrzetwornika)
        {
            LongFrame writeModuleProtectionLevel = new LongFrame(NumberOfPreambles);
            writeModuleProtectionLevel.Address = Address;
            writeModuleProtectionLevel.Command = 198;
            writeModuleProtectionLevel.Data = new byte[6];
            AccessKey.CopyTo(writeModuleProtectionLevel.Data, 0);
            // The parameter shadows the field, which is updated only from the reply below.
            writeModuleProtectionLevel.Data[5] = modPrzetwornika;

            byte[] receivData = new byte[48];
            int receiveLenght = 0;

            if (port.SendFrame(writeModuleProtectionLevel.Buffer,
                writeModuleProtectionLevel.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);
                if (replay.Data.Length >= 1)
                {
                    this.modPrzetwornika = replay.Data[0];
                }
                return true;
            }
            return false;
        }
        #endregion Command 151 - Read Module Protection Level

        #region Command 199 - Write Unique Device ID Number
        /// <summary>
        /// Sends command 199 with the AccessKey and the low 24 bits of deviceID. It then stores the
        /// 24-bit ID the device reports in the inherited deviceIdNumber.
        /// </summary>
        public bool Command199(IHartModemDriver port, int deviceID)
        {
            LongFrame writeUniqueDeviceIDNumber = new LongFrame(NumberOfPreambles);
            writeUniqueDeviceIDNumber.Address = Address;
            writeUniqueDeviceIDNumber.Command = 199;
            writeUniqueDeviceIDNumber.Data = new byte[8];
            AccessKey.CopyTo(writeUniqueDeviceIDNumber.Data, 0);
            // On a little-endian host b4[0] is the least significant byte, so writing b4[2],
            // b4[1], b4[0] sends big-endian. For example 0x123456 goes out as 0x12, 0x34, 0x56,
            // and any bits above 24 are dropped.
            byte[] b4 = BitConverter.GetBytes(deviceID);
            writeUniqueDeviceIDNumber.Data[5] = b4[2];
            writeUniqueDeviceIDNumber.Data[6] = b4[1];
            writeUniqueDeviceIDNumber.Data[7] = b4[0];

            byte[] receivData = new byte[56];
            int receiveLenght = 0;

            if (port.SendFrame(writeUniqueDeviceIDNumber.Buffer,
                writeUniqueDeviceIDNumber.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);
                // Reply bytes 0 to 2 hold the ID, so 3 bytes are the minimum.
                if (replay.Data.Length >= 3)
                {
                    // The big-endian bytes are reversed and given a zero top byte, so the result
                    // lies in 0 to 16777215. For example 0x12, 0x34, 0x56 yields 0x123456.
                    byte[] x = new byte[] { replay.Data[2], replay.Data[1], replay.Data[0], 0 };
                    deviceIdNumber = BitConverter.ToInt32(x, 0);
                }
                return true;
            }
            return false;
        }
        #endregion Command 199 - Write Unique Device ID Number

        #region Command 201 - Read Temperature Test Status
        /// <summary>
        /// Temperature computed by GetTemp from three reply bytes of command 201 sub-commands 1 and
        /// 2.
        /// </summary>
        private float tempADC;
        public float TempADC
        {
            get { return tempADC; }
        }
        /// <summary>
        /// Big-endian 16-bit value from reply bytes 6 and 7 of command 201; it is kept raw, without
        /// scaling.
        /// </summary>
        private UInt16 tempCPU;
        public UInt16 TempCPU
        {
            get { return tempCPU; }
        }
        private CompensationStatusFlags compensationStatus;
        public CompensationStatusFlags CompensationStatus
        {
            get { return compensationStatus; }
        }
        /// <summary>
        /// Count taken from reply byte 2 of command 201, so it lies in 0 to 255.
        /// </summary>
        private int compensationPoints;
        public int CompensationPoints
        {
            get { return compensationPoints; }
        }
        private CompensationTestStatusFlags compensationTestStatus;
        public CompensationTestStatusFlags CompensationTestStatus
        {
            get { return compensationTestStatus; }
        }
        private float compTestPVMin;
        public float CompTestPVMin
        {
            get { return compTestPVMin; }
        }
        private float compTestPVMax;
        public float CompTestPVMax
        {
            get { return compTestPVMax; }
        }

        /// <summary>
        /// Reads a 24-bit big-endian unsigned value from three bytes at start and maps it linearly
        /// to a float. Callers must ensure array holds start + 3 bytes.
        /// </summary>
        private static float GetTemp(byte[] array, int start)
        {
            byte[] convert = new byte[4];
            // The bytes are placed in reverse so BitConverter, on a little-endian host, rebuilds
            // the big-endian value; the zero top byte keeps the result non-negative.
            convert[2] = array[start++];
            convert[1] = array[start++];
            convert[0] = array[start++];
            convert[3] = 0;
            // The raw value ranges from 0 to 16777215.
            Int32 tempADCLocal = BitConverter.ToInt32(convert, 0);
            // A raw value of 10409375 gives exactly 75.0, and each further 615238 counts adds
            // 100.0. For example 11024613 gives 175.0, and 9794137 gives -25.0.
            return (float)(75.0 + (tempADCLocal - 10409375) / 615238.0 * 100.0);
        }

        /// <summary>
        /// Sends command 201 with the AccessKey, a sub-command in byte 5 and growth scaled by 6100
        /// as a 24-bit big-endian integer. The fields decoded from the reply depend on the
        /// sub-command the device echoes in byte 0.
        /// </summary>
        public bool Command201(IHartModemDriver port, byte subCmd, double growth)
        {
            LongFrame ReadTemperatureTestStatus = new LongFrame(NumberOfPreambles);
            ReadTemperatureTestStatus.Address = Address;
            ReadTemperatureTestStatus.Command = 201;
            ReadTemperatureTestStatus.Data = new byte[9];

            //write security code
            AccessKey.CopyTo(ReadTemperatureTestStatus.Data, 0);
            ReadTemperatureTestStatus.Data[5] = subCmd;
            // The cast truncates toward zero; for example growth 1.5 gives 9150, which is
            // 0x0023BE.
            int val = (int)(growth * 6100.0);
            byte[] b4 = BitConverter.GetBytes(val);
            // Bytes 6 to 8 get the low three bytes in big-endian order on a little-endian host, so
            // 9150 goes out as 0x00, 0x23, 0xBE.
            ReadTemperatureTestStatus.Data[6] = b4[2];
            ReadTemperatureTestStatus.Data[7] = b4[1];
            ReadTemperatureTestStatus.Data[8] = b4[0];

            byte[] receivData = new byte[48];
            int receiveLenght = 0;

            if (port.SendFrame(ReadTemperatureTestStatus.Buffer,
                ReadTemperatureTestStatus.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new Command201Status(replay.Status);
                byte[] d = replay.Data;

                // At least 4 bytes are required before any branch runs, but each branch checks its
                // own larger minimum.
                if (d.Length >= 4)
                {
                    byte subCmdRet = d[0];

                    // The branch follows the echoed sub-command in the reply, not the subCmd
                    // argument.
                    if (subCmdRet == 1 || subCmdRet ==
                              2)
                    {
                        // Byte 7 is the last one read, so 8 bytes are needed; between 4 and 7
                        // bytes update nothing.
                        if (d.Length >= 8)
                        {
                            compensationStatus = (CompensationStatusFlags)d[1];
                            compensationPoints = d[2];
                            // Bytes 3 to 5 hold the 24-bit raw temperature that GetTemp scales.
                            tempADC = GetTemp(d, 3);
                            // Bytes 6 and 7 are big-endian, so they are swapped for BitConverter;
                            // for example 0x01, 0x2C gives 300.
                            byte[] tempBytes = new byte[2];
                            tempBytes[0] = d[7];
                            tempBytes[1] = d[6];
                            tempCPU = BitConverter.ToUInt16(tempBytes, 0);
                        }
                    }

                    // Compensation test
                    if (subCmdRet == 18 && d.Length >= 11)
                    {
                        // Byte 2 is skipped; the floats at 3 and 7 end at byte 10, which the
                        // 11-byte check covers.
                        compensationTestStatus = (CompensationTestStatusFlags)d[1];
                        compTestPVMin = Converters.GetFloat(d, 3);
                        compTestPVMax = Converters.GetFloat(replay.Data, 7);
                    }
                }
                return true;
            }

            return false;
        }
        #endregion Command 201 - Read Temperature Test Status

        #region Command 202 - Start DAC Zero Test
        /// <summary>
        /// Sends command 202 with a unit byte and a four-byte float value and keeps only the reply
        /// status, through Command202Status.
        /// </summary>
        public bool Command202(IHartModemDriver port, UnitsCodes unit, float value)
        {
            LongFrame StartDACZeroTest = new LongFrame(NumberOfPreambles);
            StartDACZeroTest.Address = Address;
            StartDACZeroTest.Command = 202;
            StartDACZeroTest.Data = new byte[5];

            StartDACZeroTest.Data[0] = (byte)unit;
            Converters.SetFloat(value, StartDACZeroTest.Data, 1);

            byte[] receivData = new byte[48];
            int receiveLenght = 0;

            if (port.SendFrame(StartDACZeroTest.Buffer,
                StartDACZeroTest.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new Command202Status(replay.Status);
                return true;
            }

            return false;
        }
        #endregion Command 202 - Start DAC Zero Test

        #region Command 203 - Start DAC Span Test
        /// <summary>
        /// Sends command 203 with the same unit and float layout as Command202 and keeps only the
        /// reply status, through Command203Status.
        /// </summary>
        public bool Command203(IHartModemDriver port, UnitsCodes unit, float value)
        {
            LongFrame StartDACSpanTest = new LongFrame(NumberOfPreambles);
            StartDACSpanTest.Address = Address;
            StartDACSpanTest.Command = 203;
            StartDACSpanTest.Data = new byte[5];

            StartDACSpanTest.Data[0] = (byte)unit;
            Converters.SetFloat(value, StartDACSpanTest.Data, 1);

            byte[] receivData = new byte[48];
            int receiveLenght = 0;

            if (port.SendFrame(StartDACSpanTest.Buffer,
                StartDACSpanTest.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new Command203Status(replay.Status);
                return true;
            }

            return false;
        }
        #endregion Command 203 - Start DAC Span Test

        #region Command 204 - Read Measurement Custom Linearization Lines
        /// <summary>
        /// Sends command 204 with the AccessKey and five floats taken from table, then caches the
        /// five floats the device returns into tblPolyI. table must hold at least five elements, or
        /// indexing throws before anything is sent.
        /// </summary>
        public bool Command204(IHartModemDriver port, float[] table)
        {
            LongFrame writeMeasurementCustomLinearizationLines = new LongFrame(NumberOfPreambles);
            writeMeasurementCustomLinearizationLines.Address = Address;
            writeMeasurementCustomLinearizationLines.Command = 204;

            writeMeasurementCustomLinearizationLines.Data = new byte[25];

            //write security code
            AccessKey.CopyTo(writeMeasurementCustomLinearizationLines.Data, 0);

            // The five floats sit back to back from offset 5 to 24, filling the 25-byte Data.
            Converters.SetFloat(table[0], writeMeasurementCustomLinearizationLines.Data, 5);
            Converters.SetFloat(table[1], writeMeasurementCustomLinearizationLines.Data, 9);
            Converters.SetFloat(table[2], writeMeasurementCustomLinearizationLines.Data, 13);
            Converters.SetFloat(table[3], writeMeasurementCustomLinearizationLines.Data, 17);
            Converters.SetFloat(table[4], writeMeasurementCustomLinearizationLines.Data, 21);

            byte[] receivData = new byte[48];
            int receiveLenght = 0;

            if (port.SendFrame(writeMeasurementCustomLinearizationLines.Buffer,
                writeMeasurementCustomLinearizationLines.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);

                byte[] d = replay.Data;
                // Five floats of four bytes each need 20 bytes, and the array is filled in place
                // so references taken from TblPolyI see the update.
                if (d.Length >= 20)
                {
                    tblPolyI[0] = Converters.GetFloat(d, 0);
                    tblPolyI[1] = Converters.GetFloat(d, 4);
                    tblPolyI[2] = Converters.GetFloat(d, 8);
                    tblPolyI[3] = Converters.GetFloat(d, 12);
                    tblPolyI[4] = Converters.GetFloat(d, 16);
                }
                return true;
            }

            return false;
        }
        #endregion Command 204 - Read Measurement Custom Linearization Lines

        #region Command 208 - Set Custom Polyresistor Table To Defaults
        /// <summary>
        /// Shared by Command204 and Command208, which decode the same five-float reply into it in
        /// place.
        /// </summary>
        private float[] tblPolyI = new float[5];
        public float[] TblPolyI
        {
            get { return tblPolyI; }
        }
        /// <summary>
        /// Sends command 208 with only the AccessKey and caches the five-float reply in tblPolyI,
        /// in the same way as Command204.
        /// </summary>
        public bool Command208(IHartModemDriver port)
        {
            LongFrame setCustomPolyresistorTableToDefaults = new LongFrame(NumberOfPreambles);
            setCustomPolyresistorTableToDefaults.Address = Address;
            setCustomPolyresistorTableToDefaults.Command = 208;
            setCustomPolyresistorTableToDefaults.Data = new byte[5];
            //write security code
            AccessKey.CopyTo(setCustomPolyresistorTableToDefaults.Data, 0);

            byte[] receivData = new byte[64];
            int receiveLenght = 0;

            if (port.SendFrame(setCustomPolyresistorTableToDefaults.Buffer,
                setCustomPolyresistorTableToDefaults.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);
                byte[] d = replay.Data;
                // The reply has no leading byte: floats start at offset 0 and run to 19.
                if (d.Length >= 20)
                {
                    tblPolyI[0] = Converters.GetFloat(d, 0);
                    tblPolyI[1] = Converters.GetFloat(d, 4);
                    tblPolyI[2] = Converters.GetFloat(d, 8);
                    tblPolyI[3] = Converters.GetFloat(d, 12);
                    tblPolyI[4] = Converters.GetFloat(d, 16);
                }
                return true;
            }


            return false;
        }
        #endregion Command 208 - Set Custom Polyresistor Table To Defaults

        #region Command 205 - Read Input Calibration
        /// <summary>
        /// ipwmA, ipwmB, ipwmL and tRef are filled by Command209 and Command205 from the same
        /// 14-byte reply layout.
        /// </summary>
        private float ipwmA;
        public float IpwmA
        {
            get { return ipwmA; }
        }
        private float ipwmB;
        public float IpwmB
        {
            get { return ipwmB; }
        }
        private float ipwmL;
        public float IpwmL
        {
            get { return ipwmL; }
        }
        /// <summary>
        /// Stored as the raw big-endian 16-bit value from reply bytes 12 and 13.
        /// </summary>
        private UInt16 tRef;
        public UInt16 TRef
        {
            get { return tRef; }
        }
        /// <summary>
        /// Sends command 209 with only the AccessKey and decodes three floats at 0, 4 and 8 and a
        /// big-endian 16-bit value at 12 into the cached fields.
        /// </summary>
        public bool Command209(IHartModemDriver port)
        {
            LongFrame setSQRTSensorCalibrationTableToDefaults = new LongFrame(NumberOfPreambles);
            setSQRTSensorCalibrationTableToDefaults.Address = Address;
            setSQRTSensorCalibrationTableToDefaults.Command = 209;
            setSQRTSensorCalibrationTableToDefaults.Data = new byte[5];

            //write security code
            AccessKey.CopyTo(setSQRTSensorCalibrationTableToDefaults.Data, 0);

            byte[] receivData = new byte[64];
            int receiveLenght = 0;

            if (port.SendFrame(setSQRTSensorCalibrationTableToDefaults.Buffer,
                setSQRTSensorCalibrationTableToDefaults.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);
                byte[] d = replay.Data;
                // The floats take bytes 0 to 11 and tRef bytes 12 and 13, so 14 bytes are needed.
                if (d.Length >= 14)
                {
                    ipwmA = Converters.GetFloat(d, 0);
                    ipwmB = Converters.GetFloat(d, 4);
                    ipwmL = Converters.GetFloat(d, 8);
                    // Bytes are swapped for BitConverter; for example 0x03 then 0xE8 gives 1000.
                    byte[] y = new byte[2];
                    y[1] = d[12];
                    y[0] = d[13];
                    tRef = BitConverter.ToUInt16(y, 0);
                }
                return true;
            }
            return false;
        }


        /// <summary>
        /// Sends command 205 with the AccessKey, the three floats at offsets 5, 9 and 13 and
        /// tRefBin big-endian at 17 and 18. It then caches the values the device returns, using the
        /// same layout as Command209.
        /// </summary>
        public bool Command205(IHartModemDriver port, float ipwmA, float ipwmB,
            float ipwmL, UInt16 tRefBin)
        {
            LongFrame writeSQRTSensorCalibrationTable = new LongFrame(NumberOfPreambles);
            writeSQRTSensorCalibrationTable.Address = Address;
            writeSQRTSensorCalibrationTable.Command = 205;
            writeSQRTSensorCalibrationTable.Data = new byte[19];

            //write security code
            AccessKey.CopyTo(writeSQRTSensorCalibrationTable.Data, 0);
            Converters.SetFloat(ipwmA, writeSQRTSensorCalibrationTable.Data, 5);
            Converters.SetFloat(ipwmB, writeSQRTSensorCalibrationTable.Data, 9);
            Converters.SetFloat(ipwmL, writeSQRTSensorCalibrationTable.Data, 13);
            // On a little-endian host b4[1] is the high byte, so 1000 goes out as 0x03, 0xE8.
            byte[] b4 = BitConverter.GetBytes(tRefBin);
            writeSQRTSensorCalibrationTable.Data[17] = b4[1];
            writeSQRTSensorCalibrationTable.Data[18] = b4[0];

            byte[] receivData = new byte[48];
            int receiveLenght = 0;

            if (port.SendFrame(writeSQRTSensorCalibrationTable.Buffer,
                writeSQRTSensorCalibrationTable.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);
                byte[] d = replay.Data;
                if (d.Length >= 14)
                {
                    this.ipwmA = Converters.GetFloat(d, 0);
                    this.ipwmB = Converters.GetFloat(d, 4);
                    this.ipwmL = Converters.GetFloat(d, 8);
                    byte[] y = new byte[2];
                    y[1] = d[12];
                    y[0] = d[13];
                    tRef = BitConverter.ToUInt16(y, 0);
                }
                return true;
            }
            return false;
        }
        #endregion Command 205 - Read Input Calibration

        #region Command 206 - Read CPU Temp Calibration Polynomial
        /// <summary>
        /// Two coefficients shared by Command206 and Command211, which both write into this array
        /// in place.
        /// </summary>
        private float[] cpuTempPoly = new float[2];
        public float[] CpuTempPoly
        {
            get { return cpuTempPoly; }
        }
        /// <summary>
        /// Sends command 206 with the AccessKey and two floats from table at offsets 5 and 9, then
        /// caches the two floats the device returns. table needs at least two elements.
        /// </summary>
        public bool Command206(IHartModemDriver port, float[] table)
        {
            

            LongFrame writeCPUTempCalibrationPolynomial = new LongFrame(NumberOfPreambles);
            writeCPUTempCalibrationPolynomial.Address = Address;
            writeCPUTempCalibrationPolynomial.Command = 206;
            writeCPUTempCalibrationPolynomial.Data = new byte[13];

            //write security code
            AccessKey.CopyTo(writeCPUTempCalibrationPolynomial.Data, 0);

            // The two floats fill bytes 5 to 12, which is all of the 13-byte Data.
            Converters.SetFloat(table[0], writeCPUTempCalibrationPolynomial.Data, 5);
            Converters.SetFloat(table[1], writeCPUTempCalibrationPolynomial.Data, 9);

            byte[] receivData = new byte[48];
            int receiveLenght = 0;

            if (port.SendFrame(writeCPUTempCalibrationPolynomial.Buffer,
                writeCPUTempCalibrationPolynomial.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);
                byte[] d = replay.Data;
                if (d.Length >= 8)
                {
                    cpuTempPoly[0] = Converters.GetFloat(d, 0);
                    cpuTempPoly[1] = Converters.GetFloat(d, 4);
                }
                return true;
            }

            return false;
        }
        #endregion Command 206 - Read CPU Temp Calibration Polynomial

        #region Command 211 - Read Resistance Default Lines
        /// <summary>
        /// Sends command 211 with only the AccessKey and decodes a two-float reply into
        /// cpuTempPoly, the same array and layout that Command206 uses.
        /// </summary>
        public bool Command211(IHartModemDriver port)
        {
            LongFrame setResistanceSensorArrayDefaultLinesToDefaultValues = new LongFrame(NumberOfPreambles);
            setResistanceSensorArrayDefaultLinesToDefaultValues.Address = Address;
            setResistanceSensorArrayDefaultLinesToDefaultValues.Command = 211;
            setResistanceSensorArrayDefaultLinesToDefaultValues.Data = new byte[5];

            //write security code
            AccessKey.CopyTo(setResistanceSensorArrayDefaultLinesToDefaultValues.Data, 0);

            byte[] receivData = new byte[48];
            int receiveLenght = 0;

            if (port.SendFrame(setResistanceSensorArrayDefaultLinesToDefaultValues.Buffer,
                setResistanceSensorArrayDefaultLinesToDefaultValues.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);
                byte[] d = replay.Data;
                // Floats at 0 and 4 need 8 bytes; a shorter reply leaves cpuTempPoly as it was.
                if (d.Length >= 8)
                {
                    cpuTempPoly[0] = Converters.GetFloat(d, 0);
                    cpuTempPoly[1] = Converters.GetFloat(d, 4);
                }
                return true;
            }

            return false;
        }
        #endregion Command 211 - Read Resistance Default Lines

        #region Command 210 - Read Polyresistor Default Values
        /// <summary>
        /// Sends command 210 with only the AccessKey and keeps just the reply status; no cached
        /// value changes.
        /// </summary>
        public bool Command210(IHartModemDriver port)
        {
            LongFrame setPolyResistorDefaultValues = new LongFrame(NumberOfPreambles);
            setPolyResistorDefaultValues.Address = Address;
            setPolyResistorDefaultValues.Command = 210;
            setPolyResistorDefaultValues.Data = new byte[5];

            //write security code
            AccessKey.CopyTo(setPolyResistorDefaultValues.Data, 0);

            byte[] receivData = new byte[48];
            int receiveLenght = 0;

            if (port.SendFrame(setPolyResistorDefaultValues.Buffer,
                setPolyResistorDefaultValues.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);
                return true;
            }

            return false;
        }
        #endregion Command 210 - Read Polyresistor Default Values

        #region Command 244 - Read Firmware Revision
        /// <summary>
        /// masterRev, slaveRev, cpuRev and the two strings are filled only by Command244.
        /// </summary>
        private UInt16 masterRev;
        public UInt16 MasterRev
        {
            get { return masterRev; }
        }
        private UInt16 slaveRev;
        public UInt16 SlaveRev
        {
            get { return slaveRev; }
        }
        private UInt16 cpuRev;
        public UInt16 CpuRev
        {
            get { return cpuRev; }
        }
        private string cpuCompileDate = string.Empty;
        public string CpuCompileDate
        {
            get { return cpuCompileDate; }
        }
        private string cpuRevDescr = string.Empty;
        public string CpuRevDescr
        {
            get { return cpuRevDescr; }
        }
        /// <summary>
        /// Sends command 244 with no request data and decodes three 16-bit values and two
        /// fixed-width ASCII strings from a reply of at least 25 bytes.
        /// </summary>
        public bool Command244(IHartModemDriver port)
        {
            LongFrame transmitterFirmwareMasterRevision = new LongFrame(NumberOfPreambles);
            transmitterFirmwareMasterRevision.Address = Address;
            transmitterFirmwareMasterRevision.Command = 244;

            byte[] receivData = new byte[64];
            int receiveLenght = 0;

            if (port.SendFrame(transmitterFirmwareMasterRevision.Buffer,
                transmitterFirmwareMasterRevision.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);
                // Layout: three 16-bit values at 0, 2 and 4, a 12-byte string at 6 and a 7-byte
                // string at 18; the last byte read is 24.
                if (replay.Data.Length >= 25)
                {
                    masterRev = Converters.GetUInt16(replay.Data, 0);
                    slaveRev = Converters.GetUInt16(replay.Data, 2);
                    cpuRev = Converters.GetUInt16(replay.Data, 4);
                    // The string is exactly 12 characters; padding bytes sent by the device stay
                    // in it as characters because nothing trims them.
                    cpuCompileDate = Encoding.ASCII.GetString(replay.Data, 6, 12);
                    // Bytes 18 to 24 become a 7-character string, decoded without trimming as
                    // above.
                    cpuRevDescr = Encoding.ASCII.GetString(replay.Data, 18, 7);
                }
                return true;
            }
            return false;
        }
        #endregion Command 244 - Read Firmware Revision

        #region Command 245 - Read DCO
        /// <summary>
        /// Signed value, so a reply of 0xFF, 0xFE is read as -2.
        /// </summary>
        private Int16 dcoError;
        public Int16 DCOError
        {
            get { return dcoError; }
        }
        private byte dcoConfig;
        public byte DCOConfig
        {
            get { return dcoConfig; }
        }
        /// <summary>
        /// Sends command 245 with the AccessKey and decodes a signed big-endian 16-bit error from
        /// bytes 0 and 1 and a config byte from byte 2.
        /// </summary>
        public bool Command245(IHartModemDriver port)
        {
            LongFrame firmwareDCO = new LongFrame(NumberOfPreambles);
            firmwareDCO.Address = Address;
            firmwareDCO.Command = 245;
            firmwareDCO.Data = new byte[5];
            AccessKey.CopyTo(firmwareDCO.Data, 0);

            byte[] receivData = new byte[56];
            int receiveLenght = 0;

            if (port.SendFrame(firmwareDCO.Buffer,
                firmwareDCO.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new Command245Status(replay.Status);
                if (replay.Data.Length >= 3)
                {
                    // The two bytes are swapped for BitConverter, so big-endian 0x00, 0x0A gives
                    // 10.
                    byte[] data = new byte[] { replay.Data[1], replay.Data[0] };
                    dcoError = BitConverter.ToInt16(data, 0);
                    dcoConfig = replay.Data[2];
                }
                return true;
            }
            return false;
        }
        #endregion Command 245 - Read DCO

        #region Command 246 - Write Customer Security Code
        /// <summary>
        /// Sends command 246 with the old and new four-byte security codes back to back and keeps
        /// only the reply status.
        /// </summary>
        public bool Command246(IHartModemDriver port, CustomerSecurityCode oldCode, CustomerSecurityCode newCode)
        {
            LongFrame writeCustomerSecurityCode = new LongFrame(NumberOfPreambles);
            writeCustomerSecurityCode.Address = Address;
            writeCustomerSecurityCode.Command = 246;
            writeCustomerSecurityCode.Data = new byte[4 * 2];
            // Copies the first four bytes of the old code into Data[0] to Data[3]; a Code shorter
            // than four bytes makes Array.Copy throw.
            Array.Copy(oldCode.Code, writeCustomerSecurityCode.Data, 4);
            // The new code fills Data[4] to Data[7], right after the old one.
            Array.Copy(newCode.Code, 0, writeCustomerSecurityCode.Data, 4, 4);

            byte[] receivData = new byte[56];
            int receiveLenght = 0;

            if (port.SendFrame(writeCustomerSecurityCode.Buffer,
                writeCustomerSecurityCode.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);
                return true;
            }

            return false;
        }
        #endregion Command 246 - Write Customer Security Code

        #region Command 247 - Read Write Protect
        /// <summary>
        /// Sends command 247 with a four-byte security code and a protect code in byte 4, then
        /// stores reply byte 4 in the inherited writeProtectCode.
        /// </summary>
        public bool Command247(IHartModemDriver port, CustomerSecurityCode securityCode, byte protectCode)
        {
            LongFrame readWriteProtect = new LongFrame(NumberOfPreambles);
            readWriteProtect.Address = Address;
            readWriteProtect.Command = 247;
            readWriteProtect.Data = new byte[5];
            Array.Copy(securityCode.Code, readWriteProtect.Data, 4);
            readWriteProtect.Data[4] = protectCode;

            byte[] receivData = new byte[56];
            int receiveLenght = 0;

            if (port.SendFrame(readWriteProtect.Buffer,
                readWriteProtect.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);

                // Only byte 4 is read, but the reply must hold 5 bytes for it to exist.
                if (replay.Data.Length >= 5)
                {
                    writeProtectCode = replay.Data[4];

                }
                return true;
            }
            return false;
        }
        #endregion Command 247 - Read Write Protect

        #region Command 249 - Read Secondary DC Values
        /// <summary>
        /// The FloatReading fields in this region are filled only by Command249.
        /// </summary>
        private FloatReading chan0Nk;
        public FloatReading Chan0_Nk
        {
            get { return chan0Nk; }
        }
        private FloatReading chan1Nk;
        public FloatReading Chan1_Nk
        {
            get { return chan1Nk; }
        }
        private FloatReading cJRez;
        public FloatReading CjRez
        {
            get { return cJRez; }
        }
        private FloatReading cJTemp;
        public FloatReading CJ_Temp
        {
            get { return cJTemp; }
        }
        /// <summary>
        /// Sends command 249 with no request data and decodes four FloatReading values that sit
        /// five bytes apart from offset 1; byte 0 is not read.
        /// </summary>
        public bool Command249(IHartModemDriver port)
        {
            LongFrame readSecondaryDCValues = new LongFrame(NumberOfPreambles);
            readSecondaryDCValues.Address = Address;
            readSecondaryDCValues.Command = 249;

            byte[] receivData = new byte[64];
            int receiveLenght = 0;

            if (port.SendFrame(readSecondaryDCValues.Buffer,
                readSecondaryDCValues.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);
                // The last reading starts at 16 and takes five bytes, so 21 are needed.
                if (replay.Data.Length >= 21)
                {
                    // Offsets 1, 6, 11 and 16 step by five; moving one reading means moving all
                    // that follow.
                    chan0Nk = new FloatReading(replay.Data, 1);
                    chan1Nk = new FloatReading(replay.Data, 6);
                    cJRez = new FloatReading(replay.Data, 11);
                    cJTemp = new FloatReading(replay.Data, 16);
                }
                return true;
            }
            return false;
        }
        #endregion Command 249 - Read Secondary DC Values

        #region Command 250 - Read Compensation DC Values
        private FloatReading chan0;
        public FloatReading Chan0
        {
            get { return chan0; }
        }
        private FloatReading chan1;
        public FloatReading Chan1
        {
            get { return chan1; }
        }
        /// <summary>
        /// Sends command 250 with no request data and decodes two FloatReading values at offsets 1
        /// and 6; the second ends at byte 10, hence the 11-byte minimum.
        /// </summary>
        public bool Command250(IHartModemDriver port)
        {
            LongFrame readCompensationDCValues = new LongFrame(NumberOfPreambles);
            readCompensationDCValues.Address = Address;
            readCompensationDCValues.Command = 250;

            byte[] receivData = new byte[64];
            int receiveLenght = 0;

            if (port.SendFrame(readCompensationDCValues.Buffer,
                readCompensationDCValues.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);
                if (replay.Data.Length >= 11)
                {
                    chan0 = new FloatReading(replay.Data, 1);
                    chan1 = new FloatReading(replay.Data, 6);
                }
                return true;
            }
            return false;
        }
        #endregion Command 250 - Read Compensation DC Values

        #region Command 251 - Read Sensor Temp DC Values
        private FloatReading chan0CJComp;
        public FloatReading Chan0_CJComp
        {
            get { return chan0CJComp; }
        }
        private FloatReading chan1CJComp;
        public FloatReading Chan1_CJComp
        {
            get { return chan1CJComp; }
        }
        /// <summary>
        /// Sends command 251 with no request data and decodes two FloatReading values at offsets 1
        /// and 6, with the same 11-byte minimum as Command250.
        /// </summary>
        public bool Command251(IHartModemDriver port)
        {
            LongFrame readSensorTempDCValues = new LongFrame(NumberOfPreambles);
            readSensorTempDCValues.Address = Address;
            readSensorTempDCValues.Command = 251;

            byte[] receivData = new byte[64];
            int receiveLenght = 0;

            if (port.SendFrame(readSensorTempDCValues.Buffer,
                readSensorTempDCValues.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);
                if (replay.Data.Length >= 11)
                {
                    chan0CJComp = new FloatReading(replay.Data, 1);
                    chan1CJComp = new FloatReading(replay.Data, 6);
                }
                return true;
            }
            return false;
        }
        #endregion Command 251 - Read Sensor Temp DC Values

        #region Command 252 - Read Linearization DC Values
        private FloatReading chan0Lin;
        public FloatReading Chan0_Lin
        {
            get { return chan0Lin; }
        }
        private FloatReading chan1Lin;
        public FloatReading Chan1_Lin
        {
            get { return chan1Lin; }
        }
        /// <summary>
        /// Sends command 252 with no request data and decodes two FloatReading values at 1 and 6
        /// into the linearization readings, again needing 11 bytes.
        /// </summary>
        public bool Command252(IHartModemDriver port)
        {
            LongFrame readLinearizationDCValues = new LongFrame(NumberOfPreambles);
            readLinearizationDCValues.Address = Address;
            readLinearizationDCValues.Command = 252;

            byte[] receivData = new byte[64];
            int receiveLenght = 0;

            if (port.SendFrame(readLinearizationDCValues.Buffer,
                readLinearizationDCValues.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);
                if (replay.Data.Length >= 11)
                {
                    chan0Lin = new FloatReading(replay.Data, 1);
                    chan1Lin = new FloatReading(replay.Data, 6);
                }
                return true;
            }
            return false;
        }
        #endregion Command 252 - Read Linearization DC Values

        #region Command 253 - Read Secondary Variables
        private FloatReading secondaryValue1;
        public FloatReading SecondaryValue1
        {
            get { return secondaryValue1; }
        }
        private FloatReading secondaryValue2;
        public FloatReading SecondaryValue2
        {
            get { return secondaryValue2; }
        }
        private FloatReading primaryValue_NoDamp;
        public FloatReading PrimaryValue_NoDamp
        {
            get { return primaryValue_NoDamp; }
        }
        /// <summary>
        /// Sends command 253 with no request data and decodes three FloatReading values at offsets
        /// 1, 6 and 11.
        /// </summary>
        public bool Command253(IHartModemDriver port)
        {
            LongFrame readSecondaryVariables = new LongFrame(NumberOfPreambles);
            readSecondaryVariables.Address = Address;
            readSecondaryVariables.Command = 253;

            byte[] receivData = new byte[64];
            int receiveLenght = 0;

            if (port.SendFrame(readSecondaryVariables.Buffer,
                readSecondaryVariables.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);
                // The third reading starts at 11 and takes five bytes, so 16 are needed.
                if (replay.Data.Length >= 16)
                {
                    secondaryValue1 = new FloatReading(replay.Data, 1);
                    secondaryValue2 = new FloatReading(replay.Data, 6);
                    primaryValue_NoDamp = new FloatReading(replay.Data, 11);
                }
                return true;
            }
            return false;
        }
        #endregion Command 253 - Read Secondary Variables

        #region Command 254 - Read Measured Sensor and CPU Temp DC Values
        private FloatReading pV;
        public FloatReading PV
        {
            get { return pV; }
        }
        private FloatReading pVPR;
        public FloatReading PvPr
        {
            get { return pVPR; }
        }
        private FloatReading pVI;
        public FloatReading PVI
        {
            get { return pVI; }
        }
        private FloatReading pVI_Cal;
        public FloatReading PviCal
        {
            get { return pVI_Cal; }
        }
        /// <summary>
        /// Sends command 254 with no request data and decodes four FloatReading values at offsets
        /// 1, 6, 11 and 16.
        /// </summary>
        public bool Command254(IHartModemDriver port)
        {
            LongFrame readMeasuredSensorAndCPUTempDCValues = new LongFrame(NumberOfPreambles);
            readMeasuredSensorAndCPUTempDCValues.Address = Address;
            readMeasuredSensorAndCPUTempDCValues.Command = 254;

            byte[] receivData = new byte[64];
            int receiveLenght = 0;

            if (port.SendFrame(readMeasuredSensorAndCPUTempDCValues.Buffer,
                readMeasuredSensorAndCPUTempDCValues.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);
                // The reply needs 21 bytes, as in Command249, because the fourth reading ends at
                // byte 20.
                if (replay.Data.Length >= 21)
                {
                    pV = new FloatReading(replay.Data, 1);
                    pVPR = new FloatReading(replay.Data, 6);
                    pVI = new FloatReading(replay.Data, 11);
                    pVI_Cal = new FloatReading(replay.Data, 16);
                }
                return true;
            }
            return false;
        }
        #endregion Command 254 - Read Measured Sensor and CPU Temp DC Values

        #region Command 255 - Read Internal Values
        /// <summary>
        /// Filled by Command255 with the same GetTemp scaling as tempADC, but from reply bytes 0 to
        /// 2.
        /// </summary>
        private float tempADC_255;
        public float TempAdc255
        {
            get { return tempADC_255; }
        }
        private FloatReading ain1;
        public FloatReading AIN1
        {
            get { return ain1; }
        }
        private FloatReading ain1Comp;
        public FloatReading AIN1_Comp
        {
            get { return ain1Comp; }
        }
        private FloatReading ain2;
        public FloatReading AIN2
        {
            get { return ain2; }
        }
        private FloatReading ain2Comp;
        public FloatReading AIN2_Comp
        {
            get { return ain2Comp; }
        }
        /// <summary>
        /// Sends command 255 with no request data and decodes a 24-bit temperature at offset 0 and
        /// four FloatReading values at 3, 8, 13 and 18.
        /// </summary>
        public bool Command255(IHartModemDriver port)
        {
            LongFrame readInternalValues = new LongFrame(NumberOfPreambles);
            readInternalValues.Address = Address;
            readInternalValues.Command = 255;

            byte[] receivData = new byte[64];
            int receiveLenght = 0;

            if (port.SendFrame(readInternalValues.Buffer, readInternalValues.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);
                // The last reading ends at byte 22, so 23 bytes are needed.
                if (replay.Data.Length >= 23)
                {
                    // Here the three temperature bytes start at 0, unlike command 201 where they
                    // start at 3; the readings follow straight after at 3.
                    tempADC_255 = GetTemp(replay.Data, 0);
                    ain1 = new FloatReading(replay.Data, 3);
                    ain1Comp = new FloatReading(replay.Data, 8);
                    ain2 = new FloatReading(replay.Data, 13);
                    ain2Comp = new FloatReading(replay.Data, 18);
                }
                return true;
            }
            return false;
        }
        #endregion Command 255 - Read Internal Values

        #region Command 200 - Write to Arbitrary Address
        /// <summary>
        /// Sends command 200 with the AccessKey, a command byte, a byte count, a 16-bit address and
        /// an optional payload. It copies the raw reply data into replyData when that buffer is
        /// large enough. replyNob reports how many bytes were copied and is 0 otherwise.
        /// </summary>
        public bool Command200(IHartModemDriver port, byte cmd, byte nob, UInt16 addr, byte[] data, byte[] replyData, out byte replyNob)
        {
            // The fixed header is 9 bytes: key 0 to 4, cmd 5, nob 6 and address 7 and 8.
            int len = 9;
            replyNob = 0;
            // A payload is added only when cmd is non-zero and data is given; for example cmd 1
            // with nob 4 gives 13 bytes, while cmd 0 keeps 9 even though nob is still sent in byte
            // 6.
            if ((cmd != 0x00) && (data != null))
            {
                len += nob;
            }

            LongFrame req = new LongFrame(NumberOfPreambles);
            req.Address = Address;
            req.Command = 200;
            req.Data = new byte[len];

            AccessKey.CopyTo(req.Data, 0);
            req.Data[5] = cmd;
            req.Data[6] = nob;
            // On a little-endian host addrBytes[1] is the high byte, so address 0x1234 goes out as
            // 0x12, 0x34.
            byte[] addrBytes = BitConverter.GetBytes(addr);
            req.Data[7] = addrBytes[1];
            req.Data[8] = addrBytes[0];

            // This must use the same condition as the length above, or Data would be too short;
            // data must hold at least nob bytes for Array.Copy.
            if ((cmd != 0x00) && (data != null))
            {
                Array.Copy(data, 0, req.Data, 9, nob);
            }

            byte[] recivedData = new byte[64];
            int recLen = 0;

            if (port.SendFrame(req.Buffer, req.Length, recivedData, out recLen))
            {
                LongReplyFrame resp;
                if (!LongReplyFrame.TryParse(recivedData, out resp))
                    return false;

                status = new Command200Status(resp.Status);

                // A null replyData, or a reply longer than it, skips the copy and leaves replyNob
                // at 0 while still returning true.
                if ((replyData != null) && (resp.Data.Length <= replyData.Length))
                {
                    Array.Copy(resp.Data, replyData, resp.Data.Length);
                    // The byte cast is lossless because the reply has to fit the caller's buffer
                    // before this line runs.
                    replyNob = (byte)resp.Data.Length;
                }

                return true;
            }
            return false;
            
        }
        #endregion Command 200 - Write to Arbitrary Address

        #region Command 212 - Read Digital Filter Threshold
        /// <summary>
        /// Written by Command212 and Command213 from reply bytes 0 to 3.
        /// </summary>
        private float filterThresholdValue;
        public float FilterThresholdValue
        {
            get { return filterThresholdValue; }
        }
        /// <summary>
        /// Sends command 212 with no request data and caches the four-byte float at reply offset 0.
        /// </summary>
        public bool Command212(IHartModemDriver port)
        {
            LongFrame readDigitalFilterThreshold = new LongFrame(NumberOfPreambles);
            readDigitalFilterThreshold.Address = Address;
            readDigitalFilterThreshold.Command = 212;
     
            byte[] receivData = new byte[32];
            int receiveLenght = 0;

            if (port.SendFrame(readDigitalFilterThreshold.Buffer,
                readDigitalFilterThreshold.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);
                if (replay.Data.Length >= 4)
                {
                    filterThresholdValue = Converters.GetFloat(replay.Data, 0);
                }
                return true;
            }
        
            return false;
        }
        #endregion Command 212 - Read Digital Filter Threshold

        #region Command 213 - Write Digital Filter Threshold
        /// <summary>
        /// Sends command 213 with a single float at offset 0 and caches the threshold the device
        /// returns.
        /// </summary>
        public bool Command213(IHartModemDriver port, float value)
        {
            LongFrame writeDigitalFilterThreshold = new LongFrame(NumberOfPreambles);
            writeDigitalFilterThreshold.Address = Address;
            writeDigitalFilterThreshold.Command = 213;
            writeDigitalFilterThreshold.Data = new byte[4];

            Converters.SetFloat(value, writeDigitalFilterThreshold.Data, 0);

            byte[] receivData = new byte[32];
            int receiveLenght = 0;

            if (port.SendFrame(writeDigitalFilterThreshold.Buffer,
                writeDigitalFilterThreshold.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);
                if (replay.Data.Length >= 4)
                {
                    filterThresholdValue = Converters.GetFloat(replay.Data, 0);
                }
                return true;
            }

            return false;
        }
        #endregion Command 213 - Write Digital Filter Threshold

        #region Command 214 - Read Digital Filters Enable Mask
        /// <summary>
        /// Read by Command214 and also used by Command215 as the source of the low six bits it
        /// sends.
        /// </summary>
        private DigitalFiltersEnableMask filtersEnableMask;
        public DigitalFiltersEnableMask FiltersEnableMask
        {
            get { return filtersEnableMask; }
        }
        /// <summary>
        /// Sends command 214 with no request data and caches reply byte 0 as the enable mask.
        /// </summary>
        public bool Command214(IHartModemDriver port)
        {
            LongFrame readDigitalFiltersEnableMask = new LongFrame(NumberOfPreambles);
            readDigitalFiltersEnableMask.Address = Address;
            readDigitalFiltersEnableMask.Command = 214;

            byte[] receivData = new byte[32];
            int receiveLenght = 0;

            if (port.SendFrame(readDigitalFiltersEnableMask.Buffer,
                readDigitalFiltersEnableMask.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

               
                status = new ResponseStatus(replay.Status);
                if (replay.Data.Length >= 1)
                {
                    filtersEnableMask = (DigitalFiltersEnableMask)replay.Data[0];
                }

                return true;
            }
        
            return false;
        }
        #endregion Command 214 - Read Digital Filters Enable Mask

        #region Command 215 - Write Digital Filters Enable Mask
        /// <summary>
        /// Sends command 215 with a mask byte whose low six bits come from the cached
        /// filtersEnableMask and whose top two bits come from value. It then caches the mask the
        /// device returns. Calling Command214 first makes the low bits match the device.
        /// </summary>
        public bool Command215(IHartModemDriver port, DigitalFiltersEnableMask value)
        {
            LongFrame writeDigitalFiltersEnableMask = new LongFrame(NumberOfPreambles);
            writeDigitalFiltersEnableMask.Address = Address;
            writeDigitalFiltersEnableMask.Command = 215;
            writeDigitalFiltersEnableMask.Data = new byte[1];

            // Clears bits 6 and 7 of the cached mask before sending; this change stays even when
            // sending or parsing fails.
            filtersEnableMask  &= (DigitalFiltersEnableMask)63;
            // Only bits 6 and 7 of value are used. For example, a cached 0x05 and a value of 0xC3
            // give 0x05 | 0xC0 = 0xC5.
            writeDigitalFiltersEnableMask.Data[0] = (byte)(filtersEnableMask | (value & (DigitalFiltersEnableMask)192));
            
            byte[] receivData = new byte[32];
            int receiveLenght = 0;

            if (port.SendFrame(writeDigitalFiltersEnableMask.Buffer,
                writeDigitalFiltersEnableMask.Length, receivData, out receiveLenght))
            {
                LongReplyFrame replay;
                if (!LongReplyFrame.TryParse(receivData, out replay))
                    return false;

                status = new ResponseStatus(replay.Status);
                // Only a reply with at least one data byte overwrites the cache, so otherwise it
                // keeps the cleared top bits from above.
                if (replay.Data.Length >= 1)
                {
                    filtersEnableMask = (DigitalFiltersEnableMask)replay.Data[0];
                }
                return true;
            }
        
            return false;
        }
        #endregion Command 215 - Write Digital Filters Enable Mask
    }
}
