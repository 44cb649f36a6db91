/*
 * Holds the string constants that name the configurator's commands: file and port actions,
 * compensation and UI actions, and HART command numbers with short captions. Most numbered
 * constants have a method with the same number on IHartMasterService. Command1and2, the
 * compensation group, the other-commands group and the memory pair have no single such method.
 * Every value in the class is distinct, so comparing text against a value picks out one constant.
 * The members are C# const fields, so their values are compiled into each caller that references
 * them.
 */
using System;

using LightUIFramework.MVP;

namespace MPT3Configurator
{
    internal static class CommandNames
    {
        #region Global commands
        /// <summary>
        /// File and port actions carry plain captions with no command number, unlike the numbered
        /// HART groups below.
        /// </summary>
        public const String OpenFromFile = "Open file";
        public const String SaveToFile = "Save file";
        public const String SaveAs = "Save As";

        public const String OpenCom = "OpenCom";
        public const String CloseCom = "CloseCom";
        /// <summary>
        /// These act on the device as a whole, and no IHartMasterService method shares their names.
        /// </summary>
        public const String SearchDevice = "Search for device";
        public const String ReadConfiguration = "Read Conf";
        public const String WriteConfiguration = "Write Conf";
        public const String ChangeDevice = "Change device";

        public const String OutputCompensationAndCalibration = "Output compensation";
        public const String ReadOutputCompensationAndCalibrationCoef = "Read out compens coef.";
        #endregion


        #region UniversalCommands
        /// <summary>
        /// Each universal constant from Command0 to Command19 has a method with the same number on
        /// IHartMasterService.
        /// </summary>
        public const String Command0 = "Command0";                                                       
        public const String Command1 = "Command1";
        public const String Command2 = "Command2";             
        /// <summary>
        /// Names commands 1 and 2 together; IHartMasterService has Command1 and Command2 but no
        /// combined method.
        /// </summary>
        public const String Command1and2 = "Command1 and 2";                                                       
        public const String Command3 = "Command3";   
        public const String Command6 = "Command6";

        /// <summary>
        /// From here on, most values add a short caption after the number, so the value is longer
        /// than the constant name.
        /// </summary>
        public const String Command12 = "Command12 - Read message";
        public const String Command13 = "Command13 - Read tag, descriptor, date";
        public const String Command14 = "Command14";
        public const String Command15 = "Command15";
        public const String Command16 = "Command16 - Read final assembly number";
        public const String Command17 = "Command17 - Write message";
        public const String Command18 = "Command18 - Write tag, descriptor, date";
        public const String Command19 = "Command19 - Write final assembly number";
        #endregion

        #region Common Practices Commands
        /// <summary>
        /// Common practice numbers 34 to 49; each one has a method with the same number on
        /// IHartMasterService.
        /// </summary>
        public const String Command34 = "Command34";
        public const String Command35 = "Command35";
        public const String Command36 = "Command36 - Span Button";
        public const String Command37 = "Command37 - Zero Button";
        public const String Command38 = "Command38 - Reset Configuration Changed";
        public const String Command40 = "Command40 - Fixed mode";
        public const String Command42 = "Command42 - Reset";
        public const String Command44 = "Command44 - Write PV Units";
        public const String Command45 = "Command45 - Trim DAC Zero";
        public const String Command46 = "Command46 - Trim DAC Gain";
		public const String Command47 = "Command47 - Write Transfer Fun";
		public const String Command48 = "Command48 - Read additional status";
		public const String Command49 = "Command49 - Write PV sensor serial";
        /// <summary>
        /// Command59 is grouped here, while IHartMasterService declares its method in a separate
        /// implementation region.
        /// </summary>
        public const String Command59 = "Command59 - Set no of preambles";
        #endregion

