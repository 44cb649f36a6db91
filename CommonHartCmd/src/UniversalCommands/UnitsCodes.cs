using System.ComponentModel;

namespace CommonHartCmd.UniversalCommands
{
    /// <summary>
    /// The byte value is the code sent to the device. Description, where present, is the display
    /// symbol. Members without one fall back to their name.
    /// </summary>
    public enum UnitsCodes : byte
    {
        /// <summary>
        /// None has an empty Description, so it shows as blank.
        /// </summary>
        [Description("")]None = 0,
        InH2O = 1,             // Inches of water @68 deg F
        InHg = 2,              // Inches of mercury @0 deg C
        FtH2O = 3,             // Feet of water @68deg F
        mmH2O = 4,             // Millimeter of water @68 deg F
        mmHg = 5,              // Millimeters of mercury @0 deg C
        psi = 6,               // Pounds per square inch
        bar = 7,               // Bars
        mbar = 8,              // Millibars
        [Description("g/cm2")]g_SqCm = 9,           // Grams per square centimeter
        [Description("kg/cm2")]kg_SqCm = 10,         // Kilograms per square centimeter
        /// <summary>
        /// Members are named PA and kPA, while their Description gives Pa and kPa.
        /// </summary>
        [Description("Pa")]PA = 11,             // Pascals
        [Description("kPa")]kPA = 12,           // Kilopascals
        torr = 13,              // Torrs
        [Description("atm")]ATM = 14,            // Atmospheres
        /// <summary>
        /// Temperature codes start at 32, leaving 15 to 31 unnamed here.
        /// </summary>
        [Description("°C")]Celsius = 32,
        [Description("°F")]Fahrenheit = 33,
        [Description("°Rk")]Rankine = 34,
        [Description("K")]Kelvin = 35,
        [Description("mV")]mV = 36,
        [Description("Ω")]Ohm = 37,
        [Description("%")]Percent = 57,
        [Description("V")]Volt = 58,
        /// <summary>
        /// The values do not follow declaration order. kOhm is 163 and is listed before 145.
        /// </summary>
        [Description("kΩ")]kOhm = 163,
        /// <summary>
        /// Same quantity as InH2O but at a different reference temperature, so the two codes are
        /// not interchangeable.
        /// </summary>
        [Description("InH20 @60°F")]in_H2O_60_degrees_F = 145,	//Inches of water @60 deg F        
        [Description("mH20 @4°C")]m_H2O_4_degrees_C = 171, //Meters of water @4 deg C
        [Description("MPa")]MPa = 237, //Megapascals
        [Description("InH20 @4°C")]in_H2O_4_degrees_C = 238, //Inches of water @4 deg C
        [Description("mmH20 @4°C")]mm_H2O_4_degrees_C = 239, //Millimeters of water @4 deg C
    }
}
