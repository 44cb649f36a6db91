/*
 * Declares the contract between a device configuration window and the code that drives it, with no
 * behaviour of its own. Set-only members are values pushed into the view for display, get-only
 * members are choices the view reports back, and get/set members are editable fields that either
 * side can fill and the other can read back. Besides the properties, the view offers three message
 * methods, a table editor, a progress callback and access to a memory buffer. The alias ds33
 * stands for MPT2HartCmd2.FloatReading and types every reading property in the group that uses it.
 */
using System;
using System.Windows.Forms;
using LightUIFramework.MVP;
using MPT3Configurator.Progress;
using MPT3HartCmd;
using CommonHartCmd.UniversalCommands;
using MPT2HartCmd2;
using ds33 = MPT2HartCmd2.FloatReading;

namespace MPT3Configurator.Views
{
	public interface IMpt3DeviceView : IView
	{
		/// <summary>
		/// Set-only, so the view shows the port name and flow-control state, but the consumer
		/// cannot read them back through this interface.
		/// </summary>
		string SerialPort { set; }
		bool SerialPortSoftwareFlowControl { set; }

		string[] DeviceList { set; }

		string SelectedDevice { set;  }

		/// <summary>
		/// Both readable and writable, so either side can set or clear the flag and the other can
		/// inspect it.
		/// </summary>
		bool Modified { get; set;  }

		bool AutoReadPVEnabled { get; set; }

		/// <summary>
		/// Get-only option the consumer reads; the interface gives it no way to change it.
		/// </summary>
		bool HideSingleSerialPortExceptions { get; }

		InputRanges InputRange { get; set; }
		SensorConnections SensorConnection { get; set; }
		RJTypes RJType { get; set; }
		SensorTypes SensorType { get; set; }
		MeasureTypeCodes SensorMeasType { get; set; }
		/// <summary>
		/// Settable so the consumer can replace the table editor instance; ITableEditor carries its
		/// own dialog, points and status.
		/// </summary>
		ITableEditor TableEditor { get; set; }
		float[] CpuTempPolyTable { get; set; }

		ResponseStatus CommandStatus { set;  }

		string ManufacturerIdCode { get; set; }
		string ManufacturerDeviceTypeCode { get; set; }
		string NumberOfPreambles { get; set; }
		string UniversalCommandRevision { get; set; }
		string TransmitterSpecificCmdRev { set; get; }
		string SoftwareRevision { get; set; }
		string HardwareRevision { get; set; }
		string DeviceFunctionFlags { get; set; }
		string DeviceIdNumer { get; set;  }

		UnitsCodes PVUnitsCode { get; set; }

		/// <summary>
		/// The primary variable, current, percent of range, second variable and third variable are
		/// each paired with a set-only OK flag; the fourth variable has none.
		/// </summary>
		float PrimaryVariable { set; }
		bool PrimaryVariableOK { set; }

		string Current { set; }
		bool CurrentOK { set; }

		string PercentOfRange { set; }
		bool PercentOfRangeOK { set; }

		UnitsCodes PVUnit { set; }

		UnitsCodes SVUnit { set; }

		float SecondVariable { set; }
		bool SecondVariableOK { set; }

		UnitsCodes TVUnit { set; }
		float ThirdVariable { set; }
		bool ThirdVariableOK { set; }

		UnitsCodes FVUnit { set; }
		float FourthVariable { set; }

		string PollingAddress { get; set;  }

		float UpperSensorLimit { get; set; }
		float LowerSensorLimit { get; set;  }

		UnitsCodes SensorLimitUnitsCode { get; set; }

		float UpperRangeValue { get; set;  }
		float LowerRangeValue { get; set;  }

		UnitsCodes RangeValuesUnit { get; set;  }

		float MinimumSpan { set;  }

		bool SensorSerialNumberEnabled { set; }
		string SensorSerialNumber { get; set;  }

		string AlarmSelectCode { get; set;  }
		TransferFunctionCodes TransferFunctionCode { get; set;  }
		string DampingValue { get; set;  }

		int WriteProtectCode { get; set; }

		string PrivateLabelDistributorCode { get; set; }

		string FixedCurrent { get; set; }
		/// <summary>
		/// Get-only, unlike FixedCurrent above, so the consumer can read the measured value but
		/// cannot push one into the view.
		/// </summary>
		string MeasuredCurrent { get;  }

		byte ReturnToFactoryType { get; }

		float Bias0 { get; set; }
		float Bias1 { get; set; }
		UnitsCodes BiasUnit { get; set; }
		float WireResComp0 { get; set; }
		float WireResComp1 { get; set; }

		float ExternalCJC { get; set; }
		UnitsCodes ExternalCJCUnit { get; set; }

		IMode Imode { get; set; }
		SSModFlags AlarmMask { get; set; }
		string AlarmCurrentCustom{ get; set; }

		string CompensationGrowth { get; }
		string TemperatureCPU { set; }

		string TemperatureADC { set; }
		string CompensationTablePoints { set; }

		CompensationStatusFlags CompensationStatus { set; }
		CompensationTestStatusFlags CompensationTestStatus {set;}
		string CompTestPVMin { set; }
		string CompTestPVMax { set; }
		string CompTestPVUnit { set; }
  
		float[] TblPolyI { get; set; }
		string IpwmA { get; set; }
		string IpwmB { get; set; }
		string IpwmL { get; set; }
		string TempRef { get; set; }
		float[] TblPolySV1 { get; set; }
		float[] TblPolySV2 { get; set; }

