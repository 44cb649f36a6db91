/*
 * Byte-backed enumerations describing an LCD meter: which quantities it shows, its display mode,
 * whether one is fitted, where the decimal point sits among five digits, and whether local
 * configuration is allowed.
 */
using System;

namespace MPT3HartCmd
{
    /// <summary>
    /// Members are single bits, so they combine: Current | DisplayUnit gives 0x09.
    /// </summary>
    [Flags]
    public enum LcdMeterDisplayVariable : byte
    {
        /// <summary>
        /// 电流
        /// </summary>
        Current = 0x01,
        UserRerange = 0x04,
        DisplayUnit = 0x08
    }

    public enum LcdMeterDisplayMode : byte
    {
        Normal = 0,
        /// <summary>
        /// Implicitly 1.
        /// </summary>
        Reverse
    }

    public enum LcdMeterConfiguration : byte
    {
        /// <summary>
        /// 没有安装
        /// </summary>
        NotInstalled = 0x00,
        /// <summary>
        /// 安装
        /// </summary>
        IntegralLCD = 0x01,
    }
    public enum LcdMeterDisplayDecimalPoint : byte
    {
        /// <summary>
        /// The value is the number of digits left of the point plus one, so XXdotXXX is 3.
        /// </summary>
        dotXXXXX = 1,
        XdotXXXX = 2,
        XXdotXXX = 3,
        XXXdotXX = 4,
        XXXXdotX = 5,
        XXXXXdot = 6
    }

    public enum LcdLocalControl : byte
    {
        /// <summary>
        /// 启用本地LCD的配置
        /// </summary>
        Enabled = 0x00,
        /// <summary>
        /// 禁止本地LCD的配置
        /// </summary>
        Disabled
    }
}
