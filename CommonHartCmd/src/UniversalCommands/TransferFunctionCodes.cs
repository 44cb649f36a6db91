/*
 * Byte codes for how a measured value maps to output, each with a Polish Description label.
 */
using System.ComponentModel;

namespace CommonHartCmd.UniversalCommands
{
    public enum TransferFunctionCodes : byte
    {
        [Description("Liniowa")]
        Linear = 0,
        [Description("Pierwiastkowa")]
        Square = 1,
        [Description("Pierwiastek(x^3)")]
        Square3 = 2,
        [Description("Pierwiastek(x^5)")]
        Square5 = 3,
        [Description("Specjalna")]
        Special = 4,
        [Description("Kwadratowa")]
        Quadratic = 5,
        /// <summary>
        /// Codes 249, 251 and 252 stand apart from 0–5 and mark the manufacturer, none and other
        /// cases.
        /// </summary>
        [Description("Producenta")]
        ManufacturerSpecific = 249,
        [Description("Brak")]
        None = 251,
        [Description("Inna")]
        Unknown = 252
    }
}
