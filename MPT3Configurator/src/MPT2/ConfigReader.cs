/*
 * Loads a device configuration from a text file of "Name=value" lines into the device view.
 * Read(fileName) loads the whole file into the content field, then the private Read looks up each
 * setting by name through ReadParam and its typed helpers and assigns the result to a view
 * property. The helpers all search content, so they work only after Read(fileName) has filled it.
 * A key that is missing or does not parse gives an empty string, a per-key default or a zero table
 * entry, and an unparsable Date leaves the view's Date as it was.
 */
namespace MPT3Configurator.MPT2 {
    using System;
    using System.IO;
    using System.Text.RegularExpressions;
    using CommonHartCmd.UniversalCommands;
    using UniversalCommands = CommonHartCmd.UniversalCommands;
    using MPT2HartCmd2;
    using MPT3HartCmd;

    class ConfigReader {
        Views.IMpt3DeviceView view;
        String content;
        public ConfigReader(Views.IMpt3DeviceView view) {
            this.view = view;
        }
        /// <summary>
        /// The file is read in full before parsing, so the view is not touched if opening or
        /// reading the file throws.
        /// </summary>
        public void Read(string fileName) {
            using (StreamReader reader = new StreamReader(fileName)) {
                content = reader.ReadToEnd();
                reader.Close();
            }
            Read();
        }

        /// <summary>
        /// Each key is searched for anywhere in the whole text, so the order of lines in the file
        /// does not matter. The keys must be spelled exactly as ConfigWriter writes them, including
        /// "PoollingAddress" and "UppeMHeadSensorLimit".
        /// </summary>
        void Read() {
            view.DeviceIdNumer = ReadParam("DeviceId");
            view.PollingAddress = ReadParam("PoollingAddress");
            view.ManufacturerIdCode = ReadParam("ManufacturerIdentificationCode");
            view.ManufacturerDeviceTypeCode = ReadParam("ManufacturerDeviceTypeCode");
            view.UniversalCommandRevision = ReadParam("UniversalCommandRevision");
            view.TransmitterSpecificCmdRev = ReadParam("TransmitterSpecificCmdRevision");
            view.SoftwareRevision = ReadParam("SoftwareRevision");
            view.HardwareRevision = ReadParam("HardwareRevision");
            view.DeviceFunctionFlags = ReadParam("DeviceFunctionFlags");
            view.PrivateLabelDistributorCode = ReadParam("PrivateLabelDistributorCode");
            view.FinalAssemblyNumber = ReadParam("FinalAssemblyNumber");
            view.SensorSerialNumber = ReadParam("SensorSerialNumber");
            view.NumberOfPreambles = ReadParam("Preambles");
            // Integers are cast to the enum types unchecked, so any number in the file is accepted
            // even if it names no member. A missing key gives the stated default, for example
            // SensorConnection falls back to _4_Wire.
            view.InputRange = (InputRanges)ReadInteger("InputRange", 0);
            view.SensorType = (UniversalCommands.SensorTypes)ReadInteger("SensorType", 0);
            view.SensorConnection = (SensorConnections)ReadInteger("SensorConnection", (int)SensorConnections._4_Wire);
            view.SensorMeasType = (UniversalCommands.MeasureTypeCodes)ReadInteger("SensorMeasType", 0);
            view.TransferFunctionCode = (UniversalCommands.TransferFunctionCodes)ReadInteger("TransferFunctionCode", 0);
            view.RJType = (RJTypes)ReadInteger("RJType", 0);
            view.ExternalCJC = ReadFloat("ExternalRJValue", 0);
            view.ExternalCJCUnit = (UniversalCommands.UnitsCodes)ReadInteger("ExternalRJUnit", (int)UniversalCommands.UnitsCodes.Celsius);
            view.PVUnitsCode = (UniversalCommands.UnitsCodes)ReadInteger("PVUnitCode", (int)UniversalCommands.UnitsCodes.mV);
            view.WireResComp0 = ReadFloat("WireResComp0", 0.0f);
            view.WireResComp1 = ReadFloat("WireResComp1", 0.0f);
            view.Bias0 = ReadFloat("Bias0", 0.0f);
            view.Bias1 = ReadFloat("Bias1", 0.0f);
            view.BiasUnit = (UniversalCommands.UnitsCodes)ReadInteger("BiasUnit", (int)UniversalCommands.UnitsCodes.mV);
            view.UpperSensorLimit = ReadFloat("UpperSensorLimit", 1100.0f);
            view.LowerSensorLimit = ReadFloat("LowerSensorLimit", -100.0f);
            view.SensorLimitUnitsCode = (UniversalCommands.UnitsCodes)ReadInteger("SensorLimitsUnitCode", (int)UniversalCommands.UnitsCodes.mV);
            view.UpperRangeValue = ReadFloat("UpperRangeValue", 0.0f);
            view.LowerRangeValue = ReadFloat("LowerRangeValue", 0.0f);
            view.RangeValuesUnit = (UniversalCommands.UnitsCodes)ReadInteger("RangeValuesUnit", (int)UniversalCommands.UnitsCodes.mV);
            view.Imode = (IMode)ReadInteger("IMode", 0);
            view.AlarmMask = (SSModFlags)ReadInteger("AlarmMask", (int)SSModFlags.OSCILLATOR_FAULT);
            view.AlarmCurrentCustom = ReadParam("CustomAlarmCurrent");
            view.DampingValue = ReadParam("DampingValue");
            view.DeviceTag = ReadParam("Tag");
            view.DeviceDescriptor = ReadParam("Descriptor");
            view.DeviceMessage = ReadParam("Message");
            DateTime dateTime;
            // Date is assigned only when the text parses, so an empty or malformed Date line keeps
            // the view's current value.
            if (DateTime.TryParse(ReadParam("Date"), out dateTime)) {
                view.Date = (dateTime);
            }
            view.TblPolyI = ReadTable("TblPolyI");
            view.IpwmA = ReadParam("IpwmA");
            view.IpwmB = ReadParam("IpwmB");
            view.IpwmL = ReadParam("IpwmL");
            view.TempRef = ReadParam("Tref");
            view.LowTempLimit = ReadParam("TempLowLimit");
            view.HighTempLimit = ReadParam("TempHighLimit");
            view.CpuTempPolyTable = ReadTable("CPUTempPoly");
            view.FilterEnabledMask =(DigitalFiltersEnableMask)ReadInteger("FilterConfiguration", 0);
            view.FilterThreshold = ReadParam("FilterThreshold");
            view.LcdLocalControl = (LcdLocalControl)ReadInteger("LcdLocalControl", 0);
            view.LcdMeterConfiguration = (LcdMeterConfiguration)ReadInteger("LcdMeterConfiguration", (int)LcdMeterConfiguration.IntegralLCD);
            view.LcdMeterDisplayMode = (LcdMeterDisplayMode)ReadInteger("LcdMeterDisplayMode", 0);
            view.LcdMeterDisplayVariable = (LcdMeterDisplayVariable)ReadInteger("LcdMeterDisplayVariable", 9);
            view.LcdMeterDisplayDecimalPoint = (LcdMeterDisplayDecimalPoint)ReadInteger("LcdMeterDisplayDecimalPoint", (int)LcdMeterDisplayDecimalPoint.XXXXdotX);
            view.TblPolySV1 = ReadTable("TblPolySV1");
            view.TblPolySV2 = ReadTable("TblPolySV2");
            view.UpperHeadSensorLimit = ReadParam("UppeMHeadSensorLimit");
            view.LowerHeadSensorLimit = ReadParam("LowerHeadSensorLimit");
        }

