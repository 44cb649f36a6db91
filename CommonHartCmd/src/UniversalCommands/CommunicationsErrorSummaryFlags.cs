/*
 * Names the individual error bits of a communications summary byte; [Flags] lets combined values
 * format and be tested as sets.
 */
using System;

namespace CommonHartCmd.UniversalCommands
{
    [Flags]
    public enum CommunicationsErrorSummaryFlags : byte
    {
        VerticalParityError = 0x40,
        OverrunError = 0x20,
        FramingError = 0x10,
        LongitudalParityError = 0x08,
        None = 0x00,
        BufferOverflow = 0x02
    }
}
