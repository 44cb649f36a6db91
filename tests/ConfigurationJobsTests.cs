using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonHartCmd.UniversalCommands;
using MPT2HartCmd2;
using MPT3Configurator;
using MPT3Configurator.Views;
using MPT3HartCmd;
using Xunit;

/// <summary>
/// Read Conf, Write Conf, the .mpt3 files, and the LCD / user unit / filter / bank items that
/// travel with them (jobs B, C, G, M), through the program's own menus, tool buttons and dialogs.
/// </summary>
public class ConfigurationJobsTests
{
    static App app { get { return App.Instance; } }
    /// <summary>
    /// The form seen through its view interface; fields are set and read by property, not by
    /// control.
    /// </summary>
    static IMpt3DeviceView view { get { return App.Instance.Form; } }

    /// <summary>Fills the fields with values unlike any the stand-in holds, so a read that fills
    /// nothing shows.</summary>
    static void Scramble()
    {
        app.Ui(() =>
        {
            view.DeviceIdNumer = view.ManufacturerDeviceTypeCode = view.SoftwareRevision = view.HardwareRevision = view.NumberOfPreambles = "9";
            view.InputRange = InputRanges._1_V;
            view.SensorType = SensorTypes.TC_K;
            view.SensorConnection = SensorConnections._2x2_Wire;
            view.PVUnitsCode = UnitsCodes.Volt;
            view.UpperSensorLimit = view.LowerSensorLimit = view.UpperRangeValue = view.LowerRangeValue = 9;
            view.DampingValue = view.FinalAssemblyNumber = view.SensorSerialNumber = view.AlarmCurrentCustom = "9";
            view.TransferFunctionCode = TransferFunctionCodes.Quadratic;
            view.DeviceTag = view.DeviceMessage = view.DeviceDescriptor = "J";
            view.Date = new DateTime(2000, 1, 1);
            view.Imode = IMode.ALARM_CURRENT_LAST_VALUE;
            view.AlarmMask = SSModFlags.RAM_TEST_ERROR;
            view.Bias0 = view.ExternalCJC = 9;
            // FilterThreshold keeps "9" through an MPT3 read, which reads no filters, and the LCD
            // test relies on that.
            view.LowTempLimit = view.HighTempLimit = view.FilterThreshold = "9";
            view.FilterEnabledMask = DigitalFiltersEnableMask.ThresholdFilterEnabled;
            view.LcdLocalControl = LcdLocalControl.Disabled;
            view.LcdMeterConfiguration = LcdMeterConfiguration.IntegralLCD;
            view.LcdMeterDisplayVariable = LcdMeterDisplayVariable.Current;
            view.LcdMeterDisplayDecimalPoint = LcdMeterDisplayDecimalPoint.XXXXXdot;
            view.User_unit = view.Rearrange_shift = view.Rearrange_ampl = "9";
            // Bank 5 differs from the 0 that every read here shows.
            view.ActiveConfigBank = 5;
        });
    }

