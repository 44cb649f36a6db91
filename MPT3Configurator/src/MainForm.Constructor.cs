/*
 * Builds the main configuration window. The constructor first sets up the designer controls and
 * fills the serial port list. It then creates a MainFormPresenter bound to this form as its
 * IMpt3DeviceView and invokes initializeHandler. Next it routes edits from the configuration
 * controls to DeviceStateChanged. Finally it trims tabs, menus and editable fields according to
 * two checks: Registration.TheInstance.Registered and presenter.Registered_Level_1. The EnumItem
 * arrays hold the selectable sensor types and units. The three CalibrationDialog instances are
 * created with the form and live as long as it does.
 */
#region Using directives

using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

using MPT3Configurator.Components;
using MPT3Configurator.Views;
using MPT3Configurator.Dialogs;
using MPT2HartCmd2;

#endregion

namespace MPT3Configurator
{
	public partial class MainForm : System.Windows.Forms.Form, IMpt3DeviceView
    {

        #region Fields
        /// <summary>
        /// Sensor types offered for RTDs, each wrapped in an EnumItem. The list starts with None
        /// and UserTable and then gives the resistance sensor codes from CommonHartCmd.
        /// </summary>
        private EnumItem[] RTDs =
		{
			new EnumItem(CommonHartCmd.UniversalCommands.SensorTypes.None),
			new EnumItem(CommonHartCmd.UniversalCommands.SensorTypes.UserTable),
			new EnumItem(CommonHartCmd.UniversalCommands.SensorTypes.PT100_3850),
            new EnumItem(CommonHartCmd.UniversalCommands.SensorTypes.PT100_391),
            new EnumItem(CommonHartCmd.UniversalCommands.SensorTypes.Ni100),
            new EnumItem(CommonHartCmd.UniversalCommands.SensorTypes.Cu100),
			new EnumItem(CommonHartCmd.UniversalCommands.SensorTypes.Cu100_426G),
			new EnumItem(CommonHartCmd.UniversalCommands.SensorTypes.PT50_3850),
			new EnumItem(CommonHartCmd.UniversalCommands.SensorTypes.Cu100_428),
			new EnumItem(CommonHartCmd.UniversalCommands.SensorTypes.PT50_391),
			new EnumItem(CommonHartCmd.UniversalCommands.SensorTypes.Cu50_428)
		};

		/// <summary>
		/// Sensor types offered for TCs, with the same None and UserTable entries first, followed
		/// by the thermocouple letter types B through L.
		/// </summary>
		private EnumItem[] TCs =
		{
			new EnumItem(CommonHartCmd.UniversalCommands.SensorTypes.None),
			new EnumItem(CommonHartCmd.UniversalCommands.SensorTypes.UserTable), 
			new EnumItem(CommonHartCmd.UniversalCommands.SensorTypes.TC_B),
			new EnumItem(CommonHartCmd.UniversalCommands.SensorTypes.TC_E),
			new EnumItem(CommonHartCmd.UniversalCommands.SensorTypes.TC_J),
			new EnumItem(CommonHartCmd.UniversalCommands.SensorTypes.TC_K),
			new EnumItem(CommonHartCmd.UniversalCommands.SensorTypes.TC_N),
			new EnumItem(CommonHartCmd.UniversalCommands.SensorTypes.TC_R),
			new EnumItem(CommonHartCmd.UniversalCommands.SensorTypes.TC_S),
			new EnumItem(CommonHartCmd.UniversalCommands.SensorTypes.TC_T),
			new EnumItem(CommonHartCmd.UniversalCommands.SensorTypes.TC_L),
		};

		/// <summary>
		/// The four temperature unit codes, each wrapped in an EnumItem.
		/// </summary>
		private EnumItem[] TemperatureUnits =
		{
			new EnumItem(CommonHartCmd.UniversalCommands.UnitsCodes.Kelvin), 
			new EnumItem(CommonHartCmd.UniversalCommands.UnitsCodes.Celsius),
			new EnumItem(CommonHartCmd.UniversalCommands.UnitsCodes.Fahrenheit),
			new EnumItem(CommonHartCmd.UniversalCommands.UnitsCodes.Rankine)
		};

		/// <summary>
		/// Resistance unit choices, Ohm and kOhm.
		/// </summary>
		private EnumItem[] ResistanceUnits =
		{
			new EnumItem(CommonHartCmd.UniversalCommands.UnitsCodes.Ohm),
			new EnumItem(CommonHartCmd.UniversalCommands.UnitsCodes.kOhm)
		};

		/// <summary>
		/// Voltage unit choices, mV and Volt.
		/// </summary>
		private EnumItem[] VoltageUnits =
		{
			new EnumItem(CommonHartCmd.UniversalCommands.UnitsCodes.mV),
			new EnumItem(CommonHartCmd.UniversalCommands.UnitsCodes.Volt)
		};