        /// <summary>
        /// The split drops empty entries, so the trailing ';' that ConfigWriter appends adds no
        /// element. For example, "1.5;2;" becomes {1.5f, 2f}. An entry that fails TryParse becomes
        /// 0, and a missing key gives an empty array.
        /// </summary>
        float[] ReadTable(string name) {
            float[] tableValues;
            string[] tableStr = ReadParam(name).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            tableValues = new float[tableStr.Length];
            for (int i = 0; i < tableValues.Length; ++i) {
                float.TryParse(tableStr[i], out tableValues[i]);
            }
            return tableValues;
        }

        /// <summary>
        /// Carriage returns are removed from the value before it is passed to PackedAscii.
        /// </summary>
        PackedAscii ReadPackedAscii(string name) {
            return new PackedAscii(ReadParam(name).Replace("\r", ""));
        }

        /// <summary>
        /// A missing key yields an empty string, which fails TryParse, so defaultVal covers both
        /// absent and malformed values. Parsing uses the current culture, as does ConfigWriter's
        /// ToString.
        /// </summary>
        float ReadFloat(string name, float defaultVal) {
            float retVal;
            string valueText = ReadParam(name);
            if (float.TryParse(valueText, out retVal)) {
                return retVal;
            }
            return defaultVal;
        }

        
        /// <summary>
        /// This works the same way as ReadFloat: a missing key or a non-integer value returns
        /// defaultVal.
        /// </summary>
        int ReadInteger(string name, int defaultVal) {
            int retVal;
            string valueText = ReadParam(name);
            if (int.TryParse(valueText, out retVal)) {
                return retVal;
            }
            return defaultVal;
        }

        /// <summary>
        /// Multiline makes ^ and $ match at line boundaries, and '.' stops at '\n', so the value
        /// runs to the end of its line. With "\r\n" line endings the '\r' is captured, which is why
        /// it is trimmed. For example, "Tag=ABC \r\n" gives "ABC". The name is inserted unescaped,
        /// so it must not contain regex metacharacters. If a key appears twice, the first match
        /// wins.
        /// </summary>
        string ReadParam(string name) {
            string regExp = "^" + name + @"\=(?<value>.*)$";
            Regex regEx = new Regex(regExp, RegexOptions.Multiline);
            Match match = regEx.Match(content);
            if (match.Success) {
                return match.Result("${value}").TrimEnd(new char[] { '\r', '\n', ' ' });
            }
            return string.Empty;
        }
    }
}