    [Fact]
    public void ReadConfShowsWhatTheTransmitterHolds()
    {
        using (Transmitter transmitter = new Transmitter("--type MPT3 --id 4660"))
        {
            try
            {
                Scramble();
                app.Connect(transmitter);
                app.Click("toolStripBtnReadConfig");
                Assert.Empty(app.TakeMessages());
                app.Ui(() =>
                {
                    // The --id value 4660 shows as the device id and again as the sensor serial
                    // number.
                    Assert.Equal(new[] { "4660", "121", "5", "1.0", "5" }, new[] { view.DeviceIdNumer, view.ManufacturerDeviceTypeCode, view.SoftwareRevision, view.HardwareRevision, view.NumberOfPreambles });
                    Assert.Equal(InputRanges._400_Ohm, view.InputRange);
                    Assert.Equal(SensorTypes.PT100_3850, view.SensorType);
                    Assert.Equal(SensorConnections._3_Wire, view.SensorConnection);
                    Assert.Equal(new[] { 850f, -200f, 100f, 0f }, new[] { view.UpperSensorLimit, view.LowerSensorLimit, view.UpperRangeValue, view.LowerRangeValue });
                    Assert.Equal(UnitsCodes.Celsius, view.RangeValuesUnit);
                    Assert.Equal(TransferFunctionCodes.Linear, view.TransferFunctionCode);
                    Assert.Equal(new[] { "0", "0", "4660", "MPT3", "", "" }, new[] { view.DampingValue, view.FinalAssemblyNumber, view.SensorSerialNumber, view.DeviceTag, view.DeviceMessage, view.DeviceDescriptor });
                    Assert.Equal(new DateTime(2024, 1, 1), view.Date);
                    Assert.Equal(new[] { "3.6", "-40", "85" }, new[] { view.AlarmCurrentCustom, view.LowTempLimit, view.HighTempLimit });
                    Assert.Equal((IMode)0, view.Imode);
                    Assert.Equal((SSModFlags)0, view.AlarmMask);
                    Assert.Equal(new[] { 0f, 0f }, new[] { view.Bias0, view.ExternalCJC });
                    Assert.Equal(LcdLocalControl.Enabled, view.LcdLocalControl);
                    Assert.Equal(LcdMeterConfiguration.NotInstalled, view.LcdMeterConfiguration);
                    Assert.Equal((LcdMeterDisplayVariable)0, view.LcdMeterDisplayVariable);
                    Assert.Equal(LcdMeterDisplayDecimalPoint.XdotXXXX, view.LcdMeterDisplayDecimalPoint);
                    Assert.Equal(new[] { "       ", "0.000", "1.000" }, new[] { view.User_unit, view.Rearrange_shift, view.Rearrange_ampl });
                    Assert.Equal(0, view.ActiveConfigBank);
                });
            }
            finally { app.Disconnect(); }
        }
    }

    [Theory]
    [InlineData("MPT3")]
    [InlineData("MPT2")]
    public void ReadConfShowsTheDevicesUnitSoAWriteRightAfterSendsNothing(string type)
    {
        using (Transmitter transmitter = new Transmitter("--type " + type))
        {
            try
            {
                app.Connect(transmitter);
                app.Click("toolStripBtnReadConfig");
                // Read Conf sets the unit box from the device.
                Assert.Equal("°C", app.Text("comboBoxPVUnitsCode"));
                // What was read equals the transmitter, so nothing is written (no unit from an empty Unit box).
                string sent = app.Text("textBoxSendedFramesCounter");
                app.Click("toolStripBtnWriteConfig");
                Assert.Equal(sent, app.Text("textBoxSendedFramesCounter"));
                Assert.Empty(app.TakeMessages());
            }
            finally { app.Disconnect(); }
        }
    }