        #region Implmentation Messages
        /// <summary>
        /// Device-specific numbers; the interface also declares numbers this class does not name,
        /// such as 132, 152, 201 and 212 to 215.
        /// </summary>
        public const String Command138 = "Command138 - Undo";
        public const String Command139 = "Command139 - Read Imode";
        public const String Command140 = "Command140 - Write Imode";
        public const String Command143 = "Command143";
        public const String Command144 = "Command144";
        public const String Command145 = "Command145";
        public const String Command146 = "Command146";
        public const String Command150 = "Command150 - Read temp ranges";
        public const String Command151 = "Command151 - Read Mod Przetw";
		public const String Command153 = "Command153 - Read Head Sensor Limits";
        public const String Command154 = "Command154 - Write Head Sensor Limits";
        public const String Command198 = "Command198 - Write Mod Przetw";
        public const String Command199 = "Command199 - Write DeviceID";
        public const String Command202 = "Command202 - CalZero";
        public const String Command203 = "Command203 - CalGain";
        public const String Command204 = "Command204";
        public const String Command205 = "Command205";
        public const String Command206 = "Command206";
        public const String Command207 = "Command207 - Write temp ranges";
        public const String Command208 = "Command208 - Read DAC compensation coeficients";
        public const String Command209 = "Command209 - Read PWM calibration coeficients";
        public const String Command210 = "Command210 - Set default";
        public const String Command211 = "Command211 - Read CPU temp coef.";
        /// <summary>
        /// Commands 148 and 149 each get three names, Read, Add and Reset, against one interface
        /// method per number; the Write constants carry the text Add.
        /// </summary>
        public const String Command148Read = "Command148 Read";
        public const String Command148Write = "Command148 Add";
        public const String Command148Reset = "Command148 Reset";
        public const String Command149Read = "Command149 Read";
        public const String Command149Write = "Command149 Add";
        public const String Command149Reset = "Command149 Reset";

        /// <summary>
        /// Command220 and Command222 share the CalZero caption with Command202, and 221 and 223
        /// share CalGain with 203; the number prefix keeps every value distinct.
        /// </summary>
        public const String Command216 = "Command216 - SetSVCal";
        public const String Command218 = "Command218 - ReadSVCal";
        public const String Command220 = "Command220 - CalZero";
        public const String Command221 = "Command221 - CalGain";
        public const String Command222 = "Command222 - CalZero";
        public const String Command223 = "Command223 - CalGain";

        public const String Command239 = "Command239 - Verify head sync";
        public const String Command241 = "Command241 - Head sync";

		public const String Command246 = "Command246 - Write Sec Code";
		/// <summary>
		/// This value begins with a space, so text compared against it must include that space.
		/// </summary>
		public const String Command247 = " Command247 - Write Prot Code";

        public const String Command249 = "Command249";

        #endregion

        #region Compensation Function
        /// <summary>
        /// Compensation actions have no command number and no IHartMasterService method of the same
        /// name.
        /// </summary>
        public const String CompensationStart = "Compensation start";
        public const String CompensationStop = "Compensation stop";
        public const String CompensationStatus = "Compensation status";
        public const String CompensationTestStart = "Compensation Test Start";
        public const String CompensationTestStatus = "Compensation Test Status";
        #endregion

        #region Other commands
        public const String DCOSetup = "DCO Setup";
        public const String EditOutputTable = "Edit Output Table";
        public const String EditLinearyzationTable = "Edit Sensor Linearyzation Table";
        public const String ChangeUnit = "ChangeUnit";
        #endregion

        #region CalCommands
        /// <summary>
        /// Calibration actions tied to command 200; IHartMasterService declares a single Command200
        /// method, and the memory read and write captions name that command.
        /// </summary>
        public const String Command200SetTBCCR3 = "Command200 - SetTBCCR3";
        
        public const String ReadMemory = "Read memory with cmd 200";
        public const String WriteMemory = "Write memory with cmd 200";
        #endregion

        #region Sec Comands

        #endregion
 
        #region StatisticsCommand
        /// <summary>
        /// Has no command number in its text and no interface method of the same name.
        /// </summary>
        public const String ResetStatistics = "Reset Statistics";
        #endregion
    }
}
