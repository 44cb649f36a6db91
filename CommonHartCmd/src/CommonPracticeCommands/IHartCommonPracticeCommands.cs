/*
 * Declares the common-practice HART commands, one method per command number. Each method takes the
 * modem driver to send through plus any values to write, and returns a bool for success. Because
 * it extends the universal interface, one object carries both command sets and reports results
 * through its read-only properties.
 */
using CommonHartCmd;
using CommonHartCmd.UniversalCommands;

namespace CommonHartCmd.CommonPracticeCommands
{
    public interface IHartCommonPracticeCommands : IHartUniversalCommands
    {
        bool Command34(IHartModemDriver port, float dampingValue);
        /// <summary>
        /// The upper range value comes before the lower one, so swapping the arguments swaps the
        /// range.
        /// </summary>
        bool Command35(IHartModemDriver port, UnitsCodes unitsCode, float upperRangeValue, float lowerRangeValue);
        bool Command36(IHartModemDriver port);
        bool Command37(IHartModemDriver port);
        bool Command38(IHartModemDriver port);
        bool Command40(IHartModemDriver port, float fixedCurrent);
        bool Command42(IHartModemDriver port);
        bool Command43(IHartModemDriver port);
        bool Command44(IHartModemDriver port, UnitsCodes unitsCodes);
        bool Command45(IHartModemDriver port, float measuredCurrent);
        bool Command46(IHartModemDriver port, float measuredCurrent);
        bool Command47(IHartModemDriver port, TransferFunctionCodes transferFunctionCode);
        bool Command48(IHartModemDriver port);
        bool Command49(IHartModemDriver port, int sensorSerialNumber);
        bool Command59(IHartModemDriver port, byte numberOfPreambles);
    }
}