    [Fact]
    public void WriteConfWritesTheChangedFieldsAndTheyReadBack()
    {
        using (Transmitter transmitter = new Transmitter("--type MPT2"))
        {
            try
            {
                app.Connect(transmitter);
                app.Click("toolStripBtnReadConfig");
                app.Ui(() =>
                {
                    // Order matters: the measure type is chosen before the sensor type, and
                    // changing the sensor type resets it, as the asserts below show.
                    app.Get<RadioButton>("radioBtnResistance").PerformClick();
                    app.Get<RadioButton>("radioBtnSensCon4").PerformClick();
                    app.Get<RadioButton>("radioBtnMeasureType3").PerformClick();
                    app.Get<ComboBox>("comboBoxSensorType").SelectedItem = new EnumItem(SensorTypes.PT100_391);
                    // The new sensor resets the dual connection, so only measure type 1 is left.
                    Assert.True(app.Get<RadioButton>("radioBtnMeasureType1").Checked);
                    Assert.False(app.Get<RadioButton>("radioBtnMeasureType3").Enabled);
                    app.Get<RadioButton>("radioBtnSensCon3").PerformClick();
                    // The range values set below read back in this unit.
                    app.Get<ComboBox>("comboBoxPVUnitsCode").SelectedItem = new EnumItem(UnitsCodes.Fahrenheit);
                    view.UpperRangeValue = 150;
                    view.LowerRangeValue = -50;
                    app.Get<TextBox>("textBoxDampingValue").Text = "2.5";
                    app.Get<RadioButton>("radioBtnTransFunSquare").PerformClick();
                    // Typed in lower case; it reads back upper case.
                    app.Get<TextBox>("textBoxTag").Text = "tt-201";
                    app.Get<TextBox>("textBoxMessage").Text = "HELLO WORLD";
                    app.Get<TextBox>("textBoxDescriptor").Text = "BOILER";
                    app.Get<DateTimePicker>("dateTimePicker1").Value = new DateTime(2025, 3, 4);
                    app.Get<TextBox>("textBoxFinalAssemblyNumber").Text = "123456";
                    app.Get<TextBox>("textBoxSensorSerialNumber").Text = "4242";
                    app.Get<TextBox>("textBoxPreambles").Text = "7";
                    // The high alarm plus NAMUR reads back as NAMUR_MODE | ALARM_CURRENT_HI.
                    app.Get<RadioButton>("radioBtnAlarmCurrentHigh").PerformClick();
                    app.Get<CheckBox>("checkBoxNamurMode").Checked = true;
                    // Alarm mask box 8 reads back as SENSOR_FAILURE.
                    app.Get<CheckBox>("checkBoxAlarmMask8").Checked = true;
                    app.Get<TextBox>("textBoxAlarmCurrentCustom").Text = "3.7";
                    view.Bias0 = 0.5f;
                    // The filters are written for an MPT2 whose revisions have them (job M).
                    app.Get<CheckBox>("burnoutFilterEnabledCheckBox").Checked = true;
                    app.Get<TextBox>("thresholdFilterValueTextBox").Text = "1.5";
                });
                app.Click("toolStripBtnWriteConfig");
                // 14 is read again after the input configuration is written.
                app.Ui(() => Assert.Equal(850f, view.UpperSensorLimit));

                // Scrambled so every asserted value must come from the read after Search.
                Scramble();
                app.Click("toolStripBtnSearch");
                app.Click("toolStripBtnReadConfig");
                Assert.Empty(app.TakeMessages());
                app.Ui(() =>
                {
                    Assert.Equal(InputRanges._400_Ohm, view.InputRange);
                    Assert.Equal(SensorTypes.PT100_391, view.SensorType);
                    Assert.Equal(SensorConnections._4_Wire, view.SensorConnection);
                    Assert.Equal(UnitsCodes.Fahrenheit, view.PVUnitsCode);
                    Assert.Equal(new[] { 150f, -50f }, new[] { view.UpperRangeValue, view.LowerRangeValue });
                    Assert.Equal(TransferFunctionCodes.Square, view.TransferFunctionCode);
                    Assert.Equal(new[] { "2.5", "TT-201", "HELLO WORLD", "BOILER", "123456", "4242", "7", "3.7" },
                        new[] { view.DampingValue, view.DeviceTag, view.DeviceMessage, view.DeviceDescriptor, view.FinalAssemblyNumber, view.SensorSerialNumber, view.NumberOfPreambles, view.AlarmCurrentCustom });
                    Assert.Equal(new DateTime(2025, 3, 4), view.Date);
                    Assert.Equal(IMode.NAMUR_MODE | IMode.ALARM_CURRENT_HI, view.Imode);
                    Assert.Equal(SSModFlags.SENSOR_FAILURE, view.AlarmMask);
                    Assert.Equal(0.5f, view.Bias0);
                    Assert.Equal(DigitalFiltersEnableMask.BurnOutFilterEnabled, view.FilterEnabledMask);
                    Assert.Equal("1.5", view.FilterThreshold);
                });

                // What was read back equals the transmitter, so a second Write Conf sends nothing.
                string sent = app.Ui(() => app.Get<TextBox>("textBoxSendedFramesCounter").Text);
                app.Click("toolStripBtnWriteConfig");
                Assert.Equal(sent, app.Ui(() => app.Get<TextBox>("textBoxSendedFramesCounter").Text));
            }
            finally { app.Disconnect(); }
        }
    }

