/*
 * Byte codes choosing whether one sensor value, a difference, an average, a minimum or a maximum
 * is measured.
 */
namespace CommonHartCmd.UniversalCommands
{
    public enum MeasureTypeCodes : byte
    {
        SV1 = 0,
        SV2 = 1,
        SV1_minus_SV2 = 0x80,
        SV2_minus_SV1 = 0x81,
        Average = 0xC0,
        AverageIfBothValid = 0xc1,
        Min = 0xdc,
        Max = 0xdd
    }
}
