/*
 * Names each bit of a field device status byte, with OK meaning no bit is set.
 */
namespace CommonHartCmd.UniversalCommands
{
    /// <summary>
    /// Without [Flags], a combined byte formats as a number, so test single bits with bitwise AND.
    /// </summary>
    public enum FieldDeviceStatusFlags : byte
    {
        FieldDeviceMalfunction = 0x80,
        ConfigurationChanged = 0x40,
        ColdStart = 0x20,
        MoreStatusAvailable = 0x10,
        PrimaryVariableAnalogOutputFixed = 0x08,
        PrimaryVariableAnalogOutputSaturated = 0x04,
        NonPrimaryVariableOutOfLimits = 0x02,
        PrimaryVariableOutOfLimits = 0x01,
        OK = 0x00
    }
}