    [Fact]
    public void AWriteWithAPollingAddressThatIsNotANumberStopsBeforeAnythingIsSent()
    {
        using (Transmitter transmitter = new Transmitter("--type MPT2"))
        {
            try
            {
                app.Connect(transmitter);
                app.Click("toolStripBtnReadConfig");
                app.Ui(() =>
                {
                    view.DeviceTag = "NEWTAG";
                    // Not a number, while the tag change on its own would be written.
                    view.PollingAddress = "one";
                });
                // Drops earlier messages so the single one below is the write's.
                app.TakeMessages();
                app.Click("toolStripBtnWriteConfig");
                Assert.Single(app.TakeMessages());
                app.Click("toolStripBtnReadConfig");
                // The device still has the old tag, so the failed write sent nothing, not even the
                // tag.
                app.Ui(() => Assert.Equal("MPT2", view.DeviceTag));
            }
            finally { app.Disconnect(); }
        }
    }

    [Fact]
    public void LcdAndUserUnitTravelWithWriteAndReadConfButTheBankIsNotWrittenUnregistered()
    {
        using (Transmitter transmitter = new Transmitter("--type MPT3"))
        {
            try
            {
                app.Connect(transmitter);
                app.Click("toolStripBtnReadConfig");
                app.Ui(() =>
                {
                    // Index 1 for local operation, meter config and the first display variable, 2
                    // for the second, 3 for the decimal point and the bank; each read-back value
                    // is asserted below.
                    app.Get<ComboBox>("lcdLocalOperationComboBox").SelectedIndex = 1;
                    app.Get<ComboBox>("lcdMeterInformationConfigComboBox").SelectedIndex = 1;
                    app.Get<ComboBox>("lcd1DisplayVariableComboBox").SelectedIndex = 1;
                    app.Get<ComboBox>("lcd2DisplayVariableComboBox").SelectedIndex = 2;
                    app.Get<ComboBox>("lcdMeterDisplayDecimalPointComboBox").SelectedIndex = 3;
                    app.Get<TextBox>("user_unitTextBox").Text = "kPa";
                    app.Get<TextBox>("rearrange_shiftTextBox").Text = "1.5";
                    app.Get<TextBox>("rearrange_amplTextBox").Text = "2";
                    // Unregistered, the bank is not written, so the read still shows 0.
                    app.Get<ComboBox>("activeConfigBankComboBox").SelectedIndex = 3;
                });
                app.Click("toolStripBtnWriteConfig");
                Scramble();
                app.Click("toolStripBtnReadConfig");
                Assert.Empty(app.TakeMessages());
                app.Ui(() =>
                {
                    Assert.Equal(LcdLocalControl.Disabled, view.LcdLocalControl);
                    Assert.Equal(LcdMeterConfiguration.IntegralLCD, view.LcdMeterConfiguration);
                    // The two display variable boxes combine into one flags value.
                    Assert.Equal(LcdMeterDisplayVariable.Current | LcdMeterDisplayVariable.DisplayUnit, view.LcdMeterDisplayVariable);
                    Assert.Equal(LcdMeterDisplayDecimalPoint.XXXdotXX, view.LcdMeterDisplayDecimalPoint);
                    // kPa is padded to the seven-character user unit; 1.5 and 2 read back with
                    // three decimals.
                    Assert.Equal(new[] { "kPa    ", "1.500", "2.000" }, new[] { view.User_unit, view.Rearrange_shift, view.Rearrange_ampl });
                    Assert.Equal(0, view.ActiveConfigBank);
                    // An MPT3 has no digital filters: the group is off and they are not read.
                    Assert.False(app.Get<GroupBox>("filtersGroupBox").Enabled);
                    Assert.Equal("9", view.FilterThreshold);
                });
            }
            finally { app.Disconnect(); }
        }
    }