		string DCOError { set; }
		string DCOConfig { set; }

		/// <summary>
		/// Every member in this group is typed with the ds33 alias and is set-only, so readings
		/// flow into the view and are never read back from it.
		/// </summary>
		ds33 Chan0_Nk { set; }
		ds33 Chan1_Nk { set; }
		ds33 CJ_Rez { set; }
		ds33 CJ_Temp { set; }
		ds33 Chan0 { set; }
		ds33 Chan1 { set; }
		ds33 Chan0_CJC { set; }
		ds33 Chan1_CJC { set; }
		ds33 Chan0_Lin { set; }
		ds33 Chan1_Lin { set; }
		ds33 SecondaryValue1 { set; }
		ds33 SecondaryValue2 { set; }
		ds33 PrimaryValue { set; }
		ds33 PV { set; }
		ds33 PVPR { set; }
		ds33 PVI { set; }
		ds33 PVI_Cal { set; }
		ds33 AIN1 { set; }
		ds33 AIN2 { set; }
		ds33 AIN1_Comp { set; }
		ds33 AIN2_Comp { set; }

		string Status { set;get; }

		/// <summary>
		/// All three message methods take a message and a title; only DisplayMessageBox returns a
		/// DialogResult that the caller can branch on.
		/// </summary>
		void ShowException(string message, string title);

		void DisplayMessage(string message, string title);
		DialogResult DisplayMessageBox(string message, string title, MessageBoxButtons buttons,
			MessageBoxIcon icon, MessageBoxDefaultButton defBtn);

		string DeviceMessage { get; set; }
		string DeviceTag { get; set; }
		string DeviceDescriptor { get; set; }
		DateTime Date { get; set; }
		string LowTempLimit { get; set; }
		string HighTempLimit { get; set; }
        string TempLimitUnit { set; }
		ushort SSMod { set; }
		ushort GenFlags { set; }
		string PVds33Status { set; }
		string SV1ds33Status { set; }
		string SV2ds33Status { set; }
		string Ids33Status { set; }
  	 
		string CompensationBlockCh1ds33Status { set; }
		string CompensationBlockCh2ds33Status { set; }
		string InputBlockCh1ds33Status { set; }
        string InputBlockCh2ds33Status { set; }
		string InputBlockCJds33Status { set; }
		string CJCompensationBlockCh1ds33Status { set; }
		string CJCompensationBlockCh2ds33Status { set; }

		string InputCalibrationValue { get; set; }
		string SV1CalibrationValue { get; set; }
		string SV2CalibrationValue { get; set; }
		string FinalAssemblyNumber { get; set; }
		string TBCCR3Value { get; set; }

		/// <summary>
		/// Being a ushort, the start address spans 0 to 65535; RAM and EEPROM below are get-only
		/// flags, Memory is a settable byte array and MemorySize is get-only.
		/// </summary>
		ushort MemoryFromAddress { get; set; }

		bool RAM { get; }
		bool EEPROM { get; }
		byte[] Memory { get; set; }
		int MemorySize { get; }
		string ModPrzetwornika { get; set; }

		/// <summary>
		/// Get-only, so the consumer reports progress through the callback the view supplies.
		/// </summary>
		IProgressCallback ProgressBar { get; }
		bool TimerEnabled { get; set; }
		/// <summary>
		/// The three counters are set-only integers that the consumer pushes to the view.
		/// </summary>
		int FrameSendedCounter { set; }
		int ReceivingErrorsCounter { set; }
		int SendingErrorsCounter { set; }
		string RevisionsInformation { set; }

		bool RefreshCmd255 { get; }
		string LogFileName { get; }

		/// <summary>
		/// One get-only flag per block; the consumer can read them but cannot change them through
		/// this interface.
		/// </summary>
		bool CompensationBlockReadEnabled { get; }
		bool InputBlockReadEnabled { get; }
		bool CalibrationBlockReadEnabled { get; }
		bool CJCBlockReadEnabled { get; }
		bool LinearyzationBlockReadEnabled { get; }
		bool ArithmeticsBlockReadEnabled { get; }
		bool OutputBlockReadEnabled { get; }

		string FilterThreshold { get; set; }
		DigitalFiltersEnableMask FilterEnabledMask { get; set; }
		bool DigitalFiltersEnabled { set; }
		bool AlwaysClearConfigurationChangedFlagAfterWrite { get; }
		bool SetCurrentConfigAsDefaultAfterWrite { get; }
		bool LCD_Enabled { set; }
		bool InputEnabled { set; }
		LcdLocalControl LcdLocalControl { get; set; }
		LcdMeterConfiguration LcdMeterConfiguration { get; set; }
		LcdMeterDisplayMode LcdMeterDisplayMode { get; set; }
		LcdMeterDisplayVariable LcdMeterDisplayVariable { get; set; }
		LcdMeterDisplayDecimalPoint LcdMeterDisplayDecimalPoint { get; set; }
		 
		string User_unit { get; set; }
		string Rearrange_shift { get; set; }
		string Rearrange_ampl { get; set; }
		byte HeadSyncBank { get; }
		/// <summary>
		/// Get and set, unlike HeadSyncBank just above, which is get-only.
		/// </summary>
		byte ActiveConfigBank { get; set; }
		string UpperHeadSensorLimit { get; set; }
		string LowerHeadSensorLimit { get; set; }

		/// <summary>
		/// Set-only, so the view is told the device type but cannot report one back.
		/// </summary>
		DeviceType DeviceType { set; }
	}
}
