/*
 * Implements the device view of the main form: each property carries one value between the view
 * interface and a WinForms control, so getters read what the user entered and setters show device
 * data. Enumerations and flag words are turned into radio buttons, check boxes and combo indices
 * one bit or one case at a time, and the reverse. Coefficient tables are parsed from text boxes.
 * Some setters write to more than one control or trigger a recalculation, such as the peak-to-peak
 * figure after the PV min or max setter and the PWM slope after the CCR3L text changes. A few
 * event handlers enable dependent controls, save settings on close and open the about box.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CommonHartCmd.UniversalCommands;
using LightUIFramework.MVP;
using MPT2HartCmd2;
using ds33 = MPT2HartCmd2.FloatReading;
using MPT3Configurator.Dialogs;
using MPT3Configurator.Properties;
using MPT3Configurator.Views;
using MPT3HartCmd;

namespace MPT3Configurator
{
	public partial class MainForm : Form, IMpt3DeviceView, IView
	{
		/// <summary>
		/// The transfer function is stored only as which radio button is checked. The getter tests
		/// the buttons in a fixed order and returns Unknown when none is checked.
		/// </summary>
		public TransferFunctionCodes TransferFunctionCode
		{
			get
			{
				if (radioBtnTransFunLinear.Checked) return TransferFunctionCodes.Linear;
				else if (radioBtnTransFunSquare.Checked) return TransferFunctionCodes.Square;
				else if (radioBtnTransFunSquare3.Checked) return TransferFunctionCodes.Square3;
				else if (radioBtnTransFunSquare5.Checked) return TransferFunctionCodes.Square5;
				else if (radioBtnTransFunSpecial.Checked) return TransferFunctionCodes.Special;
				else if (radioBtnTransFunQuadratic.Checked) return TransferFunctionCodes.Quadratic;
				else return TransferFunctionCodes.Unknown;
			}
			set
			{
				// Every button is assigned, not only the matching one, so Unknown or any code
				// without a button clears them all and the getter then returns Unknown.
				radioBtnTransFunLinear.Checked = (value == TransferFunctionCodes.Linear);
				radioBtnTransFunSquare.Checked = (value == TransferFunctionCodes.Square);
				radioBtnTransFunSquare3.Checked = (value == TransferFunctionCodes.Square3);
				radioBtnTransFunSquare5.Checked = (value == TransferFunctionCodes.Square5);
				radioBtnTransFunSpecial.Checked = (value == TransferFunctionCodes.Special);
				radioBtnTransFunQuadratic.Checked = (value == TransferFunctionCodes.Quadratic);
			}
		}
		public string DampingValue
		{
			get { return textBoxDampingValue.Text; }
			set { textBoxDampingValue.Text = value; }
		}
		/// <summary>
		/// Write protection is held as a Yes/No radio pair. The getter only ever returns 0 or 1.
		/// </summary>
		public int WriteProtectCode
		{
			get
			{
				if (radioBtnWriteProtYes.Checked) return 1;
				else return 0;
			}
			set
			{
				// Any nonzero code ticks Yes, so a value of 2 reads back as 1.
				radioBtnWriteProtNo.Checked = (value == 0);
				radioBtnWriteProtYes.Checked = (value != 0);
			}
		}
		public string PrivateLabelDistributorCode
		{
			get { return textBoxPrivateLabelDistributorCode.Text; }
			set { textBoxPrivateLabelDistributorCode.Text = value; }
		}
		public string UpperHeadSensorLimit
		{
			get { return upperHeadSensorLimitTextBox.Text; }
			set { upperHeadSensorLimitTextBox.Text = value; }
		}
		public string LowerHeadSensorLimit
		{
			get { return lowerHeadSensorLimitTextBox.Text; }
			set { lowerHeadSensorLimitTextBox.Text = value; }
		}
		/// <summary>
		/// The alarm mode is built by OR-ing one flag per checked control. The Low radio button
		/// contributes no bit, so choosing Low with NAMUR mode off reads back as 0.
		/// </summary>
		public IMode Imode
		{
			get
			{
				IMode result = 0;
				if (checkBoxNamurMode.Checked) result |= IMode.NAMUR_MODE;
				if (radioBtnAlarmCurrentHigh.Checked) result |= IMode.ALARM_CURRENT_HI;
				if (radioBtnAlarmCurrentCustom.Checked) result |= IMode.ALARM_CURRENT_CUSTOM;
				if (radioBtnAlarmCurrentLastVal.Checked) result |= IMode.ALARM_CURRENT_LAST_VALUE;
				return result;
			}
			set
			{
				checkBoxNamurMode.Checked = ((value & IMode.NAMUR_MODE) == IMode.NAMUR_MODE);
				radioBtnAlarmCurrentHigh.Checked = ((value & IMode.ALARM_CURRENT_HI) == IMode.ALARM_CURRENT_HI);
				// Low alarm has no flag of its own. It is checked whenever the ALARM_CURRENT_HI bit is
				// clear, so a value with ALARM_CURRENT_CUSTOM or ALARM_CURRENT_LAST_VALUE but not
				// ALARM_CURRENT_HI also ticks Low before those buttons are set.
				radioBtnAlarmCurrentLow.Checked = ((value & IMode.ALARM_CURRENT_HI) == 0);
				radioBtnAlarmCurrentCustom.Checked = ((value & IMode.ALARM_CURRENT_CUSTOM) == IMode.ALARM_CURRENT_CUSTOM);
				radioBtnAlarmCurrentLastVal.Checked = ((value & IMode.ALARM_CURRENT_LAST_VALUE) == IMode.ALARM_CURRENT_LAST_VALUE);
			}
		}
		/// <summary>
		/// Each alarm mask check box stands for one SSModFlags bit, and the getter ORs together the
		/// bits whose boxes are ticked. Because the getter and setter use the same pairs, a round
		/// trip keeps exactly these eleven flags and drops any other bit.
		/// </summary>
		public SSModFlags AlarmMask
		{
			get
			{
				SSModFlags result = 0;
				if (checkBoxAlarmMask0.Checked) result |= SSModFlags.RAM_TEST_ERROR;
				if (checkBoxAlarmMask1.Checked) result |= SSModFlags.FLASH_CRC_ERROR;
				if (checkBoxAlarmMask2.Checked) result |= SSModFlags.BADCRC_IN_SEGMENT_INFO;
				if (checkBoxAlarmMask3.Checked) result |= SSModFlags.OSCILLATOR_FAULT;
				if (checkBoxAlarmMask4.Checked) result |= SSModFlags.HT430_INIT_ERROR;
				if (checkBoxAlarmMask5.Checked) result |= SSModFlags.ADC_INTERFACE_MASTER_ERROR;
				if (checkBoxAlarmMask8.Checked) result |= SSModFlags.SENSOR_FAILURE;
				if (checkBoxAlarmMask9.Checked) result |= SSModFlags.SENSOR_NOT_CONNECTED;
				if (checkBoxAlarmMask10.Checked) result |= SSModFlags.PRIMARY_VARIABLE_NOT_VALID;
				if (checkBoxAlarmMask11.Checked) result |= SSModFlags.PRIMARY_VARIABLE_OUT_OF_LIMITS;
				if (checkBoxAlarmMask12.Checked) result |= SSModFlags.SECONDARY_VARIABLE_OUT_OF_LIMITS;
				return result;
			}
			set
			{
				checkBoxAlarmMask0.Checked = ((value & SSModFlags.RAM_TEST_ERROR) == SSModFlags.RAM_TEST_ERROR);
				checkBoxAlarmMask1.Checked = ((value & SSModFlags.FLASH_CRC_ERROR) == SSModFlags.FLASH_CRC_ERROR);
				checkBoxAlarmMask2.Checked = ((value & SSModFlags.BADCRC_IN_SEGMENT_INFO) == SSModFlags.BADCRC_IN_SEGMENT_INFO);
				checkBoxAlarmMask3.Checked = ((value & SSModFlags.OSCILLATOR_FAULT) == SSModFlags.OSCILLATOR_FAULT);
				checkBoxAlarmMask4.Checked = ((value & SSModFlags.HT430_INIT_ERROR) == SSModFlags.HT430_INIT_ERROR);
				// ADC_INTERFACE_MASTER_ERROR is tested with != 0 rather than an equality test. These
				// agree only while ADC_INTERFACE_MASTER_ERROR is a single bit.
				checkBoxAlarmMask5.Checked = ((value & SSModFlags.ADC_INTERFACE_MASTER_ERROR) != 0);
				checkBoxAlarmMask8.Checked = ((value & SSModFlags.SENSOR_FAILURE) == SSModFlags.SENSOR_FAILURE);
				checkBoxAlarmMask9.Checked = ((value & SSModFlags.SENSOR_NOT_CONNECTED) == SSModFlags.SENSOR_NOT_CONNECTED);
				checkBoxAlarmMask10.Checked = ((value & SSModFlags.PRIMARY_VARIABLE_NOT_VALID) == SSModFlags.PRIMARY_VARIABLE_NOT_VALID);
				checkBoxAlarmMask11.Checked = ((value & SSModFlags.PRIMARY_VARIABLE_OUT_OF_LIMITS) == SSModFlags.PRIMARY_VARIABLE_OUT_OF_LIMITS);
				checkBoxAlarmMask12.Checked = ((value & SSModFlags.SECONDARY_VARIABLE_OUT_OF_LIMITS) == SSModFlags.SECONDARY_VARIABLE_OUT_OF_LIMITS);
			}
		}
		public string AlarmCurrentCustom
		{
			get { return textBoxAlarmCurrentCustom.Text; }
			set { textBoxAlarmCurrentCustom.Text = value; }
		}
		public string LowCurrentLimit
		{
			get { throw new Exception("Funkcja nie zaimplementowana"); }
			set { throw new Exception("Funkcja nie zaimplementowana"); }
		}
		public string HighCurrentLimit
		{
			get { throw new Exception("Funkcja nie zaimplementowana"); }
			set { throw new Exception("Funkcja nie zaimplementowana"); }
		}
		/// <summary>
		/// Write-only status display. A null status is ignored and leaves the previous labels
		/// showing.
		/// </summary>
		public ResponseStatus CommandStatus
		{
			set
			{
				if (value != null)
				{
					// The flags value is cast to byte and shown as two hex digits, so a value of 5
					// shows as "0x05".
					toolStripStatusLabelCommunicationsErrorSummary.Text = "0x" + ((byte)value.CommunicationsError).ToString("X2");
					// The flags enum's ToString lists set flags separated by ", ", and replacing
					// that separator puts each flag on its own tooltip line.
					toolStripStatusLabelCommunicationsErrorSummary.ToolTipText = "Communications Error Summary: \r\n" + value.CommunicationsError.ToString().Replace(", ", "\r\n");
					toolStripStatusLabelCommandResponseSummary.Text = "0x" + value.CommandResponse.ToString("X2");
					// Only the first line of the status text goes into this tooltip.
					toolStripStatusLabelCommandResponseSummary.ToolTipText = "Command Response Summary: \r\n" + value.ToString().Split(new string[] { "\r\n" }, StringSplitOptions.None)[0];
					toolStripStatusLabelFieldDeviceStatus.Text = "0x" + ((byte)value.FieldDeviceStatus).ToString("X2");
					toolStripStatusLabelFieldDeviceStatus.ToolTipText = "Field Device Status: \r\n" + value.FieldDeviceStatus.ToString().Replace(", ", "\r\n");
				}
			}
		}
		public string CompensationGrowth
		{
			get { return textBoxCompensationGrowth.Text; }
		}

		/// <summary>
		/// The CPU temperature also overwrites the reference temperature box, so TempRef reads back
		/// the last CPU reading unless the user edits it afterwards.
		/// </summary>
		public string TemperatureCPU
		{
			set
			{
				textBoxCPUTemp.Text = value;
				textBoxTempRef.Text = value;
			}
		}
		/// <summary>
		/// The ADC temperature is mirrored into two boxes on different parts of the form.
		/// </summary>
		public string TemperatureADC
		{
			set
			{
				textBoxADCTemp.Text = value;
				textBoxADCTemp2.Text = value;
			}
		}
		public string CompensationTablePoints
		{
			set
			{
				textBoxCompTablePoints.Text = value;
			}
		}
		public string MeasuredCurrent
		{
			get
			{
				return textBoxMeasuredCurrent.Text;
			}
		}
		/// <summary>
		/// Each flag is tested with a nonzero AND, so a check box is ticked whenever its bit is
		/// set, whatever the other bits are.
		/// </summary>
		public CompensationStatusFlags CompensationStatus
		{
			set
			{
				checkBoxCompStatus0.Checked = ((value & CompensationStatusFlags.InProgress) != 0);
				checkBoxCompStatus1.Checked = ((value & CompensationStatusFlags.Overflow) != 0);
				checkBoxCompStatus2.Checked = ((value & CompensationStatusFlags.BadVRef) != 0);
				checkBoxCompStatus3.Checked = ((value & CompensationStatusFlags.MeasError) != 0);
				checkBoxCompStatus6.Checked = ((value & CompensationStatusFlags.BadTableCrc) != 0);
				checkBoxCompStatus7.Checked = ((value & CompensationStatusFlags.EmptyTable) != 0);
			}
		}
		public CompensationTestStatusFlags CompensationTestStatus
		{
			set
			{
				checkBoxCompTestStatus7.Checked = ((value & CompensationTestStatusFlags.InProgress) != 0);
				checkBoxCompTestStatus1.Checked = ((value & CompensationTestStatusFlags.PVMinError) != 0);
				checkBoxCompTestStatus0.Checked = ((value & CompensationTestStatusFlags.PVMaxError) != 0);
			}
		}
		/// <summary>
		/// Setting either bound recalculates the peak-to-peak label at once. When the presenter
		/// sets min and then max, the first recalculation uses the old max.
		/// </summary>
		public string CompTestPVMin
		{
			set
			{
				textBoxCompTestPVMin.Text = value;
				DisplayDiff();
			}
		}
		public string CompTestPVMax
		{
			set
			{
				textBoxCompTestPVMax.Text = value;
				DisplayDiff();
			}
		}

		/// <summary>
		/// Shows max minus min with six decimals. For example, max 1.5 and min 1.2 give "0.300000".
		/// If either box fails to parse, the label keeps its old text.
		/// </summary>
		private void DisplayDiff()
		{
			double min, max;
			if (Double.TryParse(textBoxCompTestPVMax.Text, out max) && Double.TryParse(textBoxCompTestPVMin.Text, out min))
			{
				labelPV_P2P.Text = (max - min).ToString("0.000000");
			}
		}

		public string CompTestPVUnit
		{
			set
			{
				labelCompTestPVMinUnit.Text = value;
				labelCompTestPVMaxUnit.Text = value;
			}
		}
		public string ManufacturerIdCode
		{
			get
			{
				return textBoxManufacturerId.Text;
			}
			set
			{
				textBoxManufacturerId.Text = value;
			}
		}
		public string ManufacturerDeviceTypeCode
		{
			get
			{
				return textBoxMfrDeviceType.Text;
			}
			set
			{
				textBoxMfrDeviceType.Text = value;
			}
		}
		public string NumberOfPreambles
		{
			get
			{
				return textBoxPreambles.Text;
			}
			set
			{
				textBoxPreambles.Text = value;
			}
		}
		public string UniversalCommandRevision
		{
			get
			{
				return textBoxUniversalCmdRev.Text;
			}
			set
			{
				textBoxUniversalCmdRev.Text = value;
			}
		}
		public string TransmitterSpecificCmdRev
		{
			get
			{
				return textBoxTransmitterSpecCmdRev.Text;
			}
			set
			{
				textBoxTransmitterSpecCmdRev.Text = value;
			}
		}
		public string SoftwareRevision
		{
			get
			{
				return textBoxSoftRev.Text;
			}
			set
			{
				textBoxSoftRev.Text = value;
			}
		}
		public string HardwareRevision
		{
			get
			{
				return textBoxHardRev.Text;
			}
			set
			{
				textBoxHardRev.Text = value;
			}
		}
		public string DeviceFunctionFlags
		{
			get
			{
				return textBoxDeviceFunctionFlags.Text;
			}
			set
			{
				textBoxDeviceFunctionFlags.Text = value;
			}
		}
		public string DeviceIdNumer
		{
			get
			{
				return textBoxDeviceID.Text;
			}
			set
			{
				textBoxDeviceID.Text = value;
			}
		}
		public string PollingAddress
		{
			get
			{
				return textBoxPollingAddress.Text;
			}
			set
			{
				textBoxPollingAddress.Text = value;
			}
		}

		public string DCOError
		{
			set
			{
				textBoxDCOError.Text = value;
			}
		}
		public string DCOConfig
		{
			set
			{
				textBoxDCOConfig.Text = value;
			}
		}
		public ds33 Chan0_Nk
		{
			set
			{
				ds33ValueEditBoxChan0NoCal.Value = value;
			}
		}
		public ds33 Chan1_Nk
		{
			set
			{
				ds33ValueEditBoxChan1NoCal.Value = value;
			}
		}
		public ds33 CJ_Rez
		{
			set
			{
				ds33ValueEditBoxCJRez.Value = value;
			}
		}
		public ds33 CJ_Temp
		{
			set
			{
				ds33ValueEditBoxCJTemp.Value = value;
			}
		}
		public ds33 Chan0
		{
			set
			{
				ds33ValueEditBoxChan0.Value = value;
			}
		}
		public ds33 Chan1
		{
			set
			{
				ds33ValueEditBoxChan1.Value = value;
			}
		}
		public ds33 Chan0_CJC
		{
			set
			{
				ds33ValueEditBoxChan0CJC.Value = value;
			}
		}
		public ds33 Chan1_CJC
		{
			set
			{
				ds33ValueEditBoxChan1CJC.Value = value;
			}
		}
		public ds33 Chan0_Lin
		{
			set
			{
				ds33ValueEditBoxChan0Lin.Value = value;
			}
		}
		public ds33 Chan1_Lin
		{
			set
			{
				ds33ValueEditBoxChan1Lin.Value = value;
			}
		}
		public ds33 SecondaryValue1
		{
			set
			{
				ds33ValueEditBoxSecondaryValue1.Value = value;
			}
		}
		public ds33 SecondaryValue2
		{
			set
			{
				ds33ValueEditBoxSecondaryValue2.Value = value;
			}
		}
		public ds33 PrimaryValue
		{
			set
			{
				ds33ValueEditBoxPrimaryValue.Value = value;
			}
		}
		public ds33 PV
		{
			set
			{
				ds33ValueEditBoxPV.Value = value;
			}
		}
		public ds33 PVPR
		{
			set
			{
				ds33ValueEditBoxPVPR.Value = value;
			}
		}
		public ds33 PVI
		{
			set
			{
				ds33ValueEditBoxI.Value = value;
			}
		}
		public ds33 PVI_Cal
		{
			set
			{
				ds33ValueEditBoxICal.Value = value;
			}
		}
		public ds33 AIN1
		{
			set
			{
				ds33ValueEditBoxAin1NoComp.Value = value;
			}
		}
		public ds33 AIN2
		{
			set
			{
				ds33ValueEditBoxAin2NoComp.Value = value;
			}
		}
		public ds33 AIN1_Comp
		{
			set
			{
				ds33ValueEditBoxAin1Comp.Value = value;
			}
		}
		public ds33 AIN2_Comp
		{
			set
			{
				ds33ValueEditBoxAin2Comp.Value = value;
			}
		}
		public string RevisionsInformation
		{
			set
			{
				textBoxRevisionsInfo.Text = value;
			}
		}
		public string FixedCurrent
		{
			get
			{
				return textBoxCurrentFixed.Text;
			}
			set
			{
				textBoxCurrentFixed.Text = value;
			}
		}

		/// <summary>
		/// The five polynomial coefficients run from a4 down to a0. Index 0 of the array is the
		/// highest-order coefficient.
		/// </summary>
		public float[] TblPolyI
		{
			get
			{
				// Text that fails to parse becomes 0 through String2Float, so this getter never
				// throws on bad input.
				return new float[] {
				String2Float(textBoxIa4.Text),
				String2Float(textBoxIa3.Text),
				String2Float(textBoxIa2.Text),
				String2Float(textBoxIa1.Text),
				String2Float(textBoxIa0.Text)};
			}
			set
			{
				// The setter indexes 0 to 4 directly, so the array must have at least five
				// elements or an IndexOutOfRangeException is thrown part way through, with earlier
				// boxes already updated.
				textBoxIa4.Text = value[0].ToString();
				textBoxIa3.Text = value[1].ToString();
				textBoxIa2.Text = value[2].ToString();
				textBoxIa1.Text = value[3].ToString();
				textBoxIa0.Text = value[4].ToString();
			}
		}

		/// <summary>
		/// Same layout and parsing rules as TblPolyI, for the first secondary variable.
		/// </summary>
		public float[] TblPolySV1
		{
			get
			{
				return new float[] {
				String2Float(sv1a4TextBox.Text),
				String2Float(sv1a3TextBox.Text),
				String2Float(sv1a2TextBox.Text),
				String2Float(sv1a1TextBox.Text),
				String2Float(sv1a0TextBox.Text)};
			}
			set
			{
				sv1a4TextBox.Text = value[0].ToString();
				sv1a3TextBox.Text = value[1].ToString();
				sv1a2TextBox.Text = value[2].ToString();
				sv1a1TextBox.Text = value[3].ToString();
				sv1a0TextBox.Text = value[4].ToString();
			}
		}

		/// <summary>
		/// Same layout and parsing rules as TblPolyI, for the second secondary variable.
		/// </summary>
		public float[] TblPolySV2
		{
			get
			{
				return new float[] {
				String2Float(sv2a4TextBox.Text),
				String2Float(sv2a3TextBox.Text),
				String2Float(sv2a2TextBox.Text),
				String2Float(sv2a1TextBox.Text),
				String2Float(sv2a0TextBox.Text)};
			}
			set
			{
				sv2a4TextBox.Text = value[0].ToString();
				sv2a3TextBox.Text = value[1].ToString();
				sv2a2TextBox.Text = value[2].ToString();
				sv2a1TextBox.Text = value[3].ToString();
				sv2a0TextBox.Text = value[4].ToString();
			}
		}
		/// <summary>
		/// TryParse sets the out value to 0 on failure, so empty or malformed text gives 0 rather
		/// than an error. It parses with the current culture.
		/// </summary>
		static float String2Float(string value)
		{
			float result;
			float.TryParse(value, out result);
			return result;
		}
		public string IpwmA
		{
			get
			{
				return textBoxIpwmA.Text;
			}
			set
			{
				textBoxIpwmA.Text = value;
			}
		}
		/// <summary>
		/// IpwmB reads and writes the CCR3L box, so setting it also changes the input that
		/// textBoxCCR3L_TextChanged uses to recompute IpwmA.
		/// </summary>
		public string IpwmB
		{
			get
			{
				return textBoxCCR3L.Text;
			}
			set
			{
				textBoxCCR3L.Text = value;
			}
		}
		public string IpwmL
		{
			get
			{
				return textBoxIL.Text;
			}
			set
			{
				textBoxIL.Text = value;
			}
		}

		/// <summary>
		/// Slope of the PWM compare value against current: the change in CCR3 divided by the change
		/// in current. When Ih equals Il, the double division gives infinity or NaN instead of
		/// throwing.
		/// </summary>
		private double CalcIpwmA(double CCR3L, double CCR3H, double Il, double Ih)
		{
			return (CCR3H - CCR3L) / (Ih - Il);
		}
		public string TempRef
		{
			get
			{
				return textBoxTempRef.Text;
			}
			set
			{
				textBoxTempRef.Text = value;
			}
		}
		/// <summary>
		/// One switch drives the LCD tab, the SV calibration menu items and the SVx group together.
		/// </summary>
		public bool LCD_Enabled
		{
			set
			{
				lcdTabPage.Enabled = value;
				sv1CalibrationToolStripMenuItem.Enabled = value;
				sv2CalibrationToolStripMenuItem.Enabled = value;
				// The general calibration menu stays enabled when there is no LCD, and when there
				// is an LCD only a registered instance keeps it.
				calibrationToolStripMenuItem.Enabled = !value || Registration.TheInstance.Registered;
				sVxCalibrationGroupBox.Enabled = value;

				// The config bank and head sync groups appear only when the LCD is present and
				// either full registration or the presenter's level 1 registration holds.
				activeConfigBankGroupBox.Visible = value && (Registration.TheInstance.Registered || presenter.Registered_Level_1);
				headSyncGroupBox.Visible = value && (Registration.TheInstance.Registered || presenter.Registered_Level_1);
			}
		}
		/// <summary>
		/// Write-only. It picks the product images, and only MPT2 gets the connection chart. Any
		/// other type clears both pictures.
		/// </summary>
		public DeviceType DeviceType
		{
			set
			{
				switch (value)
				{
					case DeviceType.MPT2:
						deviceImageBox.Image = Resources.ObudowaV8;
						pictureBox3.Image = Resources.ConnectionChart;
						break;
					case DeviceType.MPT3:
						deviceImageBox.Image = Resources.ObudowaMpt3;
						pictureBox3.Image = null;
						break;
					default:
						deviceImageBox.Image = null;
						pictureBox3.Image = null;
						break;
				}
			}
		}

		/// <summary>
		/// Recomputes IpwmA from the four calibration boxes, but only when all four parse. For
		/// example, CCR3L 1000, CCR3H 5000, IL 4 and IH 20 give 4000 / 16 = 250, shown as "250".
		/// </summary>
		private void textBoxCCR3L_TextChanged(object sender, EventArgs e)
		{
			double CCR3L, CCR3H, Il, Ih;
			if (Double.TryParse(textBoxCCR3L.Text, out CCR3L) &&
				Double.TryParse(textBoxCCR3H.Text, out CCR3H) &&
				Double.TryParse(textBoxIL.Text, out Il) &&
				Double.TryParse(textBoxIH.Text, out Ih))
			{
				textBoxIpwmA.Text = ((float)CalcIpwmA(CCR3L, CCR3H, Il, Ih)).ToString();
			}
		}

		/// <summary>
		/// The user output table can be edited only while the Special transfer function is
		/// selected.
		/// </summary>
		private void radioBtnTransFunSpecial_CheckedChanged(object sender, EventArgs e)
		{
			btnEditUserOutTable.Enabled = radioBtnTransFunSpecial.Checked;
		}

		public ITableEditor TableEditor
		{
			get
			{
				return tableEditor;
			}
			set
			{
				tableEditor = value;
			}
		}
		/// <summary>
		/// Two CPU temperature coefficients, the first at index 0. Unlike the TblPoly getters this
		/// uses float.Parse, so empty or malformed text throws FormatException.
		/// </summary>
		public float[] CpuTempPolyTable
		{
			get
			{
				return new float[] { float.Parse(textBoxTempCPU1.Text), float.Parse(textBoxTempCPU0.Text) };
			}
			set
			{
				textBoxTempCPU1.Text = value[0].ToString();
				textBoxTempCPU0.Text = value[1].ToString();
			}
		}
		public string DeviceMessage
		{
			get
			{
				return textBoxMessage.Text;
			}
			set
			{
				textBoxMessage.Text = value;
			}
		}
		public string DeviceTag
		{
			get
			{
				return textBoxTag.Text;
			}
			set
			{
				textBoxTag.Text = value;
			}
		}
		public string DeviceDescriptor
		{
			get
			{
				return textBoxDescriptor.Text;
			}
			set
			{
				textBoxDescriptor.Text = value;
			}
		}

		/// <summary>
		/// The getter drops the time part and returns midnight of the picked day.
		/// </summary>
		public DateTime Date
		{
			get { return dateTimePicker1.Value.Date; }
			set
			{
				try
				{
					// DateTimePicker rejects values outside its MinDate–MaxDate range with an
					// ArgumentOutOfRangeException. That exception is an ArgumentException, so it
					// is swallowed and the picker keeps its previous date.
					dateTimePicker1.Value = value;
				}
				catch (ArgumentException) { }
			}
		}


		/// <summary>
		/// Combo index 0 means Enabled and 1 means Disabled. No selection (-1) also reads as
		/// Disabled.
		/// </summary>
		public LcdLocalControl LcdLocalControl
		{
			get
			{
				switch (lcdLocalOperationComboBox.SelectedIndex)
				{
					case 0: return LcdLocalControl.Enabled;
					case 1: return LcdLocalControl.Disabled;
					default: return LcdLocalControl.Disabled;
				}
			}
			set
			{
				// Enum values other than these two leave the current selection unchanged.
				switch (value)
				{
					case LcdLocalControl.Enabled:
						lcdLocalOperationComboBox.SelectedIndex = 0;
						break;
					case LcdLocalControl.Disabled:
						lcdLocalOperationComboBox.SelectedIndex = 1;
						break;
				}
			}
		}

		public LcdMeterConfiguration LcdMeterConfiguration
		{
			get
			{
				if (lcdMeterInformationConfigComboBox.SelectedIndex >= 0)
				{
					return (LcdMeterConfiguration)lcdMeterInformationConfigComboBox.SelectedIndex;
				}
				return LcdMeterConfiguration.IntegralLCD;
			}
			set
			{
				// The enum value is used directly as the combo index, so the combo item order must
				// match the enum order. The getter falls back to IntegralLCD when nothing is
				// selected.
				lcdMeterInformationConfigComboBox.SelectedIndex = (int)value;
			}
		}

		/// <summary>
		/// Fixed at Normal. The setter stores nothing, so assigned values are not kept.
		/// </summary>
		public LcdMeterDisplayMode LcdMeterDisplayMode
		{
			get
			{
				return LcdMeterDisplayMode.Normal;
			}
			set
			{
			}
		}

		/// <summary>
		/// Two combos encode one flag word. The lcd2 combo chooses among the four combinations of
		/// UserRerange and DisplayUnit, and the lcd1 combo holds the Current bit.
		/// </summary>
		public LcdMeterDisplayVariable LcdMeterDisplayVariable
		{
			set
			{
				// Masking keeps only the two bits the lcd2 combo can show. For example,
				// UserRerange|Current gives selector UserRerange, so the lcd2 index is 1, and the
				// lcd1 index is also 1 because Current is set.
				LcdMeterDisplayVariable selector = value & (LcdMeterDisplayVariable.UserRerange | LcdMeterDisplayVariable.DisplayUnit);
				if (selector == 0)
				{
					lcd2DisplayVariableComboBox.SelectedIndex = 0;
				}
				else if (selector == LcdMeterDisplayVariable.UserRerange)
				{
					lcd2DisplayVariableComboBox.SelectedIndex = 1;
				}
				else if (selector == LcdMeterDisplayVariable.DisplayUnit)
				{
					lcd2DisplayVariableComboBox.SelectedIndex = 2;
				}
				else if (selector == (LcdMeterDisplayVariable.UserRerange | LcdMeterDisplayVariable.DisplayUnit))
				{
					lcd2DisplayVariableComboBox.SelectedIndex = 3;
				}
				if ((value & LcdMeterDisplayVariable.Current) == LcdMeterDisplayVariable.Current)
				{
					lcd1DisplayVariableComboBox.SelectedIndex = 1;
				}
				else
				{
					lcd1DisplayVariableComboBox.SelectedIndex = 0;
				}
			}
			// Rebuilds the flags from the two combo indices, so bits other than UserRerange,
			// DisplayUnit and Current never come back.
			get
			{
				LcdMeterDisplayVariable result = 0;
				if (lcd2DisplayVariableComboBox.SelectedIndex == 0) result = 0;
				else if (lcd2DisplayVariableComboBox.SelectedIndex == 1) result |= LcdMeterDisplayVariable.UserRerange;
				else if (lcd2DisplayVariableComboBox.SelectedIndex == 2) result |= LcdMeterDisplayVariable.DisplayUnit;
				else if (lcd2DisplayVariableComboBox.SelectedIndex == 3) result |= LcdMeterDisplayVariable.UserRerange | LcdMeterDisplayVariable.DisplayUnit;
				if (lcd1DisplayVariableComboBox.SelectedIndex == 1) result |= LcdMeterDisplayVariable.Current;
				return result;
			}
		}

		/// <summary>
		/// The getter maps combo positions 0–5 to decimal point positions by name through the
		/// switch.
		/// </summary>
		public LcdMeterDisplayDecimalPoint LcdMeterDisplayDecimalPoint
		{
			get
			{
				switch (lcdMeterDisplayDecimalPointComboBox.SelectedIndex)
				{
					case 0: return LcdMeterDisplayDecimalPoint.dotXXXXX;
					case 1: return LcdMeterDisplayDecimalPoint.XdotXXXX;
					case 2: return LcdMeterDisplayDecimalPoint.XXdotXXX;
					case 3: return LcdMeterDisplayDecimalPoint.XXXdotXX;
					case 4: return LcdMeterDisplayDecimalPoint.XXXXdotX;
					case 5: return LcdMeterDisplayDecimalPoint.XXXXXdot;
					// Any index outside 0..5, including -1 for no selection, reads back as
					// XXXXdotX, so an unselected combo does not round-trip.
					default: return LcdMeterDisplayDecimalPoint.XXXXdotX;
				}
			}
			set
			{
				// The setter instead uses the enum's numeric value minus one as the index, so each
				// member's value must be one more than its combo position. A value of 0 gives -1,
				// which clears the selection, and an index past the last item throws
				// ArgumentOutOfRangeException.
				lcdMeterDisplayDecimalPointComboBox.SelectedIndex = (int)value - 1;
			}
		}
		public string User_unit
		{
			get
			{
				return user_unitTextBox.Text;
			}
			set
			{
				user_unitTextBox.Text = value;
			}
		}
		public string Rearrange_shift
		{
			get
			{
				return rearrange_shiftTextBox.Text;
			}
			set
			{
				rearrange_shiftTextBox.Text = value;
			}
		}
		public string Rearrange_ampl
		{
			get
			{
				return rearrange_amplTextBox.Text;
			}
			set
			{
				rearrange_amplTextBox.Text = value;
			}
		}

		public string LowTempLimit
		{
			get
			{
				return textBoxLowTempLimit.Text;
			}
			set
			{
				textBoxLowTempLimit.Text = value;
			}
		}

		public string HighTempLimit
		{
			get
			{
				return textBoxHighTempLimit.Text;
			}
			set
			{
				textBoxHighTempLimit.Text = value;
			}
		}

		/// <summary>
		/// The same unit text labels both the low and high limit boxes.
		/// </summary>
		public string TempLimitUnit
		{
			set
			{
				label17.Text = value;
				label19.Text = value;
			}
		}

		/// <summary>
		/// Write-only status word. Bit n ticks checkbox n, so 0x0005 ticks boxes 0 and 2 and clears
		/// the other fourteen.
		/// </summary>
		public ushort SSMod
		{
			set
			{
				checkBoxSSMod0.Checked = ((value & 0x0001U) == 0x0001U);
				checkBoxSSMod1.Checked = ((value & 0x0002U) == 0x0002U);
				checkBoxSSMod2.Checked = ((value & 0x0004U) == 0x0004U);
				checkBoxSSMod3.Checked = ((value & 0x0008U) == 0x0008U);
				checkBoxSSMod4.Checked = ((value & 0x0010U) == 0x0010U);
				checkBoxSSMod5.Checked = ((value & 0x0020U) == 0x0020U);
				checkBoxSSMod6.Checked = ((value & 0x0040U) == 0x0040U);
				checkBoxSSMod7.Checked = ((value & 0x0080U) == 0x0080U);
				checkBoxSSMod8.Checked = ((value & 0x0100U) == 0x0100U);
				checkBoxSSMod9.Checked = ((value & 0x0200U) == 0x0200U);
				checkBoxSSMod10.Checked = ((value & 0x0400U) == 0x0400U);
				checkBoxSSMod11.Checked = ((value & 0x0800U) == 0x0800U);

				checkBoxSSMod12.Checked = ((value & 0x1000U) == 0x1000U);
				checkBoxSSMod13.Checked = ((value & 0x2000U) == 0x2000U);
				checkBoxSSMod14.Checked = ((value & 0x4000U) == 0x4000U);
				checkBoxSSMod15.Checked = ((value & 0x8000U) == 0x8000U);
			}
		}
		public ushort GenFlags
		{
			set
			{
			}
		}

		public string PVds33Status
		{
			set
			{
				labelPVds33Status.Text = value;
			}
		}
		public string SV1ds33Status
		{
			set
			{
				labelSV1ds33Status.Text = value;
			}
		}
		public string SV2ds33Status
		{
			set
			{
				labelSV2ds33Status.Text = value;
			}
		}
		public string Ids33Status
		{
			set
			{
				labelIds33Status.Text = value;
			}
		}
		public string CompensationBlockCh1ds33Status
		{
			set
			{
				labelCompensBlockCh1ds33Status.Text = value;
			}
		}
		public string CompensationBlockCh2ds33Status
		{
			set
			{
				labelCompensBlockCh2ds33Status.Text = value;
			}
		}
		public string InputBlockCh1ds33Status
		{
			set
			{
				labelInputBlockCh1ds33Status.Text = value;
			}
		}
		public string InputBlockCh2ds33Status
		{
			set
			{
				labelInputBlockCh2ds33Status.Text = value;
			}
		}

		public string InputBlockCJds33Status
		{
			set
			{
				labelInputBlockCJds33Status.Text = value;
			}
		}
		public string CJCompensationBlockCh1ds33Status
		{
			set
			{
				labelCJCompensBlockCh1ds33Status.Text = value;
			}
		}
		public string CJCompensationBlockCh2ds33Status
		{
			set
			{
				labelCJCompensBlockCh2ds33Status.Text = value;
			}
		}
		public string FinalAssemblyNumber
		{
			get
			{
				return textBoxFinalAssemblyNumber.Text;
			}
			set
			{
				textBoxFinalAssemblyNumber.Text = value;
			}
		}
		/// <summary>
		/// These three properties forward to calibration dialog instances held by the form, so the
		/// dialogs must have been created before use.
		/// </summary>
		public string InputCalibrationValue
		{
			get { return this.calibrationDlg.Value; }
			set { this.calibrationDlg.Value = value; }
		}
		public string SV1CalibrationValue
		{
			get { return this.sv1CalibrationDlg.Value; }
			set { this.sv1CalibrationDlg.Value = value; }
		}
		public string SV2CalibrationValue
		{
			get { return this.sv2CalibrationDlg.Value; }
			set { this.sv2CalibrationDlg.Value = value; }
		}

		/// <summary>
		/// Maps the selected radio button to an undo type code. When no button is selected it
		/// returns 0xFF, which matches none of the three codes.
		/// </summary>
		public byte ReturnToFactoryType
		{
			get
			{
				if (radioBtnRetToFactory0.Checked) return (byte)MPT2Device.UndoType.UndoAll;
				else if (radioBtnRetToFactory1.Checked) return (byte)MPT2Device.UndoType.UndoSensorTrim;
				else if (radioBtnRetToFactory2.Checked) return (byte)MPT2Device.UndoType.UndoAnalogOutputTrim;
				else return 0xFF;
			}
		}
		public string TBCCR3Value
		{
			get
			{
				return textBoxTBCCR3.Text;
			}
			set
			{
				textBoxTBCCR3.Text = value;
			}
		}
		/// <summary>
		/// The custom alarm current box is editable only while the Custom alarm option is selected.
		/// </summary>
		private void radioBtnAlarmCurrentCustom_CheckedChanged(object sender, EventArgs e)
		{
			textBoxAlarmCurrentCustom.Enabled = radioBtnAlarmCurrentCustom.Checked;
		}
		/// <summary>
		/// Persists application settings each time the form closes.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			Settings.Default.Save();
		}

		/// <summary>
		/// Process.Start with a URL string asks the operating system shell to open it. When that
		/// fails with Win32Exception, the same address is passed to xdg-open as an argument
		/// instead.
		/// </summary>
		private void pictureBox2_Click(object sender, EventArgs e)
		{
			string site = "http://www.brasatra.pl";
			try
			{
				Process.Start(site);
			}
			catch (System.ComponentModel.Win32Exception)
			{
				// Mono on Linux cannot hand a URL to the desktop itself; xdg-open can.
				Process.Start("xdg-open", site);
			}
		}

		/// <summary>
		/// Shows the about box modally and disposes it after it closes.
		/// </summary>
		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			AboutBox dlg = new AboutBox();
			dlg.ShowDialog();
			dlg.Dispose();
		}
	}
}