    [Fact]
    public void WithTheClearFlagOptionAWriteEndsWithTheConfigurationChangedFlagCleared()
    {
        using (Transmitter transmitter = new Transmitter("--type MPT3"))
        {
            try
            {
                app.Connect(transmitter);
                app.Ui(() =>
                {
                    // This is set on the shared form, so finally turns it off again.
                    app.Form.AlwaysClearConfigurationChangedFlagAfterWrite = true;
                    view.DeviceTag = "FLAG";
                });
                app.Click("toolStripBtnWriteConfig");
                // A field device status of 0x00 means the configuration-changed flag was clear
                // when the write ended.
                Assert.Equal("0x00", app.Ui(() => app.Get<ToolStripStatusLabel>("toolStripStatusLabelFieldDeviceStatus").Text));
            }
            finally
            {
                app.Ui(() => app.Form.AlwaysClearConfigurationChangedFlagAfterWrite = false);
                app.Disconnect();
            }
        }
    }

    /// <summary>Answers the program's Save As / Open dialog as a user would: types the path and
    /// clicks the dialog's button.</summary>
    static Func<Form, bool> FileDialog(string path)
    {
        return f =>
        {
            // A dialog counts as the file dialog only if it has a Save or Open button; any other
            // gets false and the default handling.
            Button ok = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Save" || b.Text == "Open");
            if (ok == null)
                return false;
            // The path goes into the last plain ComboBox with DropDown style; the exact type check
            // skips derived combo box types.
            f.Controls.OfType<ComboBox>().Last(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            ok.PerformClick();
            return true;
        };
    }

    [Fact]
    public void SaveAsThenOpenLoadsTheSameFieldsAndSaveRewritesThatFile()
    {
        // A new GUID per run keeps files apart, and finally deletes the file.
        string path = Path.Combine(Path.GetTempPath(), "jobs-g-" + Guid.NewGuid() + ".mpt3");
        try
        {
            app.Ui(() =>
            {
                view.InputRange = InputRanges._400_Ohm;
                view.SensorType = SensorTypes.PT100_391;
                view.SensorConnection = SensorConnections._4_Wire;
                view.PVUnitsCode = UnitsCodes.Kelvin;
                view.UpperRangeValue = 400;
                view.LowerRangeValue = 250;
                view.TransferFunctionCode = TransferFunctionCodes.Square3;
                view.DeviceTag = "FILE-1";
                view.DeviceMessage = "SAVED MESSAGE";
                view.DeviceDescriptor = "DESC";
                view.Date = new DateTime(2025, 6, 7);
                view.DampingValue = "1.25";
                view.FinalAssemblyNumber = "77";
                view.NumberOfPreambles = "6";
                view.PollingAddress = "4";
                view.Imode = IMode.ALARM_CURRENT_CUSTOM;
                view.AlarmMask = SSModFlags.SENSOR_NOT_CONNECTED;
                view.AlarmCurrentCustom = "3.8";
                view.Bias0 = 1.5f;
                view.LowTempLimit = "-30";
                view.HighTempLimit = "70";
                view.FilterEnabledMask = DigitalFiltersEnableMask.BurnOutFilterEnabled;
                view.FilterThreshold = "2.5";
                view.LcdLocalControl = LcdLocalControl.Disabled;
                view.LcdMeterConfiguration = LcdMeterConfiguration.IntegralLCD;
                view.LcdMeterDisplayVariable = LcdMeterDisplayVariable.UserRerange;
                view.LcdMeterDisplayDecimalPoint = LcdMeterDisplayDecimalPoint.XXdotXXX;
            });
            // Save As and Open are both answered with the same path.
            app.OnDialog = FileDialog(path);
            app.Click("saveAsToolStripMenuItem");
            Scramble();
            app.Click("openToolStripMenuItem");
            // Cleared before the asserts so no later dialog gets the path.
            app.OnDialog = null;
            Assert.Empty(app.TakeMessages());
            app.Ui(() =>
            {
                Assert.Equal(InputRanges._400_Ohm, view.InputRange);
                Assert.Equal(SensorTypes.PT100_391, view.SensorType);
                Assert.Equal(SensorConnections._4_Wire, view.SensorConnection);
                Assert.Equal(UnitsCodes.Kelvin, view.PVUnitsCode);
                Assert.Equal(new[] { 400f, 250f, 1.5f }, new[] { view.UpperRangeValue, view.LowerRangeValue, view.Bias0 });
                Assert.Equal(TransferFunctionCodes.Square3, view.TransferFunctionCode);
                Assert.Equal(new[] { "FILE-1", "SAVED MESSAGE", "DESC", "1.25", "77", "6", "4", "3.8", "-30", "70", "2.5" },
                    new[] { view.DeviceTag, view.DeviceMessage, view.DeviceDescriptor, view.DampingValue, view.FinalAssemblyNumber, view.NumberOfPreambles, view.PollingAddress, view.AlarmCurrentCustom, view.LowTempLimit, view.HighTempLimit, view.FilterThreshold });
                Assert.Equal(new DateTime(2025, 6, 7), view.Date);
                Assert.Equal(IMode.ALARM_CURRENT_CUSTOM, view.Imode);
                Assert.Equal(SSModFlags.SENSOR_NOT_CONNECTED, view.AlarmMask);
                Assert.Equal(DigitalFiltersEnableMask.BurnOutFilterEnabled, view.FilterEnabledMask);
                Assert.Equal(LcdLocalControl.Disabled, view.LcdLocalControl);
                Assert.Equal(LcdMeterConfiguration.IntegralLCD, view.LcdMeterConfiguration);
                Assert.Equal(LcdMeterDisplayVariable.UserRerange, view.LcdMeterDisplayVariable);
                Assert.Equal(LcdMeterDisplayDecimalPoint.XXdotXXX, view.LcdMeterDisplayDecimalPoint);
                view.DeviceTag = "FILE-2";
            });

            // Save goes to the file opened last, without a dialog.
            app.OnDialog = f => { throw new InvalidOperationException("Save showed a dialog"); };
            app.Click("saveToolStripButton");
            // The file holds "Key=value" lines, so the saved tag shows as one whole line.
            Assert.Contains("Tag=FILE-2", File.ReadAllLines(path));
        }
        finally
        {
            app.OnDialog = null;
            File.Delete(path);
        }
    }

    [Fact]
    public void OpeningAFileMissingATableKeyShowsTheErrorKeepsWhatCameBeforeAndForgetsTheFile()
    {
        string path = Path.Combine(Path.GetTempPath(), "jobs-g-" + Guid.NewGuid() + ".mpt3");
        // The file stops after TblPolySV2, so a table key the reader expects is absent and the
        // open fails with the index error asserted below.
        string content = "Tag=NOTABLE\nCPUTempPoly=1;2;\nTblPolySV1=1;2;3;4;5;\nTblPolySV2=1;2;3;4;5;\n";
        File.WriteAllText(path, content);
        // Set by the Save As handler to prove that the dialog appeared.
        bool askedForName = false;
        try
        {
            app.OnDialog = FileDialog(path);
            app.Click("openToolStripMenuItem");
            Assert.Equal(new[] { "MPT3Configurator: Index was outside the bounds of the array." }, app.TakeMessages());
            app.Ui(() =>
            {
                // The tag, read before the failure, is kept.
                Assert.Equal("NOTABLE", view.DeviceTag);
                // Keys before the table that the file lacks take the reader's defaults.
                Assert.Equal(SSModFlags.OSCILLATOR_FAULT, view.AlarmMask);
            });

            // The failed open cleared the file name, so Save asks for one.
            app.OnDialog = f =>
            {
                // Only the dialog titled Save As is answered, and it is cancelled.
                if (f.Text != "Save As")
                    return false;
                askedForName = true;
                f.DialogResult = DialogResult.Cancel;
                return true;
            };
            app.Click("saveToolStripMenuItem");
            Assert.True(askedForName);
            // The cancelled Save As leaves the file exactly as it was written.
            Assert.Equal(content, File.ReadAllText(path));
        }
        finally
        {
            app.OnDialog = null;
            File.Delete(path);
        }
    }
}
