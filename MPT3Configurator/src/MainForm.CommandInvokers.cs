/*
 * Binds the form's toolbar buttons, menu items and calibration dialog buttons to named commands in
 * CommandsManager, builds the serial-port menu from the ports the system reports, and implements
 * view properties that the presenter reads and sets. The port and option properties keep no state
 * of their own; they read and write Settings.Default, so the form and the application settings
 * always show the same value. The device-list and selected-device setters keep two parallel menus,
 * the toolbar drop-down and the main-menu device list, in step. The input-block properties turn
 * enum values into radio-button and combo-box states and back. Most of their setters bracket the
 * change with DisableEvents and EnableEvents and then call Set* methods that rebuild the controls
 * that depend on the new value.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO.Ports;
using CommonHartCmd.UniversalCommands;
using MPT3Configurator.Presenters;
using MPT3Configurator.Properties;
using MPT3Configurator.Views;
using LightUIFramework.Commands;
using LightUIFramework.MVP;
using MPT2HartCmd2;

namespace MPT3Configurator
{
    public partial class MainForm : Form, IMpt3DeviceView
    {
        #region EventHandlers

        #region UI event handlers

        #region Methods

        /// <summary>
        /// Setup command invokers
        /// </summary>
        public void AddCommandInvokers()
        {
            // Each command is found by its exact name string in CommandsManager.Commands, so a
            // name here must match the registered name character for character. Many commands get
            // two invokers, usually a toolbar or panel button and a menu item, so either control
            // triggers the same command.
            CommandsManager.Commands["Open file"].
                AddInvoker(openToolStripButton);
            CommandsManager.Commands["Open file"].
                AddInvoker(openToolStripMenuItem);
            CommandsManager.Commands["Save file"].
                AddInvoker(saveToolStripButton);
            CommandsManager.Commands["Save file"].
                AddInvoker(saveToolStripMenuItem);
            CommandsManager.Commands["Save As"].
                AddInvoker(saveAsToolStripMenuItem);
            CommandsManager.Commands["CloseCom"].
                AddInvoker(closeToolStripMenuItem);
            CommandsManager.Commands["Search for device"].
                AddInvoker(searchToolStripMenuItem);
            CommandsManager.Commands["Search for device"].
                AddInvoker(toolStripBtnSearch);
            CommandsManager.Commands["Read Conf"].
                AddInvoker(readConfigurationToolStripMenuItem);
            CommandsManager.Commands["Read Conf"].
                AddInvoker(toolStripBtnReadConfig);
            CommandsManager.Commands["Write Conf"].
                AddInvoker(writeConfigurationToolStripMenuItem);
            CommandsManager.Commands["Write Conf"].
                AddInvoker(toolStripBtnWriteConfig);

            // From here the names follow HART command numbers, one command per device request.
            // Some are reachable only from a menu item, and some only from a button on a form
            // panel.
            CommandsManager.Commands["Command0"].
                AddInvoker(command0ToolStripMenuItem);
            CommandsManager.Commands["Command1"].
                AddInvoker(command1ToolStripMenuItem);
            CommandsManager.Commands["Command2"].
                AddInvoker(command2ToolStripMenuItem);
            // "Command1 and 2" is a separate command bound only to btnRefreshPV. It does not share
            // an invoker with the single Command1 and Command2 entries above.
            CommandsManager.Commands["Command1 and 2"].
                AddInvoker(btnRefreshPV);
            CommandsManager.Commands["Command3"].
                AddInvoker(command3ToolStripMenuItem);
            CommandsManager.Commands["Command3"].
                AddInvoker(btnCommand3);
            CommandsManager.Commands["Command6"].
                AddInvoker(command6ToolStripMenuItem);
            CommandsManager.Commands["Command12 - Read message"].
                AddInvoker(command12ToolStripMenuItem);
            CommandsManager.Commands["Command13 - Read tag, descriptor, date"].
                AddInvoker(command13ToolStripMenuItem);
            CommandsManager.Commands["Command14"].
                AddInvoker(command14ToolStripMenuItem);
            CommandsManager.Commands["Command15"].
                AddInvoker(command15ToolStripMenuItem);
            CommandsManager.Commands["Command16 - Read final assembly number"].
                AddInvoker(command16ToolStripMenuItem);
            CommandsManager.Commands["Command17 - Write message"].
                AddInvoker(command17ToolStripMenuItem);
            CommandsManager.Commands["Command18 - Write tag, descriptor, date"].
                AddInvoker(command18ToolStripMenuItem);
            CommandsManager.Commands["Command19 - Write final assembly number"].
                AddInvoker(command19ToolStripMenuItem);

            CommandsManager.Commands["Command34"].
                AddInvoker(command34ToolStripMenuItem);
            CommandsManager.Commands["Command35"].
                AddInvoker(command35ToolStripMenuItem);
            CommandsManager.Commands["Command36 - Span Button"].
                AddInvoker(command36ToolStripMenuItem);
            CommandsManager.Commands["Command36 - Span Button"].
                AddInvoker(btnSpan);
            CommandsManager.Commands["Command37 - Zero Button"].
                AddInvoker(command37ToolStripMenuItem);
            CommandsManager.Commands["Command37 - Zero Button"].
                AddInvoker(btnZero);
            // For this command the button is registered before the menu item, the reverse of most
            // pairs here. Both end up bound to the same command either way.
            CommandsManager.Commands["Command38 - Reset Configuration Changed"].
                AddInvoker(btnResetConfigurationChanged);
            CommandsManager.Commands["Command38 - Reset Configuration Changed"].
                AddInvoker(command38ToolStripMenuItem);
            CommandsManager.Commands["Command40 - Fixed mode"].
                AddInvoker(command40ToolStripMenuItem);
            CommandsManager.Commands["Command40 - Fixed mode"].
                AddInvoker(btnCurrentFixedSet);
            CommandsManager.Commands["Command42 - Reset"].
                AddInvoker(command42ToolStripMenuItem);
            CommandsManager.Commands["Command42 - Reset"].
                AddInvoker(btnReset);
            CommandsManager.Commands["Command44 - Write PV Units"].
                AddInvoker(command44ToolStripMenuItem);
            CommandsManager.Commands["Command45 - Trim DAC Zero"].
                AddInvoker(command45ToolStripMenuItem);
            CommandsManager.Commands["Command45 - Trim DAC Zero"].
                AddInvoker(btnTrimDACZero);
            CommandsManager.Commands["Command46 - Trim DAC Gain"].
                AddInvoker(command46ToolStripMenuItem);
            CommandsManager.Commands["Command46 - Trim DAC Gain"].
                AddInvoker(btnTrimDACGain);
            CommandsManager.Commands["Command47 - Write Transfer Fun"].
                AddInvoker(command47ToolStripMenuItem);
            CommandsManager.Commands["Command48 - Read additional status"].
                AddInvoker(command48ToolStripMenuItem);
            CommandsManager.Commands["Command49 - Write PV sensor serial"].
                AddInvoker(command49ToolStripMenuItem);
            CommandsManager.Commands["Command59 - Set no of preambles"].
                AddInvoker(command59ToolStripMenuItem);
            // The Undo command has only one invoker, btnReturnToFactory, and no menu item.
            CommandsManager.Commands["Command138 - Undo"].
                AddInvoker(btnReturnToFactory);
            CommandsManager.Commands["Command139 - Read Imode"].
                AddInvoker(command139ToolStripMenuItem);
            CommandsManager.Commands["Command140 - Write Imode"].
                AddInvoker(command140ToolStripMenuItem);

            CommandsManager.Commands["Command143"].
                AddInvoker(command143ToolStripMenuItem);
            CommandsManager.Commands["Command144"].
                AddInvoker(command144ToolStripMenuItem);
            CommandsManager.Commands["Command145"].
                AddInvoker(command145ToolStripMenuItem);
            CommandsManager.Commands["Command150 - Read temp ranges"].
                AddInvoker(command150ToolStripMenuItem);
            CommandsManager.Commands["Command151 - Read Mod Przetw"].
                AddInvoker(command151ToolStripMenuItem);

            // The head sensor limit commands are bound only to their panel buttons, with no menu
            // entries.
            CommandsManager.Commands["Command153 - Read Head Sensor Limits"].
                AddInvoker(readHeadLimitsButton);
            CommandsManager.Commands["Command154 - Write Head Sensor Limits"].
                AddInvoker(setHeadLimitsButton);

            CommandsManager.Commands["Command198 - Write Mod Przetw"].
                AddInvoker(command198ToolStripMenuItem);
            CommandsManager.Commands["Command198 - Write Mod Przetw"].
                AddInvoker(btnSetModPrzetwornika);
            CommandsManager.Commands["Command199 - Write DeviceID"].
                AddInvoker(command199ToolStripMenuItem);
            CommandsManager.Commands["Command199 - Write DeviceID"].
                AddInvoker(btnSetDeviceID);
            // These invokers are buttons exposed by the calibrationDlg object, so that dialog must
            // already be constructed when this method runs. If it is not, reading ZeroButton
            // throws a NullReferenceException before any later binding is made.
            CommandsManager.Commands["Command202 - CalZero"].
                AddInvoker(calibrationDlg.ZeroButton);
            CommandsManager.Commands["Command203 - CalGain"].
                AddInvoker(calibrationDlg.GainButton);
            CommandsManager.Commands["Command204"].
                AddInvoker(command204ToolStripMenuItem);
            CommandsManager.Commands["Command205"].
                AddInvoker(command205ToolStripMenuItem);
            CommandsManager.Commands["Command206"].
                AddInvoker(btnSetCPUTempCoef);
            CommandsManager.Commands["Command206"].
                AddInvoker(command206ToolStripMenuItem);
            CommandsManager.Commands["Command207 - Write temp ranges"].
                AddInvoker(command207ToolStripMenuItem);
            CommandsManager.Commands["Command207 - Write temp ranges"].
                AddInvoker(btnSetTempLimits);
            CommandsManager.Commands["Command208 - Read DAC compensation coeficients"].
                AddInvoker(command208ToolStripMenuItem);
            CommandsManager.Commands["Command209 - Read PWM calibration coeficients"].
                AddInvoker(command209ToolStripMenuItem);
            CommandsManager.Commands["Command210 - Set default"].
                AddInvoker(btnSetAsDefault);
            CommandsManager.Commands["Command210 - Set default"].
                AddInvoker(command210ToolStripMenuItem);
            CommandsManager.Commands["Command211 - Read CPU temp coef."].
                AddInvoker(btnReadCPUTempCoef);
            CommandsManager.Commands["Command211 - Read CPU temp coef."].
                AddInvoker(command211ToolStripMenuItem);

            CommandsManager.Commands["Command146"].
                AddInvoker(command146ToolStripMenuItem);

            // The SV calibration coefficient commands use two separate numbers, 216 to set and 218
            // to read, each tied to its own button.
            CommandsManager.Commands["Command216 - SetSVCal"].
                AddInvoker(btnSetSVxCalCoef);
            CommandsManager.Commands["Command218 - ReadSVCal"].
                AddInvoker(btnReadSVxCalCoef);
            // Zero and gain calibration for the two sensor inputs use separate dialog instances,
            // sv1CalibrationDlg and sv2CalibrationDlg, each with its own command numbers. Both
            // dialogs must exist before this point, just as calibrationDlg must.
            CommandsManager.Commands["Command220 - CalZero"].
                AddInvoker(sv1CalibrationDlg.ZeroButton);
            CommandsManager.Commands["Command221 - CalGain"].
                AddInvoker(sv1CalibrationDlg.GainButton);
            CommandsManager.Commands["Command222 - CalZero"].
                AddInvoker(sv2CalibrationDlg.ZeroButton);
            CommandsManager.Commands["Command223 - CalGain"].
                AddInvoker(sv2CalibrationDlg.GainButton);

            CommandsManager.Commands["Command239 - Verify head sync"].
                AddInvoker(headVerifyButton);
            CommandsManager.Commands["Command241 - Head sync"].
                AddInvoker(headSyncButton);
            CommandsManager.Commands["Command241 - Head sync"].
                AddInvoker(command241ToolStripMenuItem);

            CommandsManager.Commands["Command246 - Write Sec Code"].
                            AddInvoker(btnChangeSecurityCode);
            CommandsManager.Commands["Command246 - Write Sec Code"].
                AddInvoker(command246ToolStripMenuItem);

            // The registered name of this command starts with a space. Both lookups here include
            // that space so that they match it.
            CommandsManager.Commands[" Command247 - Write Prot Code"].
                AddInvoker(btnSetWriteProtect);
            CommandsManager.Commands[" Command247 - Write Prot Code"].
                AddInvoker(command247ToolStripMenuItem);
            CommandsManager.Commands["Command249"].
                AddInvoker(btnInputBlockRead);

            // The compensation commands are bound by name rather than by command number. Start,
            // stop and status each have a button and a menu item, while the two test commands have
            // only buttons.
            CommandsManager.Commands["Compensation start"].
                AddInvoker(btnCompStart);
            CommandsManager.Commands["Compensation start"].
                AddInvoker(startCompensationToolStripMenuItem);
            CommandsManager.Commands["Compensation stop"].
                AddInvoker(btnCompStop);
            CommandsManager.Commands["Compensation stop"].
                AddInvoker(stopCompensationToolStripMenuItem);
            CommandsManager.Commands["Compensation status"].
                AddInvoker(btnCompStatus);
            CommandsManager.Commands["Compensation status"].
                AddInvoker(statusCompensationToolStripMenuItem);
            CommandsManager.Commands["Compensation Test Start"].
                AddInvoker(btnCompTestStart);
            CommandsManager.Commands["Compensation Test Status"].
                AddInvoker(btnCompTestStatus);

            // "DCO Setup" is triggered from btnDCOSetup and from command245ToolStripMenuItem.
            CommandsManager.Commands["DCO Setup"].
                AddInvoker(btnDCOSetup);
            CommandsManager.Commands["DCO Setup"].
                AddInvoker(command245ToolStripMenuItem);

            CommandsManager.Commands["Output compensation"].
                AddInvoker(btnSetOutputCompensationCoef);
            CommandsManager.Commands["Read out compens coef."].
                AddInvoker(btnReadOutputCompensationCoef);

            CommandsManager.Commands["Edit Output Table"].
                AddInvoker(btnEditUserOutTable);
            CommandsManager.Commands["Edit Sensor Linearyzation Table"].
                AddInvoker(btnEditSensorTable);
            // Three separate commands are built on command 200: setting TBCCR3, reading memory and
            // writing memory. Each has its own button.
            CommandsManager.Commands["Command200 - SetTBCCR3"].
                AddInvoker(btnTBCCR3Set);
            CommandsManager.Commands["Read memory with cmd 200"].
                AddInvoker(btnReadMemory);
            CommandsManager.Commands["Write memory with cmd 200"].
                AddInvoker(btnWriteMemory);
            //Statistics Command
            CommandsManager.Commands["Reset Statistics"].
                AddInvoker(btnResetFrameStatistics);
        }

        /// <summary>
        /// Get serial port list
        /// </summary>
        private void GetSerialPortList()
        {
            // GetPortNames returns the names of the serial ports currently present on the machine,
            // in no guaranteed order. The array is empty when there are none, and then the loop
            // adds nothing.
            var serialPorts = System.IO.Ports.SerialPort.GetPortNames();

            for (var i = 0; i < serialPorts.Length; i++)
            {
                // Each port becomes a menu item bound to the single "OpenCom" command, so the
                // chosen item is the only thing that tells that command which port to open.
                var item = new MyToolStripMenuItem(serialPorts[i]);
                CommandsManager.Commands["OpenCom"].AddInvoker(item);
                // Insert at index i puts the ports at the top of the drop-down, in array order,
                // ahead of any items already placed there in the designer.
                serialPortListToolStripMenuItem.DropDownItems.Insert(i, item);
            }
        }

        #endregion

        #endregion

        #endregion

        #region IView Members

        #region Properties ...

        public string SerialPort
        {
            // The getter returns the stored setting, not the checked menu item, so it still
            // answers before any port menu exists.
            get { return Settings.Default.CommunicationPort; }
            set
            {
                // The loop visits every drop-down item. The 'as' cast returns null for separators
                // and other non-menu items, and the null check skips them.
                for (var i = 0; i < serialPortListToolStripMenuItem.DropDownItems.Count; i++)
                {
                    var item = serialPortListToolStripMenuItem.DropDownItems[i] as ToolStripMenuItem;

                    if (item != null)
                    {
                        // Only the item whose text equals value is checked, and it is also
                        // disabled so the open port cannot be chosen again. Every other item is
                        // unchecked and enabled. For example, with items COM1 and COM3 and a value
                        // of "COM3", COM3 ends up checked and disabled while COM1 stays
                        // selectable.
                        item.Checked = item.Text == value;
                        item.Enabled = !item.Checked;
                    }
                }
                toolStripStatusLabelSerialPort.Text = value;
                // Writing the setting last keeps the getter consistent with the menu and the
                // status-bar label just updated.
                Settings.Default.CommunicationPort = value;
            }
        }

        /// <summary>
        /// This property and the three that follow are plain pass-throughs to Settings.Default with
        /// no field in the form. Both the getter and the setter act directly on the stored setting.
        /// </summary>
        public bool SerialPortSoftwareFlowControl
        {
            get { return Settings.Default.SoftwareFlowControl; }
            set { Settings.Default.SoftwareFlowControl = value; }
        }

        public bool HideSingleSerialPortExceptions
        {
            get { return Settings.Default.HideSingleSerialPortExceptions; }
            set { Settings.Default.HideSingleSerialPortExceptions = value; }
        }

        public bool AlwaysClearConfigurationChangedFlagAfterWrite
        {
            get { return Settings.Default.AlwaysClearConfigurationChangedFlagAfterWrite; }
            set { Settings.Default.AlwaysClearConfigurationChangedFlagAfterWrite = value; }
        }

        public bool SetCurrentConfigAsDefaultAfterWrite
        {
            get { return Settings.Default.SetCurrentConfigAsDefaultAfterWrite; }
            set { Settings.Default.SetCurrentConfigAsDefaultAfterWrite = value; }
        }

        /// <summary>
        /// Set-only. Each assignment replaces both device menus with a fresh list built from value.
        /// </summary>
        public string[] DeviceList
        {
            set
            {
                // The old items are unbound from "Change device" before the collections are
                // cleared. Otherwise the command would keep invokers for items that are no longer
                // shown.
                foreach (ToolStripMenuItem item in toolStripDropDownButton1.DropDownItems)
                {
                    CommandsManager.Commands["Change device"].RemoveInvoker(item);
                }

                foreach (ToolStripMenuItem item in deviceListToolStripMenuItem.DropDownItems)
                {
                    CommandsManager.Commands["Change device"].RemoveInvoker(item);
                }
                toolStripDropDownButton1.DropDownItems.Clear();
                deviceListToolStripMenuItem.DropDownItems.Clear();

                // The menus are filled only when more than one device is given. With zero or one
                // device both lists stay empty, and the lines below hide the drop-down arrow, the
                // menu entry and its separator.
                if (value.Length > 1)
                {
                    var i = 0;
                    foreach (var address in value)
                    {
                        var itemTS = new ToolStripMenuItem(address);
                        // Tag holds the address's position in value. The toolbar item and the
                        // main-menu item for the same address carry the same index, so both lead
                        // to the same device when they invoke "Change device".
                        itemTS.Tag = i;
                        CommandsManager.Commands["Change device"].AddInvoker(itemTS);
                        toolStripDropDownButton1.DropDownItems.Add(itemTS);

                        var itemMenu = new ToolStripMenuItem(address);
                        itemMenu.Tag = i;
                        CommandsManager.Commands["Change device"].AddInvoker(itemMenu);
                        deviceListToolStripMenuItem.DropDownItems.Add(itemMenu);

                        i++;
                    }
                }
                // All three visibility flags use the same test as the fill step above, so the
                // device menus appear exactly when they have items.
                toolStripDropDownButton1.ShowDropDownArrow = value.Length > 1;
                deviceListToolStripMenuItem.Visible = value.Length > 1;
                deviceListToolStripSeparator.Visible = deviceListToolStripMenuItem.Visible;
            }
        }

        public string SelectedDevice
        {
            set
            {
                // An item is checked only when its text equals value, in both menus. If two
                // addresses had the same text, both would be checked.
                foreach (ToolStripMenuItem item in toolStripDropDownButton1.DropDownItems)
                {
                    item.Checked = (item.Text == value);
                }

                foreach (ToolStripMenuItem item in deviceListToolStripMenuItem.DropDownItems)
                {
                    item.Checked = (item.Text == value);
                }

                // The drop-down button shows value even when the device list is hidden, so a
                // single device is still named on the toolbar.
                toolStripDropDownButton1.Text = value;
            }
        }

        public bool Modified
        {
            // The modified flag is stored only in the status label's Enabled state. No separate
            // field holds it.
            get { return toolStripStatusLabelModified.Enabled; }
            set
            {
                toolStripStatusLabelModified.Enabled = value;
                // When the flag is false, the label's text takes the toolbar's background color.
                // When it is true, the text turns red.
                toolStripStatusLabelModified.ForeColor = value ? Color.Red : toolStrip1.BackColor;
            }
        }

        #endregion

        #region Power module


        #region Input block
        /// <summary>
        /// The six input ranges are encoded as one of three group buttons (resistance, voltage,
        /// zero) combined with one of two range buttons.
        /// </summary>
        public InputRanges InputRange
        {
            get
            {
                // The groups are tested in a fixed order: resistance, then voltage, then zero. For
                // example, with radioBtnVoltage and radioBtnRange2 checked the result is _1_V, and
                // with radioBtnResistance and radioBtnRange1 checked it is _400_Ohm.
                if (radioBtnResistance.Checked)
                    return radioBtnRange1.Checked ? InputRanges._400_Ohm : InputRanges._2200_Ohm;
                if (radioBtnVoltage.Checked)
                    return radioBtnRange1.Checked ? InputRanges._100_mV : InputRanges._1_V;
                if (radioBtnZero.Checked)
                    return radioBtnRange1.Checked ? InputRanges._zero_100mV : InputRanges._zero_1V;
                // When no input group is checked, the getter falls back to _100_mV.
                return InputRanges._100_mV;
            }
            set
            {
                // Every button change and rebuild below happens between DisableEvents and
                // EnableEvents. EnableEvents is reached only if none of the Set* calls throws.
                DisableEvents();
                // Each group button receives a boolean, so a known range checks exactly one group.
                // A value outside the six listed leaves all three unchecked.
                radioBtnVoltage.Checked = value == InputRanges._100_mV || value == InputRanges._1_V;
                radioBtnResistance.Checked = value == InputRanges._400_Ohm || value == InputRanges._2200_Ohm;
                radioBtnZero.Checked = value == InputRanges._zero_100mV || value == InputRanges._zero_1V;

                // The rebuild runs from the range options, through the sensor type list,
                // connection, chart, enabled states and units, down to limits and range values.
                // SensorType's setter repeats the tail of this sequence from SetSensorConnection
                // onward.
                SetRanges();
                SetSensorTypes();
                SetSensorConnection();
                SetConnectionChart();
                SetParamEnabled();
                SetMeasureTypeEnabled();
                SetUnitTypes();
                SetSensorLimits();
                SetRangeValues();

                // The range button is set after the Set* calls, which rebuild the range controls
                // for the selected input group. Range1 stands for the first option of each pair:
                // _100_mV, _400_Ohm and _zero_100mV.
                radioBtnRange1.Checked = value == InputRanges._100_mV || value == InputRanges._400_Ohm || value == InputRanges._zero_100mV;
                // Range2 stands for the second option of each pair: _1_V, _2200_Ohm and _zero_1V.
                radioBtnRange2.Checked = value == InputRanges._1_V || value == InputRanges._2200_Ohm || value == InputRanges._zero_1V;
                EnableEvents();
            }
        }

        public SensorTypes SensorType
        {
            get
            {
                // The result is None when nothing is selected or when the selected item is not an
                // EnumItem.
                var type = comboBoxSensorType.SelectedItem as EnumItem;
                return type != null ? (SensorTypes)type.Value : SensorTypes.None;
            }
            set
            {
                // Unlike InputRange's setter, this one does not call SetRanges or SetSensorTypes.
                // The combo box therefore has to already hold the types for the current input
                // range, or the lookup finds nothing.
                DisableEvents();
                // The lookup builds a new EnumItem and finds it by Items.IndexOf, so it depends on
                // how EnumItem compares for equality. If the value is not in the list the index is
                // -1, the selection is cleared and the getter then returns SensorTypes.None.
                var index = comboBoxSensorType.Items.IndexOf(new EnumItem(value));
                comboBoxSensorType.SelectedIndex = index;
                SetSensorConnection();
                SetConnectionChart();
                SetParamEnabled();
                SetMeasureTypeEnabled();
                SetUnitTypes();
                SetSensorLimits();
                SetRangeValues();
                EnableEvents();
            }
        }

        public SensorConnections SensorConnection
        {
            get
            {
                // The buttons are tested in order and the first checked one wins. Buttons 5 and 6
                // both map to _2x3_Wire.
                if (radioBtnSensCon1.Checked)
                    return SensorConnections._2_Wire;
                if (radioBtnSensCon2.Checked)
                    return SensorConnections._3_Wire;
                if (radioBtnSensCon3.Checked)
                    return SensorConnections._4_Wire;
                if (radioBtnSensCon4.Checked)
                    return SensorConnections._2x2_Wire;
                if (radioBtnSensCon5.Checked)
                    return SensorConnections._2x3_Wire;
                if (radioBtnSensCon6.Checked)
                    return SensorConnections._2x3_Wire;
                // When no connection button is checked, the result is _4_Wire.
                return SensorConnections._4_Wire;
            }
            set
            {
                DisableEvents();
                // radioBtnSensCon6 is not assigned here, so a _2x3_Wire value checks button 5 and
                // leaves button 6 as it was.
                radioBtnSensCon1.Checked = value == SensorConnections._2_Wire;
                radioBtnSensCon2.Checked = value == SensorConnections._3_Wire;
                radioBtnSensCon3.Checked = value == SensorConnections._4_Wire;
                radioBtnSensCon4.Checked = value == SensorConnections._2x2_Wire;
                radioBtnSensCon5.Checked = value == SensorConnections._2x3_Wire;

                // Only the chart, parameter and measure-type states are refreshed. Unit types,
                // sensor limits and range values are not rebuilt after a connection change.
                SetConnectionChart();
                SetParamEnabled();
                SetMeasureTypeEnabled();
                EnableEvents();
            }
        }

        public RJTypes RJType
        {
            // Buttons 1 and 4 map to NoCJC, 2 and 5 to WithCJC, and 3 and 6 to ExternalCJC. When none
            // is checked the result is NoCJC.
            get
            {
                // RJType and SensorConnection read the same six buttons, so each checked button
                // gives one value of each. Button 2, for example, reads as _3_Wire and as WithCJC.
                if (radioBtnSensCon1.Checked)
                    return RJTypes.NoCJC;
                if (radioBtnSensCon2.Checked)
                    return RJTypes.WithCJC;
                if (radioBtnSensCon3.Checked)
                    return RJTypes.ExternalCJC;
                if (radioBtnSensCon4.Checked)
                    return RJTypes.NoCJC;
                if (radioBtnSensCon5.Checked)
                    return RJTypes.WithCJC;
                if (radioBtnSensCon6.Checked)
                    return RJTypes.ExternalCJC;
                return RJTypes.NoCJC;
            }
            set
            {
                // The setter acts only when the voltage or zero input group is selected. With
                // resistance selected, the call changes nothing and skips the chart and
                // enabled-state refresh.
                if (radioBtnVoltage.Checked || radioBtnZero.Checked)
                {
                    DisableEvents();
                    // The connection group, 1-3 or 4-6, is read before any button changes and is
                    // kept. Only the RJ type inside that group changes. For example, a current
                    // _2x2_Wire with value WithCJC checks radioBtnSensCon5.
                    var con123 = SensorConnection == SensorConnections._2_Wire || SensorConnection == SensorConnections._3_Wire || SensorConnection == SensorConnections._4_Wire;
                    radioBtnSensCon1.Checked = value == RJTypes.NoCJC && con123;
                    radioBtnSensCon2.Checked = value == RJTypes.WithCJC && con123;
                    radioBtnSensCon3.Checked = value == RJTypes.ExternalCJC && con123;
                    radioBtnSensCon4.Checked = value == RJTypes.NoCJC && !con123;
                    radioBtnSensCon5.Checked = value == RJTypes.WithCJC && !con123;
                    radioBtnSensCon6.Checked = value == RJTypes.ExternalCJC && !con123;
                    SetConnectionChart();
                    SetParamEnabled();
                    SetMeasureTypeEnabled();
                    EnableEvents();
                }
            }
        }

        /// <summary>
        /// Eight buttons map one to one onto measure type codes. Buttons 7 and 8 carry the Min and
        /// Max codes.
        /// </summary>
        public MeasureTypeCodes SensorMeasType
        {
            get
            {
                if (radioBtnMeasureType1.Checked)
                    return MeasureTypeCodes.SV1;
                if (radioBtnMeasureType2.Checked)
                    return MeasureTypeCodes.SV2;
                if (radioBtnMeasureType3.Checked)
                    return MeasureTypeCodes.SV1_minus_SV2;
                if (radioBtnMeasureType4.Checked)
                    return MeasureTypeCodes.SV2_minus_SV1;
                if (radioBtnMeasureType5.Checked)
                    return MeasureTypeCodes.Average;
                if (radioBtnMeasureType6.Checked)
                    return MeasureTypeCodes.AverageIfBothValid;
                if (radioBtnMeasureType7.Checked)
                    return MeasureTypeCodes.Min; //manual SIMU
                if (radioBtnMeasureType8.Checked)
                    return MeasureTypeCodes.Max; //file SIMU
                // When no measure type button is checked, the result is SV1.
                return MeasureTypeCodes.SV1;
            }
            set
            {
                // Unlike the other setters here, this one does not call DisableEvents,
                // EnableEvents or any Set* method. A value outside the eight listed unchecks every
                // button, and the getter then reports SV1.
                radioBtnMeasureType1.Checked = value == MeasureTypeCodes.SV1;
                radioBtnMeasureType2.Checked = value == MeasureTypeCodes.SV2;
                radioBtnMeasureType3.Checked = value == MeasureTypeCodes.SV1_minus_SV2;
                radioBtnMeasureType4.Checked = value == MeasureTypeCodes.SV2_minus_SV1;
                radioBtnMeasureType5.Checked = value == MeasureTypeCodes.Average;
                radioBtnMeasureType6.Checked = value == MeasureTypeCodes.AverageIfBothValid;
                radioBtnMeasureType7.Checked = value == MeasureTypeCodes.Min; //manual SIMU
                radioBtnMeasureType8.Checked = value == MeasureTypeCodes.Max; //file SIMU
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
