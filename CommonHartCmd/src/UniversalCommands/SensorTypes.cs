/*
 * Byte codes naming a sensor's linearization: none, a user table, resistance thermometers of
 * platinum, nickel or copper, and thermocouples. Each member carries a Description text. The
 * numeric value is the code, not the member order, so changing a value changes the code.
 */
using System;
using System.ComponentModel;

namespace CommonHartCmd.UniversalCommands
{
    public enum SensorTypes : byte
    {
        /// <summary>
        /// None and UserTable have infinite limits in SensorLimits, so any finite reading falls
        /// within them.
        /// </summary>
        [Description("No linearization")] None = 0,
        [Description("Linearization table")] UserTable = 1,

        /// <summary>
        /// Resistance codes are not contiguous (100–108, 145–155 and 240–242); the members are
        /// grouped here by element and size instead.
        /// </summary>
        [Description("Pt10 α=0.003850 (IEC 751)")] PT10_3850 = 100,
        [Description("Pt10 α=0.003916 (JIS C1604-81)")] PT10_3916 = 106,
        [Description("Pt10 W100=1.3910 (GOST 6651-94)")] PT10_391 = 145,
        [Description("Pt50 α=0.003850 (IEC 751)")] PT50_3850 = 101,
        [Description("Pt50 α=0.003916 (JIS C1604-81)")] PT50_3916 = 107,
        [Description("Pt50 W100=1.3910 (GOST 6651-94)")] PT50_391 = 146,
        [Description("Pt100 α=0.003850 (IEC 751)")] PT100_3850 = 102,
        [Description("Pt100 α=0.003916 (JIS C1604-81)")] PT100_3916 = 108,
        [Description("Pt100 W100=1.3910 (GOST 6651-94)")] PT100_391 = 147,
        [Description("Pt200 α=0.003850 (IEC 751)")] PT200_3850 = 103,
        [Description("Pt500 α=0.003850 (IEC 751)")] PT500_3850 = 104,
        [Description("Pt500 W100=1.3910 (GOST 6651-94)")] PT500_391 = 148,
        [Description("Pt1000 α=0.003850 (IEC 751)")] PT1000_3850 = 105,
        [Description("Pt98 α=0.003923 (SAMA RC-4 – 1966)")] PT98_3923 = 240,
        /// <summary>
        /// Ni100 and Ni100_617G share W100 = 1.617 and the same limits, but use different codes,
        /// 241 and 155.
        /// </summary>
        [Description("Ni100 W100=1.617 (PN-83/M-53952)")] Ni100 = 241,
        [Description("Ni100 W100=1.617 (GOST 6651-94)")] Ni100_617G = 155,
        [Description("Cu50 W100=1.426 (GOST 6651-94)")] Cu50_426G = 150,
        [Description("Cu50 W100=1.428 (GOST 6651-94)")] Cu50_428 = 153,
        [Description("Cu100 W100=1.426 (PN-83/M-53952)")] Cu100 = 242,
        [Description("Cu100 W100=1.426 (GOST 6651-94)")] Cu100_426G = 151,
        [Description("Cu100 W100=1.428 (GOST 6651-94)")] Cu100_428 = 154,

        /// <summary>
        /// Thermocouples occupy 128–144 plus 165. TC_C, TC_D, TC_G, TC_U and 141–144 have no
        /// SensorLimits entry, so asking for their limits throws.
        /// </summary>
        [Description("TC Type B (IEC 584)")] TC_B = 128,
        [Description("TC Type C (ASTM E 988)")] TC_C = 129,
        [Description("TC Type D (ASTM E 988)")] TC_D = 130,
        [Description("TC Type E (IEC 584")] TC_E = 131,
        [Description("TC Type G (ASTM E 988)")] TC_G = 132,
        [Description("TC Type J (IEC 584)")] TC_J = 133,
        [Description("TC Type K (IEC 584)")] TC_K = 134,
        [Description("TC Type N (IEC 584)")] TC_N = 135,
        [Description("TC Type R (IEC 584)")] TC_R = 136,
        [Description("TC Type S (IEC 584)")] TC_S = 137,
        [Description("TC Type T (IEC 584)")] TC_T = 138,
        [Description("TC Type L (DIN 43710)")] TC_L = 139,
        /// <summary>
        /// TC_Lgost sits at 165, outside the 128–144 block, and is listed next to TC_L, whose
        /// limits it shares.
        /// </summary>
        [Description("TC Type L (GOST P 8.585-2001)")] TC_Lgost = 165,
        [Description("TC Type U (DIN 43710)")] TC_U = 140,
        [Description("TC Type Pt20/Pt40")] TC_PT20_PT40 = 141,
        [Description("TC Type Ir/Ir40")] TC_Ir_Ir40 = 142,
        [Description("TC Platine1 II")] TC_Platinel = 143,
        [Description("TC Ni/NiMo")] TC_Ni_NiMo = 144

    }
}