        /// <summary>
        /// Three separate CalibrationDialog instances are created when the form is constructed, not
        /// when they are first shown. Each one keeps its own state for as long as the form exists.
        /// </summary>
        private CalibrationDialog calibrationDlg = new CalibrationDialog();
        private CalibrationDialog sv1CalibrationDlg = new CalibrationDialog();
        private CalibrationDialog sv2CalibrationDlg = new CalibrationDialog();

        #endregion

        #region Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public MainForm()
		{
			// InitializeComponent must run first, because every control used below, including the
			// serial port list, is created here.
			InitializeComponent();
			GetSerialPortList();

            // The presenter is created before Initialize is raised. Any handler it attaches while
            // being constructed is therefore in place for the call below.
            presenter = new Presenters.MainFormPresenter(this);

            // Raises Initialize once, with this form as sender and null arguments.
            initializeHandler.Invoke(this, null);

			// The change handlers are attached only after Initialize has run. Values written into
			// these controls during initialization therefore do not trigger DeviceStateChanged.
			// Moving this block above the invoke would change that.
			radioBtnVoltage.Click += new EventHandler(DeviceStateChanged);
			radioBtnZero.Click += new EventHandler(DeviceStateChanged);
			radioBtnResistance.Click += new EventHandler(DeviceStateChanged);
			radioBtnRange1.Click += new EventHandler(DeviceStateChanged);
			radioBtnRange2.Click += new EventHandler(DeviceStateChanged);
			radioBtnSensCon1.Click += new EventHandler(DeviceStateChanged);
			radioBtnSensCon2.Click += new EventHandler(DeviceStateChanged);
			radioBtnSensCon3.Click += new EventHandler(DeviceStateChanged);
			radioBtnSensCon4.Click += new EventHandler(DeviceStateChanged);
			radioBtnSensCon5.Click += new EventHandler(DeviceStateChanged);
			radioBtnMeasureType1.Click += new EventHandler(DeviceStateChanged);
			radioBtnMeasureType2.Click += new EventHandler(DeviceStateChanged);
			radioBtnMeasureType3.Click += new EventHandler(DeviceStateChanged);
			radioBtnMeasureType4.Click += new EventHandler(DeviceStateChanged);
			radioBtnMeasureType5.Click += new EventHandler(DeviceStateChanged);
			radioBtnMeasureType6.Click += new EventHandler(DeviceStateChanged);
			radioBtnMeasureType7.Click += new EventHandler(DeviceStateChanged);
			radioBtnMeasureType8.Click += new EventHandler(DeviceStateChanged);
			radioBtnTransFunLinear.Click += new EventHandler(DeviceStateChanged);
			radioBtnTransFunQuadratic.Click += new EventHandler(DeviceStateChanged);
			radioBtnTransFunSpecial.Click += new EventHandler(DeviceStateChanged);
			radioBtnTransFunSquare.Click += new EventHandler(DeviceStateChanged);
			radioBtnTransFunSquare3.Click += new EventHandler(DeviceStateChanged);
			radioBtnTransFunSquare5.Click += new EventHandler(DeviceStateChanged);


			// For the edit boxes, the handler is attached to the inner ValueTextBox, so it fires
			// on every text change rather than once per committed value.
			bias0EditBox.ValueTextBox.TextChanged += new EventHandler(DeviceStateChanged);
			bias1EditBox.ValueTextBox.TextChanged += new EventHandler(DeviceStateChanged);
			wireRes0EditBox.ValueTextBox.TextChanged += new EventHandler(DeviceStateChanged);
			wireRes1EditBox.ValueTextBox.TextChanged += new EventHandler(DeviceStateChanged);
			externCJCEditBox.ValueTextBox.TextChanged += new EventHandler(DeviceStateChanged);
			upperRangeValueEditBox.ValueTextBox.TextChanged += new EventHandler(DeviceStateChanged);
			lowerRangeValueEditBox.ValueTextBox.TextChanged += new EventHandler(DeviceStateChanged);

			textBoxDampingValue.TextChanged += new EventHandler(DeviceStateChanged);
			textBoxPollingAddress.TextChanged += new EventHandler(DeviceStateChanged);
			textBoxSensorSerialNumber.TextChanged += new EventHandler(DeviceStateChanged);
			textBoxFinalAssemblyNumber.TextChanged += new EventHandler(DeviceStateChanged);
			textBoxPreambles.TextChanged += new EventHandler(DeviceStateChanged);

			checkBoxNamurMode.Click += new EventHandler(DeviceStateChanged);
			radioBtnAlarmCurrentHigh.Click += new EventHandler(DeviceStateChanged);
			radioBtnAlarmCurrentLow.Click += new EventHandler(DeviceStateChanged);
			radioBtnAlarmCurrentCustom.Click += new EventHandler(DeviceStateChanged);
			radioBtnAlarmCurrentLastVal.Click += new EventHandler(DeviceStateChanged);
			textBoxAlarmCurrentCustom.TextChanged += new EventHandler(DeviceStateChanged);

			// Mask check boxes 6 and 7 have no handler attached; only 0 to 5 and 8 to 12 report
			// changes.
			checkBoxAlarmMask0.Click += new EventHandler(DeviceStateChanged);
			checkBoxAlarmMask1.Click += new EventHandler(DeviceStateChanged);
			checkBoxAlarmMask2.Click += new EventHandler(DeviceStateChanged);
			checkBoxAlarmMask3.Click += new EventHandler(DeviceStateChanged);
			checkBoxAlarmMask4.Click += new EventHandler(DeviceStateChanged);
			checkBoxAlarmMask5.Click += new EventHandler(DeviceStateChanged);
			checkBoxAlarmMask8.Click += new EventHandler(DeviceStateChanged);
			checkBoxAlarmMask9.Click += new EventHandler(DeviceStateChanged);
			checkBoxAlarmMask10.Click += new EventHandler(DeviceStateChanged);
			checkBoxAlarmMask11.Click += new EventHandler(DeviceStateChanged);
			checkBoxAlarmMask12.Click += new EventHandler(DeviceStateChanged);

			textBoxMessage.TextChanged += new EventHandler(DeviceStateChanged);
			textBoxTag.TextChanged += new EventHandler(DeviceStateChanged);
			textBoxDescriptor.TextChanged += new EventHandler(DeviceStateChanged);
			dateTimePicker1.ValueChanged += new EventHandler(DeviceStateChanged);
			textBoxModPrzetwornika.TextChanged += new EventHandler(DeviceStateChanged);

			// Three access tiers follow. Full registration keeps every tab. Level 1 loses the
			// debug and memory dump tabs. Unregistered also loses the service tab, and input is
			// disabled.
			if(Registration.TheInstance.Registered) // jest lvl 3
			{
                InputEnabled = true;
			}
            else if (presenter.Registered_Level_1)
            {
                // Tab pages are removed from the control, not hidden, so they cannot be reached
                // later without adding them back.
                tabControl1.TabPages.Remove(tabPageDebug);
                tabControl1.TabPages.Remove(tabPageMemoryDump);

                InputEnabled = true;
            }
			else
			{
				tabControl1.TabPages.Remove(tabPageService);
                tabControl1.TabPages.Remove(tabPageDebug);
                tabControl1.TabPages.Remove(tabPageMemoryDump);

                InputEnabled = false;
			}

            // The LCD setting is turned on for all three tiers, regardless of registration.
            LCD_Enabled = true;

            // The device ID is editable at full registration or level 1. The temperature limits
            // are editable only at full registration.
            textBoxDeviceID.ReadOnly = !Registration.TheInstance.Registered && !presenter.Registered_Level_1;
            textBoxLowTempLimit.ReadOnly = !Registration.TheInstance.Registered;
            textBoxHighTempLimit.ReadOnly = !Registration.TheInstance.Registered;
			// The Zero radio button is shown only at full registration, even though its Click
			// handler is always attached.
			radioBtnZero.Visible = Registration.TheInstance.Registered;

            // Each button's visibility follows the same tier as the field it writes. The device ID
            // button follows full registration or level 1, and the temperature limits button
            // follows full registration only.
            btnSetDeviceID.Visible = Registration.TheInstance.Registered || presenter.Registered_Level_1;
            btnSetTempLimits.Visible = Registration.TheInstance.Registered;
			lacznikPictureBox.Visible = Registration.TheInstance.Registered || presenter.Registered_Level_1;
			// Command 201 is shown only at full registration. The parent commands menu is shown at
			// level 1 as well.
			command201ToolStripMenuItem.Visible = Registration.TheInstance.Registered;
			commandsToolStripMenuItem.Visible = Registration.TheInstance.Registered || presenter.Registered_Level_1;
            // Selecting index 0 requires each combo box to already hold at least one item from the
            // designer. An empty box would throw ArgumentOutOfRangeException here.
            activeConfigBankComboBox.SelectedIndex = 0;
            headSyncBankComboBox.SelectedIndex = 0;

        }
		#endregion

        #region Events
		/// <summary>
		/// formularz inicjalizuj¹cy
		/// </summary>
		public event EventHandler Initialize
		{
			// The Initialize event is stored in the initializeHandler delegate field, which the
			// constructor invokes directly with a null EventArgs.
			add
			{
				// Adding combines the subscriber into the multicast delegate. Subscribers run in
				// the order they were added.
				initializeHandler += value;
			}
			remove
			{
				// Removing a handler that was never added leaves initializeHandler unchanged.
				initializeHandler -= value;
			}
		}

        #endregion

    }
}
