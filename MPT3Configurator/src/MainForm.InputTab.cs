/*
 * Keeps the input-configuration controls of the main form consistent with each other and exposes
 * them, together with live readings and status colours, through the IMpt3DeviceView properties.
 * Choosing an input kind (resistance, voltage or zero) or a sensor type starts a cascade of Set*
 * helpers that refill the sensor-type, range, connection and unit choices. The cascade also
 * enables the dependent fields, converts shown values to the chosen unit and recomputes the sensor
 * limits. Each cascade runs between DisableEvents and EnableEvents, so the control changes it
 * makes do not re-enter the handlers. The message methods marshal onto the UI thread with Invoke,
 * and the primary variable and current are mirrored to PVViewWindow whenever that window exists.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using LightUIFramework.MVP;
using MPT3Configurator.Views;

using MPT2HartCmd2;
using MPT3HartCmd;
using CommonHartCmd.UniversalCommands;

#endregion

namespace MPT3Configurator
{
    public partial class MainForm : Form, IMpt3DeviceView, IView
    {
        #region Private Members
        /// <summary>
        /// Unit chosen for the primary variable, read from and written to comboBoxPVUnitsCode as an
        /// EnumItem.
        /// </summary>
        public UnitsCodes PVUnitsCode
        {
            get
            {
                // With no selection, or an item that is not an EnumItem, the cast gives null and
                // the getter reports mV.
                EnumItem selectedUnit = comboBoxPVUnitsCode.SelectedItem as EnumItem;
                return (selectedUnit != null) ? (UnitsCodes)selectedUnit.Value : UnitsCodes.mV;
            }
            set
            {
                // Handlers are detached so that changing the selection here does not trigger the
                // unit-conversion handler; the DisableEvents/EnableEvents pair leaves each handler
                // attached exactly once afterwards.
                DisableEvents();
                // Clearing first means that if the new EnumItem matches no listed item, the box
                // ends with no selection rather than keeping the old one. ComboBox finds the item
                // through Equals, so the match depends on how EnumItem compares.
                comboBoxPVUnitsCode.SelectedItem = null;
                comboBoxPVUnitsCode.SelectedItem = new EnumItem(value);
                EnableEvents();
            }
        }

        /// <summary>
        /// Attaches every cascade handler. Each call adds one more subscription, so it must follow
        /// a DisableEvents call or the handlers would run twice per change.
        /// </summary>
        private void EnableEvents()
        {
            radioBtnResistance.CheckedChanged += new EventHandler(radioBtnResistance_CheckedChanged);
            radioBtnVoltage.CheckedChanged += new EventHandler(radioBtnVoltage_CheckedChanged);
            comboBoxSensorType.SelectedIndexChanged += new EventHandler(comboBoxSensorType_SelectedIndexChanged);
            radioBtnSensCon1.CheckedChanged += new EventHandler(SensorConnection_CheckedChanged);
            radioBtnSensCon2.CheckedChanged += new EventHandler(SensorConnection_CheckedChanged);
            radioBtnSensCon3.CheckedChanged += new EventHandler(SensorConnection_CheckedChanged);
            radioBtnSensCon4.CheckedChanged += new EventHandler(SensorConnection_CheckedChanged);
            radioBtnSensCon5.CheckedChanged += new EventHandler(SensorConnection_CheckedChanged);
            radioBtnSensCon6.CheckedChanged += new EventHandler(SensorConnection_CheckedChanged);
            comboBoxPVUnitsCode.SelectedIndexChanged += new EventHandler(comboBoxPVUnitsCode_SelectedIndexChanged);
            radioBtnRange1.CheckedChanged += new EventHandler(radioBtnRange1_CheckedChanged);
            // Both range buttons share one handler, which checks its sender, so only the button
            // that became checked does the work.
            radioBtnRange2.CheckedChanged += new EventHandler(radioBtnRange1_CheckedChanged);
        }

        /// <summary>
        /// Detaches the handlers added by EnableEvents. Removing a handler that is not attached
        /// does nothing, so calling this twice in a row does no harm.
        /// </summary>
        private void DisableEvents()
        {
            radioBtnResistance.CheckedChanged -= new EventHandler(radioBtnResistance_CheckedChanged);
            radioBtnVoltage.CheckedChanged -= new EventHandler(radioBtnVoltage_CheckedChanged);
            comboBoxSensorType.SelectedIndexChanged -= new EventHandler(comboBoxSensorType_SelectedIndexChanged);
            radioBtnSensCon1.CheckedChanged -= new EventHandler(SensorConnection_CheckedChanged);
            radioBtnSensCon2.CheckedChanged -= new EventHandler(SensorConnection_CheckedChanged);
            radioBtnSensCon3.CheckedChanged -= new EventHandler(SensorConnection_CheckedChanged);
            radioBtnSensCon4.CheckedChanged -= new EventHandler(SensorConnection_CheckedChanged);
            radioBtnSensCon5.CheckedChanged -= new EventHandler(SensorConnection_CheckedChanged);
            radioBtnSensCon6.CheckedChanged -= new EventHandler(SensorConnection_CheckedChanged);
            comboBoxPVUnitsCode.SelectedIndexChanged -= new EventHandler(comboBoxPVUnitsCode_SelectedIndexChanged);
            radioBtnRange1.CheckedChanged -= new EventHandler(radioBtnRange1_CheckedChanged);
            radioBtnRange2.CheckedChanged -= new EventHandler(radioBtnRange1_CheckedChanged);
        }

        /// <summary>
        /// Refills the sensor-type list for the current input kind: RTDs for resistance, TCs for
        /// voltage or zero. With none of those checked, the list is left as it is.
        /// </summary>
        private void SetSensorTypes()
        {
            if (radioBtnResistance.Checked)
            {
                comboBoxSensorType.Items.Clear();
                comboBoxSensorType.Items.AddRange(RTDs);
                // The previous list is gone, so a default is selected at once. Callers run this
                // with events detached, which keeps the sensor-type handler from firing on Clear
                // or on this selection.
                comboBoxSensorType.SelectedItem = new EnumItem(SensorTypes.None);
            }
            else if (radioBtnVoltage.Checked || radioBtnZero.Checked)
            {
                comboBoxSensorType.Items.Clear();
                comboBoxSensorType.Items.AddRange(TCs);
                comboBoxSensorType.SelectedItem = new EnumItem(SensorTypes.None);
            }
        }

        /// <summary>
        /// Relabels the two range buttons for the input kind and picks the range that fits the
        /// sensor.
        /// </summary>
        private void SetRanges()
        {
            if (radioBtnResistance.Checked)
            {
                radioBtnRange1.Text = "0 - 400 Ohm";
                radioBtnRange2.Text = "0 - 2000 Ohm";

                EnumItem selectedSensorType = comboBoxSensorType.SelectedItem as EnumItem;
                if (selectedSensorType != null)
                {
                    SensorTypes senseType = (SensorTypes)selectedSensorType.Value;
                    // PT500 sensors get the 0 - 2000 Ohm range and every other resistance sensor
                    // gets 0 - 400 Ohm. When no sensor type is selected, the checked button stays
                    // as it was.
                    if ((senseType == SensorTypes.PT500_391) ||
                        (senseType == SensorTypes.PT500_3850))
                        radioBtnRange2.Checked = true;
                    else
                        radioBtnRange1.Checked = true;
                }
            }
            if (radioBtnVoltage.Checked || radioBtnZero.Checked)
            {
                radioBtnRange1.Text = "-10 - 100 mV";
                radioBtnRange2.Text = "-100 - 1000 mV";
                // Voltage and zero inputs always fall back to the smaller millivolt range.
                radioBtnRange1.Checked = true;
            }
        }

        /// <summary>
        /// Relabels the six connection buttons for the input kind, sets which are enabled and
        /// visible, and checks a default. This discards whatever connection the user had chosen.
        /// </summary>
        private void SetSensorConnection()
        {
            if (radioBtnResistance.Checked)
            {
                radioBtnSensCon1.Text = "2 Wire";
                radioBtnSensCon2.Text = "3 Wire";
                radioBtnSensCon3.Text = "4 Wire";
                radioBtnSensCon4.Text = "2 x 2 Wire";
                radioBtnSensCon5.Text = "2 x 3 Wire";
                // Resistance inputs offer only five wiring options, so the sixth button is hidden;
                // 4 Wire becomes the default.
                radioBtnSensCon6.Visible = false;
                radioBtnSensCon2.Enabled = true;
                radioBtnSensCon3.Enabled = true;
                radioBtnSensCon4.Enabled = true;
                radioBtnSensCon5.Enabled = true;
                radioBtnSensCon3.Checked = true;
            }
            if (radioBtnVoltage.Checked || radioBtnZero.Checked)
            {
                radioBtnSensCon1.Text = "TC, No CJC";
                radioBtnSensCon2.Text = "TC, Internal/Remote CJC";
                radioBtnSensCon3.Text = "TC, External CJC";
                radioBtnSensCon4.Text = "2 x TC, No CJC";
                radioBtnSensCon5.Text = "2 x TC, Internal/Remote CJC";
                radioBtnSensCon6.Text = "2 x TC, External CJC";
                radioBtnSensCon6.Visible = true;
                radioBtnSensCon2.Checked = true;

                // Any entry past the first enables every thermocouple connection with
                // internal/remote CJC as the default. The first entry falls to the restricted
                // cases below.
                if (comboBoxSensorType.SelectedIndex > 0)
                {
                    radioBtnSensCon2.Enabled = true;
                    radioBtnSensCon3.Enabled = true;
                    radioBtnSensCon4.Enabled = true;
                    radioBtnSensCon5.Enabled = true;
                    radioBtnSensCon6.Enabled = true;
                    radioBtnSensCon2.Checked = true;
                }
                else
                {
                    if (radioBtnVoltage.Checked)
                    {
                        // Voltage with the first sensor entry leaves only button 1 and the dual
                        // button 4 usable, and checks button 1.
                        radioBtnSensCon2.Enabled = false;
                        radioBtnSensCon3.Enabled = false;
                        radioBtnSensCon4.Enabled = true;
                        radioBtnSensCon5.Enabled = false;
                        radioBtnSensCon6.Enabled = false;
                        radioBtnSensCon1.Checked = true;
                    }
                    else if (radioBtnZero.Checked)
                    {
                        // Zero input only disables the dual options; buttons 2 and 3 keep whatever
                        // Enabled state they already had.
                        radioBtnSensCon4.Enabled = false;
                        radioBtnSensCon5.Enabled = false;
                        radioBtnSensCon6.Enabled = false;
                        radioBtnSensCon1.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike SetPVUnitsCodeSet, this does not detach the unit handler itself and relies on the
        /// caller having already called DisableEvents.
        /// </summary>
        private void SetUnitTypes()
        {
            // Index 0 falls through to the raw input units: ohms or millivolts. Index 1 offers
            // every unit set. Index 2 and above offer only the TemperatureUnits, starting at
            // degrees C.
            if (comboBoxSensorType.SelectedIndex >= 2)
            {
                comboBoxPVUnitsCode.Items.Clear();
                comboBoxPVUnitsCode.Items.AddRange(TemperatureUnits);
                comboBoxPVUnitsCode.SelectedItem = new EnumItem(UnitsCodes.Celsius);
            }
            else if (comboBoxSensorType.SelectedIndex == 1)
            {
                comboBoxPVUnitsCode.Items.Clear();
                comboBoxPVUnitsCode.Items.AddRange(TemperatureUnits);
                comboBoxPVUnitsCode.Items.AddRange(ResistanceUnits);
                comboBoxPVUnitsCode.Items.AddRange(VoltageUnits);
                comboBoxPVUnitsCode.SelectedItem = new EnumItem(UnitsCodes.Celsius);
            }
            else if (radioBtnResistance.Checked)
            {
                comboBoxPVUnitsCode.Items.Clear();
                comboBoxPVUnitsCode.Items.AddRange(ResistanceUnits);
                comboBoxPVUnitsCode.SelectedItem = new EnumItem(UnitsCodes.Ohm);
            }
            else if (radioBtnVoltage.Checked || radioBtnZero.Checked)
            {
                comboBoxPVUnitsCode.Items.Clear();
                comboBoxPVUnitsCode.Items.AddRange(VoltageUnits);
                comboBoxPVUnitsCode.SelectedItem = new EnumItem(UnitsCodes.mV);
            }
        }

        /// <summary>
        /// Re-expresses every unit-bearing edit box in the selected PV unit by calling ChangeUnit
        /// on each box.
        /// </summary>
        private void SetValuesWithUnits()
        {
            EnumItem selectedItem = comboBoxPVUnitsCode.SelectedItem as EnumItem;
            if (selectedItem != null)
            {
                UnitsCodes selectedUnit = (UnitsCodes)selectedItem.Value;
                upperSensorLimitEditBox.ChangeUnit(selectedUnit);
                lowerSensorLimitEditBox.ChangeUnit(selectedUnit);
                upperRangeValueEditBox.ChangeUnit(selectedUnit);
                lowerRangeValueEditBox.ChangeUnit(selectedUnit);
                minimumSpanEditBox.ChangeUnit(selectedUnit);
                bias0EditBox.ChangeUnit(selectedUnit);
                bias1EditBox.ChangeUnit(selectedUnit);
                pvWithUnitEditBox.ChangeUnit(selectedUnit);
                _pvWithUnitEditBox.ChangeUnit(selectedUnit);
                svWithUnitEditBox.ChangeUnit(selectedUnit);
                tvWithUnitEditBox.ChangeUnit(selectedUnit);
                // The external CJC and fourth-variable boxes only follow temperature units; for
                // ohm, mV or any other non-temperature unit they are shown in Celsius instead.
                if (selectedUnit == UnitsCodes.Celsius || selectedUnit == UnitsCodes.Fahrenheit ||
                    selectedUnit == UnitsCodes.Rankine || selectedUnit == UnitsCodes.Kelvin)
                {
                    externCJCEditBox.ChangeUnit(selectedUnit);
                    fvWithUnitEditBox.ChangeUnit(selectedUnit);
                }
                else
                {
                    externCJCEditBox.ChangeUnit(UnitsCodes.Celsius);
                    fvWithUnitEditBox.ChangeUnit(UnitsCodes.Celsius);
                }
            }
            else
            {
                // With no unit selected, every box, including CJC and fourth variable, is switched
                // to percent.
                upperSensorLimitEditBox.ChangeUnit(UnitsCodes.Percent);
                lowerSensorLimitEditBox.ChangeUnit(UnitsCodes.Percent);
                upperRangeValueEditBox.ChangeUnit(UnitsCodes.Percent);
                lowerRangeValueEditBox.ChangeUnit(UnitsCodes.Percent);
                minimumSpanEditBox.ChangeUnit(UnitsCodes.Percent);
                bias0EditBox.ChangeUnit(UnitsCodes.Percent);
                bias1EditBox.ChangeUnit(UnitsCodes.Percent);
                pvWithUnitEditBox.ChangeUnit(UnitsCodes.Percent);
                _pvWithUnitEditBox.ChangeUnit(UnitsCodes.Percent);
                svWithUnitEditBox.ChangeUnit(UnitsCodes.Percent);
                tvWithUnitEditBox.ChangeUnit(UnitsCodes.Percent);
                fvWithUnitEditBox.ChangeUnit(UnitsCodes.Percent);
                externCJCEditBox.ChangeUnit(UnitsCodes.Percent);
            }
        }

        /// <summary>
        /// Enables measure types 2 to 8 only while a dual connection (buttons 4, 5 or 6) is
        /// checked. It reads labelBias1.Enabled, so SetParamEnabled must run first, as each handler
        /// does.
        /// </summary>
        private void SetMeasureTypeEnabled()
        {
            // Right after SetParamEnabled, labelBias1.Enabled equals this same expression, so
            // measure type 1 is checked. This keeps a type that is about to be disabled from
            // staying selected.
            if (labelBias1.Enabled == (radioBtnSensCon4.Checked || radioBtnSensCon5.Checked || radioBtnSensCon6.Checked))
                radioBtnMeasureType1.Checked = true;
            radioBtnMeasureType2.Enabled = labelBias1.Enabled;
            radioBtnMeasureType3.Enabled = labelBias1.Enabled;
            radioBtnMeasureType4.Enabled = labelBias1.Enabled;
            radioBtnMeasureType5.Enabled = labelBias1.Enabled;
            radioBtnMeasureType6.Enabled = labelBias1.Enabled;
            radioBtnMeasureType7.Enabled = labelBias1.Enabled;
            radioBtnMeasureType8.Enabled = labelBias1.Enabled;
        }

        /// <summary>
        /// Derives the enabled state of the bias, wire-resistance and CJC fields from the input
        /// kind and connection. Each label is set first and its edit box copies it.
        /// </summary>
        private void SetParamEnabled()
        {
            labelBias1.Enabled = (radioBtnSensCon4.Checked || radioBtnSensCon5.Checked || radioBtnSensCon6.Checked);
            bias1EditBox.Enabled = labelBias1.Enabled;
            // Lead-resistance compensation 0 is offered for resistance inputs wired as 2 Wire or 2
            // x 2 Wire. Compensation 1 applies only to the second sensor of 2 x 2 Wire.
            labelWireResComp0.Enabled = radioBtnResistance.Checked && (radioBtnSensCon1.Checked || radioBtnSensCon4.Checked);
            wireRes0EditBox.Enabled = labelWireResComp0.Enabled;
            labelWireResComp1.Enabled = radioBtnResistance.Checked && radioBtnSensCon4.Checked;
            wireRes1EditBox.Enabled = labelWireResComp1.Enabled;
            // The external CJC value is used only for thermocouple connections with external CJC,
            // either single (button 3) or dual (button 6).
            labelExternCJC.Enabled = (radioBtnVoltage.Checked || radioBtnZero.Checked) && (radioBtnSensCon3.Checked || radioBtnSensCon6.Checked);
            externCJCEditBox.Enabled = labelExternCJC.Enabled;
        }

        /// <summary>
        /// Shows the wiring diagram for the checked connection. TC options 1 and 3 share one image,
        /// and dual options 4 and 6 share another.
        /// </summary>
        private void SetConnectionChart()
        {
            // Only resistance and voltage are tested, so with radioBtnZero checked no branch
            // matches and the picture is cleared.
            if (radioBtnSensCon1.Checked && radioBtnResistance.Checked)
                pictureBox1.Image = MPT3Configurator.Properties.Resources._2wire;
            else if (radioBtnSensCon2.Checked && radioBtnResistance.Checked)
                pictureBox1.Image = MPT3Configurator.Properties.Resources._3wire;
            else if (radioBtnSensCon3.Checked && radioBtnResistance.Checked)
                pictureBox1.Image = MPT3Configurator.Properties.Resources._4wire;
            else if (radioBtnSensCon4.Checked && radioBtnResistance.Checked)
                pictureBox1.Image = MPT3Configurator.Properties.Resources._2x2wire;
            else if (radioBtnSensCon5.Checked && radioBtnResistance.Checked)
                pictureBox1.Image = MPT3Configurator.Properties.Resources._2x3wire;
            else if (radioBtnSensCon1.Checked && radioBtnVoltage.Checked)
                pictureBox1.Image = MPT3Configurator.Properties.Resources.TC;
            else if (radioBtnSensCon2.Checked && radioBtnVoltage.Checked)
                pictureBox1.Image = MPT3Configurator.Properties.Resources.TCwithCJC;
            else if (radioBtnSensCon3.Checked && radioBtnVoltage.Checked)
                pictureBox1.Image = MPT3Configurator.Properties.Resources.TC;
            else if (radioBtnSensCon4.Checked && radioBtnVoltage.Checked)
                pictureBox1.Image = MPT3Configurator.Properties.Resources._2xTC;
            else if (radioBtnSensCon5.Checked && radioBtnVoltage.Checked)
                pictureBox1.Image = MPT3Configurator.Properties.Resources._2xTCwithCJC;
            else if (radioBtnSensCon6.Checked && radioBtnVoltage.Checked)
                pictureBox1.Image = MPT3Configurator.Properties.Resources._2xTC;
            else
                pictureBox1.Image = null;
        }

        /// <summary>
        /// Refills the unit list from several item groups in order and selects a unit. Only the
        /// unit handler is detached while doing so, so the conversion does not run on Clear or on
        /// the new selection.
        /// </summary>
        private void SetPVUnitsCodeSet(EnumItem[][] sets, UnitsCodes selectedUnit)
        {
            comboBoxPVUnitsCode.SelectedIndexChanged -= new EventHandler(comboBoxPVUnitsCode_SelectedIndexChanged);
            comboBoxPVUnitsCode.Items.Clear();
            foreach (EnumItem[] set in sets)
                comboBoxPVUnitsCode.Items.AddRange(set);
            comboBoxPVUnitsCode.SelectedItem = new EnumItem(selectedUnit);
            // The handler is attached here whether or not it was attached on entry. Calling this
            // inside a DisableEvents/EnableEvents pair would therefore leave it attached twice.
            comboBoxPVUnitsCode.SelectedIndexChanged += new EventHandler(comboBoxPVUnitsCode_SelectedIndexChanged);
        }

        /// <summary>
        /// Single-group form of the overload above, with the same handler rule.
        /// </summary>
        private void SetPVUnitsCodeSet(EnumItem[] set, UnitsCodes selectedUnit)
        {
            comboBoxPVUnitsCode.SelectedIndexChanged -= new EventHandler(comboBoxPVUnitsCode_SelectedIndexChanged);
            comboBoxPVUnitsCode.Items.Clear();
            comboBoxPVUnitsCode.Items.AddRange(set);
            comboBoxPVUnitsCode.SelectedItem = new EnumItem(selectedUnit);
            comboBoxPVUnitsCode.SelectedIndexChanged += new EventHandler(comboBoxPVUnitsCode_SelectedIndexChanged);
        }

        /// <summary>
        /// Computes default upper and lower sensor limits and writes them, converted to the current
        /// PV unit, into the limit edit boxes.
        /// </summary>
        private void SetSensorLimits()
        {
            // The PV unit is read once into a local that shadows the property; both ChangeUnit
            // calls below then use the same value.
            UnitsCodes PVUnitsCode = this.PVUnitsCode;

            SensorTypes senseType = this.SensorType;
            ValueWithUnit upper = new ValueWithUnit();
            ValueWithUnit lower = new ValueWithUnit();
            // With no sensor, the limits are those of the raw input range, with a margin. For
            // example, the 100 mV range gives -10 to 110 mV, and the 400 Ohm range gives -1 to 450
            // Ohm.
            if (senseType == SensorTypes.None)
            {
                // If InputRange matches none of these four cases, upper and lower keep whatever a
                // new ValueWithUnit holds.
                switch (this.InputRange)
                {
                    case MPT2HartCmd2.InputRanges._1_V:
                        upper.Value = 1100;
                        upper.Unit = UnitsCodes.mV;
                        lower.Value = -100;
                        lower.Unit = UnitsCodes.mV;
                        break;
                    case MPT2HartCmd2.InputRanges._100_mV:
                        upper.Value = 110;
                        upper.Unit = UnitsCodes.mV;
                        lower.Value = -10;
                        lower.Unit = UnitsCodes.mV;
                        break;
                    case MPT2HartCmd2.InputRanges._2200_Ohm:
                        // The 2200 Ohm range is capped at 2050 Ohm, which is below its nominal
                        // top, while the 1 V range gets a 10% margin: 1100 and -100 mV.
                        upper.Value = 2050;
                        upper.Unit = UnitsCodes.Ohm;
                        lower.Value = -1;
                        lower.Unit = UnitsCodes.Ohm;
                        break;
                    case MPT2HartCmd2.InputRanges._400_Ohm:
                        upper.Value = 450;
                        upper.Unit = UnitsCodes.Ohm;
                        lower.Value = -1;
                        lower.Unit = UnitsCodes.Ohm;
                        break;
                }
            }
            else if (senseType == SensorTypes.UserTable)
            {
                // A user table keeps the limits already shown, taken to be in the current PV unit,
                // so the conversion below leaves them in that unit.
                lower.Value = this.LowerSensorLimit;
                lower.Unit = PVUnitsCode;
                upper.Value = this.UpperSensorLimit;
                upper.Unit = PVUnitsCode;
            }
            else
            {
                // Built-in sensors take their limits from SensorLimits, keyed by sensor type and
                // given in Celsius.
                lower.Value = SensorLimits.LowerSensorLimit[senseType];
                lower.Unit = UnitsCodes.Celsius;
                upper.Value = SensorLimits.UpperSensorLimit[senseType];
                upper.Unit = UnitsCodes.Celsius;
            }
            // Converts both limits to the PV unit before storing them. If the PV unit is mV while
            // a temperature sensor is chosen, the result depends on how ValueWithUnit converts
            // between those units.
            upper.ChangeUnit(PVUnitsCode);
            lower.ChangeUnit(PVUnitsCode);
            this.UpperSensorLimit = (float)upper.Value;
            this.LowerSensorLimit = (float)lower.Value;
        }

        private void SetRangeValues()
        {
        }

        public byte HeadSyncBank
        {
            // SelectedIndex is cast to byte; with nothing selected, -1 wraps to 255 in an
            // unchecked context.
            get { return (byte)headSyncBankComboBox.SelectedIndex; }
        }

        public byte ActiveConfigBank
        {
            get { return (byte)activeConfigBankComboBox.SelectedIndex; }
            // A bank number beyond the list length makes the ComboBox throw
            // ArgumentOutOfRangeException.
            set { activeConfigBankComboBox.SelectedIndex = value; }
        }
        #endregion

        #region
        public string Status
        {
            get { return toolStripStatusLabel1.Text; }
            set { toolStripStatusLabel1.Text = value; }
        }

        /// <summary>
        /// Shows an error box on the UI thread. From another thread it calls itself again through
        /// Invoke, where InvokeRequired is false, and the worker thread waits until the box is
        /// closed.
        /// </summary>
        public void ShowException(string message, string title)
        {
            if (!this.InvokeRequired)
            {
                MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                object[] o = { message, title };
                this.Invoke(new ShowMessageDelegate(this.ShowException), o);
            }
        }

        /// <summary>
        /// Same marshalling as ShowException, but with an information icon.
        /// </summary>
        public void DisplayMessage(string message, string title)
        {
            if (!this.InvokeRequired)
            {
                MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                object[] o = { message, title };
                this.Invoke(new ShowMessageDelegate(this.DisplayMessage), o);
            }
        }

        /// <summary>
        /// Shows a message box with the caller's buttons and icon and returns the button pressed,
        /// marshalling to the UI thread when needed.
        /// </summary>
        public DialogResult DisplayMessageBox(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defBtn)
        {
            if (!this.InvokeRequired)
            {
                return MessageBox.Show(message, title, buttons, icon, defBtn);
            }
            // Invoke returns the nested call's DialogResult as an object, which is unboxed here.
            return (DialogResult)this.Invoke(new DisplayMessageBoxDelegate(this.DisplayMessageBox), new object[] { message, title, buttons, icon, defBtn });
        }
        #endregion
        #region IMpt3DeviceView Members


        public string Device
        {
            get { return ""; }
            // The device name is shown on the tool-strip drop-down button.
            set { toolStripDropDownButton1.Text = value; }
        }

        /// <summary>
        /// Sets the primary variable's unit on both PV boxes and, when the separate PV window is
        /// open, the unit's description text there.
        /// </summary>
        public UnitsCodes PVUnit
        {
            set
            {
                pvWithUnitEditBox.Unit = value;
                _pvWithUnitEditBox.Unit = value;
                if (PVViewWindow != null)
                    PVViewWindow.PVUnit = CommonHartCmd.Enum.GetDescription(value);
            }
        }

        public float PrimaryVariable
        {
            set
            {
                pvWithUnitEditBox.Value = value;
                _pvWithUnitEditBox.Value = value;
                // The PV window gets text with two decimals in the current culture, so 3.14159 is
                // shown as 3.14.
                if (PVViewWindow != null)
                    PVViewWindow.PrimaryVariable = value.ToString("0.00");
            }
        }

        public bool PrimaryVariableOK
        {
            set
            {
                // The flag is kept in a field as well; a false value turns both PV value boxes and
                // the PV window's indicator red.
                primaryVariableOK = value;
                Color backColor = value ? SystemColors.Control : Color.Red;
                pvWithUnitEditBox.ValueTextBox.BackColor = backColor;
                _pvWithUnitEditBox.ValueTextBox.BackColor = backColor;
                if (PVViewWindow != null)
                    PVViewWindow.PrimaryVariableOK = value;
            }
        }

        public string Current
        {
            set
            {
                // The current reading appears in two text boxes on the form and in the PV window
                // when that window is open.
                textBoxCurrent.Text = value;
                textBoxCurrent2.Text = value;
                if (PVViewWindow != null)
                    PVViewWindow.Current = value;
            }
        }

        public bool CurrentOK
        {
            set
            {
                // Stored like primaryVariableOK; false colours both current boxes red.
                currentOK = value;
                textBoxCurrent.BackColor = value ? SystemColors.Control : Color.Red;
                textBoxCurrent2.BackColor = value ? SystemColors.Control : Color.Red;
                if (PVViewWindow != null)
                    PVViewWindow.CurrentOK = value;
            }
        }

        public string PercentOfRange
        {
            get
            {
                return textBoxPOR.Text;
            }
            set
            {
                textBoxPOR.Text = value;
            }
        }

        public bool PercentOfRangeOK
        {
            set
            {
                // Red marks an invalid percent-of-range reading; true restores the normal control
                // colour.
                textBoxPOR.BackColor = value ? SystemColors.Control : Color.Red;
            }
        }

        public UnitsCodes SVUnit
        {
            set
            {
                svWithUnitEditBox.Unit = value;
            }
        }

        public float SecondVariable
        {
            set
            {
                svWithUnitEditBox.Value = value;
            }
        }

        public bool SecondVariableOK
        {
            set
            {
                // The second, third and fourth variables follow the same pattern: the unit and
                // value go to one edit box, and a false OK flag colours its text box red.
                svWithUnitEditBox.ValueTextBox.BackColor = value ? SystemColors.Control : Color.Red;
            }
        }

        public UnitsCodes TVUnit
        {
            set
            {
                tvWithUnitEditBox.Unit = value;
            }
        }

        public float ThirdVariable
        {
            set
            {
                tvWithUnitEditBox.Value = value;
            }
        }

        public bool ThirdVariableOK
        {
            set
            {
                tvWithUnitEditBox.ValueTextBox.BackColor = value ? SystemColors.Control : Color.Red;
            }
        }

        public UnitsCodes FVUnit
        {
            set
            {
                fvWithUnitEditBox.Unit = value;
            }
        }

        public float FourthVariable
        {
            set
            {
                fvWithUnitEditBox.Value = value;
            }
        }
        #endregion
        #region Event Handlers
        /// <summary>
        /// Runs the full cascade when resistance becomes checked. The call for the button that is
        /// being unchecked does nothing.
        /// </summary>
        private void radioBtnResistance_CheckedChanged(object sender, EventArgs e)
        {
            if (radioBtnResistance.Checked)
            {
                DisableEvents();
                // Order matters: sensor types must be refilled before connections and units, which
                // read comboBoxSensorType. SetParamEnabled must precede SetMeasureTypeEnabled, and
                // units must be set before values are converted and limits computed.
                SetRanges();
                SetSensorTypes();
                SetSensorConnection();
                SetConnectionChart();
                SetParamEnabled();
                SetUnitTypes();
                SetMeasureTypeEnabled();
                SetValuesWithUnits();
                SetSensorLimits();
                SetRangeValues();
                EnableEvents();
            }
        }

        /// <summary>
        /// Voltage and zero share this cascade, which fills the thermocouple choices.
        /// </summary>
        private void radioBtnVoltage_CheckedChanged(object sender, EventArgs e)
        {
            if (radioBtnVoltage.Checked || radioBtnZero.Checked)
            {
                DisableEvents();
                SetRanges();
                SetSensorTypes();
                SetSensorConnection();
                SetConnectionChart();
                SetParamEnabled();
                SetUnitTypes();
                SetMeasureTypeEnabled();
                SetValuesWithUnits();
                SetSensorLimits();
                SetRangeValues();
                EnableEvents();
            }
        }

        /// <summary>
        /// Shared by all six connection buttons; only the newly checked one acts, refreshing the
        /// chart and the dependent fields. Events stay attached, since these steps do not change
        /// any watched control.
        /// </summary>
        private void SensorConnection_CheckedChanged(object sender, EventArgs e)
        {
            // The cast assumes the handler is attached only to RadioButtons; any other sender
            // would give null and the Checked read would throw.
            RadioButton radioBtn = sender as RadioButton;
            if (radioBtn.Checked)
            {
                SetConnectionChart();
                SetParamEnabled();
                SetMeasureTypeEnabled();
            }
        }

        /// <summary>
        /// Runs the sensor-type cascade. Unlike the input-kind cascade, it rebuilds connections
        /// before ranges, and converts values before redrawing the chart.
        /// </summary>
        private void comboBoxSensorType_SelectedIndexChanged(object sender, EventArgs e)
        {
            DisableEvents();
            // The sensor table can be edited only when the second entry (index 1) is selected.
            // SetUnitTypes offers every unit set for that same entry.
            btnEditSensorTable.Visible = (comboBoxSensorType.SelectedIndex == 1);
            SetSensorConnection();
            SetRanges();
            SetParamEnabled();
            SetMeasureTypeEnabled();
            SetUnitTypes();
            SetValuesWithUnits();
            SetConnectionChart();
            SetSensorLimits();
            SetRangeValues();
            EnableEvents();
        }

        /// <summary>
        /// A range change only affects the sensor limits, so just those are recomputed.
        /// </summary>
        private void radioBtnRange1_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton radio = sender as RadioButton;
            if (radio.Checked)
            {
                DisableEvents();
                SetSensorLimits();
                SetRangeValues();
                EnableEvents();
            }
        }

        /// <summary>
        /// Called when the user picks a PV unit; it re-expresses all displayed values in that unit.
        /// </summary>
        private void comboBoxPVUnitsCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetValuesWithUnits();
        }
        #endregion

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The product version is appended to the window title in brackets.
            this.Text += " [Ver. " + Application.ProductVersion + "]";
            // If the handlers are attached by now, checking voltage runs the voltage cascade,
            // which fills every dependent list with its defaults.
            radioBtnVoltage.Checked = true;
            // Modified is reset after the programmatic changes above.
            Modified = false;
        }
        #region IMpt3DeviceView Members


        public float Bias0
        {
            get { return (float)bias0EditBox.Value; }
            set { bias0EditBox.Value = value; }
        }

        public float Bias1
        {
            get { return (float)bias1EditBox.Value; }
            set { bias1EditBox.Value = value; }
        }

        /// <summary>
        /// The getter reports the PV unit from the combo box, while the setter only relabels the
        /// two bias boxes, so a value written may differ from the one read back.
        /// </summary>
        public UnitsCodes BiasUnit
        {
            get { return this.PVUnitsCode; }
            set { bias0EditBox.Unit = value; bias1EditBox.Unit = value; }
        }

        public float WireResComp0
        {
            get { return (float)wireRes0EditBox.Value; }
            set { wireRes0EditBox.Value = value; }
        }

        public float WireResComp1
        {
            get { return (float)wireRes1EditBox.Value; }
            set { wireRes1EditBox.Value = value; }
        }

        public float ExternalCJC
        {
            get { return (float)externCJCEditBox.Value; }
            set { externCJCEditBox.Value = value; }
        }

        public UnitsCodes ExternalCJCUnit
        {
            get { return externCJCEditBox.Unit; }
            set { externCJCEditBox.Unit = value; }
        }


        public float UpperSensorLimit
        {
            get { return (float)upperSensorLimitEditBox.Value; }
            set { upperSensorLimitEditBox.Value = value; }
        }

        public float LowerSensorLimit
        {
            get { return (float)lowerSensorLimitEditBox.Value; }
            set { lowerSensorLimitEditBox.Value = value; }
        }

        public UnitsCodes SensorLimitUnitsCode
        {
            get { return upperSensorLimitEditBox.Unit; }
            // The minimum span box shares the sensor limit unit, but the getter reads only the
            // upper limit box.
            set { upperSensorLimitEditBox.Unit = value;  lowerSensorLimitEditBox.Unit = value; minimumSpanEditBox.Unit = value; }
        }

        public float UpperRangeValue
        {
            get { return (float)upperRangeValueEditBox.Value; }
            set { upperRangeValueEditBox.Value = value; }
        }

        public float LowerRangeValue
        {
            get { return (float)lowerRangeValueEditBox.Value; }
            set { lowerRangeValueEditBox.Value = value; }
        }

        public UnitsCodes RangeValuesUnit
        {
            get { return upperRangeValueEditBox.Unit; }
            set { upperRangeValueEditBox.Unit = value; lowerRangeValueEditBox.Unit = value; }
        }

        public float MinimumSpan
        {
            set { minimumSpanEditBox.Value = value; }
        }

        public string SensorSerialNumber
        {
            get { return textBoxSensorSerialNumber.Text; }
            set { textBoxSensorSerialNumber.Text = value; }
        }

        public bool SensorSerialNumberEnabled
        {
            // Disabling makes the serial-number box read-only rather than greyed out, so its text
            // can still be selected and copied.
            set { textBoxSensorSerialNumber.ReadOnly = !value; }
        }


        public string AlarmSelectCode
        {
            get
            {
                return "0";
            }
            set
            {
            }
        }


        #endregion

 
    }
}
