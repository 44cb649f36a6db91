/*
 * Defines the universal HART command set and the device data it exposes. Each CommandN method
 * sends through the given modem driver and returns true on success. The properties are getters
 * only, so their values change only inside the implementing class, and callers read them after a
 * command. Several command parameters have the same type as a property, pairing a read value with
 * a write.
 */
using System;
using CommonHartCmd;

namespace CommonHartCmd.UniversalCommands
{
    public interface IHartUniversalCommands
    {
        ResponseStatus Status { get; }
        byte[] Address { get; }
        byte PollingAddress { get; }
        byte ManufacturerIdentificationCode { get; }
        byte ManufacturerDeviceTypeCode { get; }
        byte NumberOfPreambles { get; }
        byte UniversalCommandRevision { get; }
        byte TransmitterSpecificCmdRevision { get; }
        byte SoftwareRevision { get; }
        byte HardwareRevision { get; }
        byte DeviceFunctionFlags { get; }
        int DeviceIdNumber { get; }

        UnitsCodes PVUnitsCode { get; }
        float PrimaryVariable { get; }
        float Current { get; }
        float PercentOfRange { get; }
        UnitsCodes SVUnitsCode { get; }
        float SecondVariable { get; }
        UnitsCodes TVUnitsCode { get; }
        float ThirdVariable { get; }
        UnitsCodes FVUnitsCode { get; }
        float FourthVariable { get; }

        /// <summary>
        /// These PackedAscii values match the argument types of Command17 and Command18.
        /// </summary>
        PackedAscii Message { get; }
        PackedAscii Tag { get; }
        PackedAscii Descriptor { get; }
        DateTime Date { get; }
        int SensorSerialNumber { get; }
        float UpperSensorLimit { get; }
        float LowerSensorLimit { get; }
        float MinimumSpan { get; }
        UnitsCodes SensorLimitUnitsCode { get; }
        byte AlarmSelectCode { get; }
        TransferFunctionCodes TransferFunctionCode { get; }
        float UpperRangeValue { get; }
        float LowerRangeValue { get; }
        float DampingValue { get; }
        byte WriteProtectCode { get; }
        byte PrivateLabelDistributorCode { get; }
        UInt32 FinalAssemblyNumber { get; }

        /// <summary>
        /// Command0 and Command6 take the byte named poolAddr; the other commands take only the
        /// driver or the values to write.
        /// </summary>
        bool Command0(IHartModemDriver port, byte poolAddr);
        bool Command1(IHartModemDriver port);
        bool Command2(IHartModemDriver port);
        bool Command3(IHartModemDriver port);
        bool Command6(IHartModemDriver port, byte poolAddr);
        bool Command12(IHartModemDriver port);
        bool Command13(IHartModemDriver port);
        bool Command14(IHartModemDriver port);
        bool Command15(IHartModemDriver port);
        bool Command16(IHartModemDriver port);
        bool Command17(IHartModemDriver port, PackedAscii message);
        /// <summary>
        /// Tag, descriptor and date go together in one call, matching the Tag, Descriptor and Date
        /// properties.
        /// </summary>
        bool Command18(IHartModemDriver port, PackedAscii tag, PackedAscii descriptor, DateTime date);
        /// <summary>
        /// Takes UInt32, the same type as FinalAssemblyNumber.
        /// </summary>
        bool Command19(IHartModemDriver port, UInt32 finalAssemblyNumber);
    }
}
