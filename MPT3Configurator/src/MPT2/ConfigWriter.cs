/*
 * Saves the device view's configuration as "Name=value" lines, one per setting, in the format
 * ConfigReader parses back. Write(fileName) opens the file and passes the stream to the private
 * Write(TextWriter). That method stores the stream in the writer field so the WriteParam overloads
 * can reach it, which means WriteParam works only during that call. Enums are written as integers
 * and float tables as ';'-terminated lists.
 */
namespace MPT3Configurator.MPT2 {
    using System.Text;
    using System.IO;

    class ConfigWriter {
        Views.IMpt3DeviceView view;
        TextWriter writer;

        public ConfigWriter(Views.IMpt3DeviceView view) {
            this.view = view;
        }

        /// <summary>
        /// StreamWriter created from a path overwrites any existing file, so each save replaces the
        /// whole previous configuration.
        /// </summary>
        public void Write(string fileName) {
            using (StreamWriter writer = new StreamWriter(fileName)) {
                Write(writer);
                writer.Close();
            }
        }

        /// <summary>
        /// The order of lines here differs from ConfigReader's, which is harmless because the
        /// reader finds each key by name. The key names themselves must stay identical on both
        /// sides.
        /// </summary>
        void Write(TextWriter writer) {
            this.writer = writer;
            WriteParam("DeviceId", view.DeviceIdNumer);
            WriteParam("PoollingAddress", view.PollingAddress);
            WriteParam("ManufacturerIdentificationCode", view.ManufacturerIdCode);
            WriteParam("ManufacturerDeviceTypeCode", view.ManufacturerDeviceTypeCode);
            WriteParam("UniversalCommandRevision", view.UniversalCommandRevision);
            WriteParam("TransmitterSpecificCmdRevision", view.TransmitterSpecificCmdRev);
            WriteParam("SoftwareRevision", view.SoftwareRevision);
            WriteParam("HardwareRevision", view.HardwareRevision);
            WriteParam("DeviceFunctionFlags", view.DeviceFunctionFlags);
            WriteParam("PrivateLabelDistributorCode", view.PrivateLabelDistributorCode);
            WriteParam("Preambles", view.NumberOfPreambles);
            WriteParam("FinalAssemblyNumber", view.FinalAssemblyNumber);
            WriteParam("SensorSerialNumber", view.SensorSerialNumber);

            WriteParam("InputRange", (int)view.InputRange);
            WriteParam("SensorConnection", (int)view.SensorConnection);
            WriteParam("RJType", (int)view.RJType);
            // SensorType is cast to byte rather than int. Its ToString still prints the plain
            // number, so the reader's integer parse recovers it.
            WriteParam("SensorType", (byte)view.SensorType);
            WriteParam("SensorMeasType", (int)view.SensorMeasType);

            WriteParam("ExternalRJValue", view.ExternalCJC);
            WriteParam("ExternalRJUnit", (int)view.ExternalCJCUnit);

            WriteParam("PVUnitCode", (int)view.PVUnitsCode);

            WriteParam("WireResComp0", view.WireResComp0);
            WriteParam("WireResComp1", view.WireResComp1);

            WriteParam("Bias0", view.Bias0);
            WriteParam("Bias1", view.Bias1);
            WriteParam("BiasUnit", (int)view.BiasUnit);
            WriteParam("UpperRangeValue", view.UpperRangeValue);
            WriteParam("LowerRangeValue", view.LowerRangeValue);
            WriteParam("RangeValuesUnit", (int)view.RangeValuesUnit);
            WriteParam("UpperSensorLimit", view.UpperSensorLimit);
            WriteParam("LowerSensorLimit", view.LowerSensorLimit);
            WriteParam("SensorLimitsUnitCode", (int)view.SensorLimitUnitsCode);
            WriteParam("TransferFunctionCode", (int)view.TransferFunctionCode);
            WriteParam("DampingValue", view.DampingValue);
            WriteParam("IMode", (int)view.Imode);
            WriteParam("AlarmMask", (int)view.AlarmMask);
            WriteParam("CustomAlarmCurrent", view.AlarmCurrentCustom);

            WriteParam("Tag", view.DeviceTag);
            WriteParam("Descriptor", view.DeviceDescriptor);
            WriteParam("Message", view.DeviceMessage);
            // Date is written with its default ToString. The reader only uses it if
            // DateTime.TryParse accepts that text under the current culture.
            WriteParam("Date", view.Date);

            WriteParam("TblPolyI", view.TblPolyI);

            WriteParam("IpwmA", view.IpwmA);
            WriteParam("IpwmB", view.IpwmB);
            WriteParam("IpwmL", view.IpwmL);

            WriteParam("Tref", view.TempRef);
            WriteParam("TempLowLimit", view.LowTempLimit);
            WriteParam("TempHighLimit", view.HighTempLimit);
            WriteParam("CPUTempPoly", view.CpuTempPolyTable);

            WriteParam("FilterConfiguration", (int)view.FilterEnabledMask);
            WriteParam("FilterThreshold", view.FilterThreshold);

            WriteParam("LcdLocalControl", (int)view.LcdLocalControl);
            WriteParam("LcdMeterConfiguration", (int)view.LcdMeterConfiguration);
            WriteParam("LcdMeterDisplayMode", (int)view.LcdMeterDisplayMode);
            WriteParam("LcdMeterDisplayVariable", (int)view.LcdMeterDisplayVariable);
            WriteParam("LcdMeterDisplayDecimalPoint", (int)view.LcdMeterDisplayDecimalPoint);

            WriteParam("TblPolySV1", view.TblPolySV1);
            WriteParam("TblPolySV2", view.TblPolySV2);
            WriteParam("UppeMHeadSensorLimit", view.UpperHeadSensorLimit);
            WriteParam("LowerHeadSensorLimit", view.LowerHeadSensorLimit);
        }

        /// <summary>
        /// Values go through ToString with the current culture, so a null value throws. A value
        /// containing a line break would be cut at that break when read back.
        /// </summary>
        void WriteParam(string name, object param) {
            writer.Write(name);
            writer.Write("=");
            writer.WriteLine(param.ToString());
        }

        /// <summary>
        /// Overload resolution picks this version for float[] arguments. Each number is followed by
        /// ';', so {1.5f, 2f} becomes "1.5;2;" and an empty table becomes "Name=".
        /// </summary>
        void WriteParam(string name, float[] table) {
            StringBuilder tableString = new StringBuilder();
            foreach (var num in table) {
                tableString.AppendFormat("{0};", num);
            }
            WriteParam(name, tableString.ToString());
        }
    }
}
