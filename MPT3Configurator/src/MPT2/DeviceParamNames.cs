/*
 * Defines string keys for device parameters: identity data, input and sensor setup, ranges and
 * units, output mode and alarms, text fields, coefficient tables, temperature limits, digital
 * filter settings and LCD settings. Most values are the same as their constant names. The two
 * digital filter keys are exceptions, so lookups against stored data must use the value and not
 * the constant name.
 */
using System;

using LightUIFramework.MVP;

namespace MPT3Configurator.MPT2
{
	
	internal static class DeviceParamNames
	{
		#region MPT Common names

        /// <summary>
        /// Identity and revision keys; each value repeats its constant name exactly.
        /// </summary>
        public const String DeviceId = "DeviceId";
        public const String PoollingAddress = "PoollingAddress";
        public const String ManufacturerIdentificationCode = "ManufacturerIdentificationCode";
        public const String ManufacturerDeviceTypeCode = "ManufacturerDeviceTypeCode";
        public const String UniversalCommandRevision = "UniversalCommandRevision";
        public const String TransmitterSpecificCmdRevision = "TransmitterSpecificCmdRevision";
        public const String SoftwareRevision = "SoftwareRevision";
        public const String HardwareRevision = "HardwareRevision";
        public const String DeviceFunctionFlags = "DeviceFunctionFlags";
        public const String PrivateLabelDistributorCode = "PrivateLabelDistributorCode";
        public const String FinalAssemblyNumber = "FinalAssemblyNumber";
        public const String SensorSerialNumber = "SensorSerialNumber";
		
		public const String InputRange = "InputRange";
		public const String SensorConnection = "SensorConnection";	

		public const String RJType = "RJType";
		public const String SensorType = "SensorType";
		public const String SensorMeasType = "SensorMeasType";
		
		/// <summary>
		/// Unit keys are kept separate from the values they qualify: Bias0 and Bias1 share
		/// BiasUnit, the two range values share RangeValuesUnit, and the two sensor limits share
		/// SensorLimitsUnitCode.
		/// </summary>
		public const String ExternalRJValue = "ExternalRJValue";
		public const String ExternalRJUnit = "ExternalRJUnit";
		public const String PVUnitCode = "PVUnitCode";
		public const String WireResComp0 = "WireResComp0";
		public const String WireResComp1 = "WireResComp1";
		public const String Bias0 = "Bias0";
		public const String Bias1 = "Bias1";
		public const String BiasUnit = "BiasUnit";
		public const String UpperRangeValue = "UpperRangeValue";
		public const String LowerRangeValue = "LowerRangeValue";
		public const String RangeValuesUnit = "RangeValuesUnit";
		public const String UpperSensorLimit = "UpperSensorLimit";
		public const String LowerSensorLimit = "LowerSensorLimit";
		public const String SensorLimitsUnitCode = "SensorLimitsUnitCode";
		public const String Preambles = "Preambles";		
		public const String TransferFunctionCode = "TransferFunctionCode";
		public const String DampingValue = "DampingValue";
		
		public const String IMode = "IMode";
		public const String AlarmMask = "AlarmMask";
		public const String CustomAlarmCurrent = "CustomAlarmCurrent";
		
		/// <summary>
		/// These four match the fields in the captions of CommandNames.Command12, Command13,
		/// Command17 and Command18.
		/// </summary>
		public const String Tag = "Tag";
		public const String Descriptor = "Descriptor";
		public const String Message = "Message";
		public const String Date = "Date";
					
		/// <summary>
		/// A parallel set with one key for each suffix, I, SV1 and SV2.
		/// </summary>
		public const String TblPolyI = "TblPolyI";
		public const String TblPolySV1 = "TblPolySV1";
		public const String TblPolySV2 = "TblPolySV2";
		
		public const String IpwmA = "IpwmA";
		public const String IpwmB = "IpwmB";
		public const String IpwmL = "IpwmL";
		
		public const String Tref = "Tref";
		public const String TempLowLimit = "TempLowLimit";
		public const String TempHighLimit = "TempHighLimit";
		public const String CPUTempPoly = "CPUTempPoly";
		
		/// <summary>
		/// Here the names differ from the values: DigitalFilterThreshold is stored under
		/// FilterThreshold, and DigitalFilterEnableMask under FilterConfiguration.
		/// </summary>
		public const String DigitalFilterThreshold = "FilterThreshold";
		public const String DigitalFilterEnableMask = "FilterConfiguration";
		
		/// <summary>
		/// Every LCD key carries the Lcd prefix in both name and value, so the group can be picked
		/// out by that prefix.
		/// </summary>
		public const String LcdLocalControl = "LcdLocalControl";
		public const String LcdMeterConfiguration = "LcdMeterConfiguration";
		public const String LcdMeterDisplayMode = "LcdMeterDisplayMode";
		public const String LcdMeterDisplayVariable = "LcdMeterDisplayVariable";
		public const String LcdMeterDisplayDecimalPoint = "LcdMeterDisplayDecimalPoint";

		/// <summary>
		/// These match the captions of CommandNames.Command153 and Command154, which read and write
		/// head sensor limits.
		/// </summary>
		public const String UpperHeadSensorLimit = "UppeMHeadSensorLimit";
        public const String LowerHeadSensorLimit = "LowerHeadSensorLimit";

		#endregion
	}
}
