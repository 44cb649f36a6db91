/*
 * Declares the state of the configurator's main window: several hundred Windows Forms controls and
 * components, then a few non-control members at the end. By name, the controls fall into menus, a
 * toolbar, a status strip, tab pages, group boxes, numbered sets of radio buttons and check boxes,
 * and custom edit boxes for values with units. No field has an initializer, so each reference
 * starts null and each bool starts false until assigned, and controls must exist before anything
 * reads them. Declaration order has no effect at run time; layout, tab order and nesting come from
 * control properties and collections.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using LightUIFramework.MVP;
using MPT3Configurator.Components;
using MPT3Configurator.Dialogs;
using MPT3Configurator.Presenters;
using MPT3Configurator.Views;

namespace MPT3Configurator
{
    public partial class MainForm : Form, IMpt3DeviceView, IView
    {
        /// <summary>
        /// MainForm is a view that implements both IMpt3DeviceView and IView, and it keeps a
        /// MainFormPresenter in presenter. Almost every field below is a control. The only other
        /// state is presenter, initializeHandler, primaryVariableOK, currentOK, tableEditor and
        /// PVViewWindow, all declared at the end.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// This is the only MenuStrip field. A ToolStripMenuItem shows up only after it is added to
        /// a strip's Items or to another item's DropDownItems, so declaring an item here does not
        /// place it in any menu.
        /// </summary>
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// This is the only StatusStrip field. Seven ToolStripStatusLabel fields are declared:
        /// toolStripStatusLabel1 plus the Device, CommunicationsErrorSummary,
        /// CommandResponseSummary, FieldDeviceStatus, SerialPort and Modified labels. Each one is
        /// visible only after it is added to a strip's Items.
        /// </summary>
        private StatusStrip statusStrip1;
        /// <summary>
        /// This is the only ToolStrip field. Toolbar buttons such as toolStripBtnSearch,
        /// toolStripBtnReadConfig and toolStripBtnWriteConfig are separate objects from the menu
        /// items with similar names, so enabling, disabling or handling one leaves the other as it
        /// was.
        /// </summary>
        private ToolStrip toolStrip1;
        private ToolStripMenuItem commandsToolStripMenuItem;
        private ToolStripMenuItem pomocToolStripMenuItem;
        /// <summary>
        /// This is one of two TabControl fields; tabControl2 is the other. Nine TabPage fields are
        /// declared in all, and which control shows a page depends only on whose TabPages
        /// collection the page is added to.
        /// </summary>
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private GroupBox groupBoxInput;
        private ComboBox comboBoxSensorType;
        /// <summary>
        /// Radio buttons exclude each other only among siblings in the same parent container, where
        /// AutoCheck unchecks the others. The parent given to each button therefore decides which
        /// choices form one group, not the field names or their order.
        /// </summary>
        private RadioButton radioBtnVoltage;
        private RadioButton radioBtnResistance;
        private GroupBox groupBoxSensorConnection;
        private GroupBox groupBoxInputRange;
        private RadioButton radioBtnRange2;
        private RadioButton radioBtnRange1;
        private GroupBox groupBox4;
        /// <summary>
        /// Six radioBtnSensCon buttons exist, numbered 1 to 6. The sixth is declared much further
        /// down, which changes nothing about how they behave.
        /// </summary>
        private RadioButton radioBtnSensCon5;
        private RadioButton radioBtnSensCon4;
        private RadioButton radioBtnSensCon3;
        private RadioButton radioBtnSensCon2;
        private RadioButton radioBtnSensCon1;
        private GroupBox groupBoxExtendedPAram;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private GroupBox groupBoxProcessValues;
        private PictureBox pictureBox1;
        private Label labelUpperSensorLimit;
        private Label labelLowerSensorLimit;
        private Label labelLowerRangeValue;
        private Label labelUpperRangeValue;
        private ComboBox comboBoxPVUnitsCode;
        private Label labelUnit;
        private Label labelExternCJC;
        private Label labelWireResComp0;
        private Label labelBias1;
        private Label labelBias0;
        private Label labelWireResComp1;
        private ToolStripStatusLabel toolStripStatusLabelDevice;
        private ToolStripStatusLabel toolStripStatusLabelCommunicationsErrorSummary;
        private ToolStripStatusLabel toolStripStatusLabelCommandResponseSummary;
        private ToolStripStatusLabel toolStripStatusLabelFieldDeviceStatus;
        private TabPage tabPageService;
        private GroupBox groupBox1;
        private Button btnCompStop;
        private Button btnCompStart;
        private TextBox textBoxCompensationGrowth;
        private Button btnCompStatus;
        private TextBox textBoxADCTemp;
        private TextBox textBoxCPUTemp;
        private TextBox textBoxCompTablePoints;
        private Panel panel1;
        /// <summary>
        /// Compensation status check boxes are declared only for indices 0, 1, 2, 3, 6 and 7. Code
        /// that maps numbered positions onto them cannot look up boxes 4 or 5.
        /// </summary>
        private CheckBox checkBoxCompStatus7;
        private CheckBox checkBoxCompStatus6;
        private CheckBox checkBoxCompStatus3;
        private CheckBox checkBoxCompStatus2;
        private CheckBox checkBoxCompStatus1;
        private CheckBox checkBoxCompStatus0;
        private TextBox textBoxDeviceID;
        private Label labelDeviceId;
        private TextBox textBoxHardRev;
        private Label labelHardRev;
        private TextBox textBoxSoftRev;
        private Label labelSoftRev;
        private GroupBox groupBox2;
        /// <summary>
        /// There are eight radioBtnMeasureType buttons, numbered 1 to 8 and declared out of numeric
        /// order. Their numbers exist only in the field names.
        /// </summary>
        private RadioButton radioBtnMeasureType7;
        private RadioButton radioBtnMeasureType4;
        private RadioButton radioBtnMeasureType3;
        private RadioButton radioBtnMeasureType2;
        private RadioButton radioBtnMeasureType1;
        private RadioButton radioBtnMeasureType6;
        private RadioButton radioBtnMeasureType5;
        private RadioButton radioBtnMeasureType8;
        private TextBox textBoxPreambles;
        private Label label12;
        private TextBox textBoxManufacturerId;
        private Label labelManufacturerId;
        private TextBox textBoxMfrDeviceType;
        private Label labelMfrDeviceType;
        private TextBox textBoxUniversalCmdRev;
        private Label labelUniversalCmdRev;
        private TextBox textBoxTransmitterSpecCmdRev;
        private Label labelTransmitterSpecCmdRev;
        private TextBox textBoxDeviceFunctionFlags;
        private Label labelDeviceFunctionFlags;
        private TextBox textBoxPollingAddress;
        private Label labelPollingAddress;
        private TextBox textBoxPrivateLabelDistributorCode;
        private Label labelPrivateLabelDistributorCode;
        private GroupBox groupBoxWriteProtection;
        private Button btnChangeSecurityCode;
        private GroupBox groupBox5;
        /// <summary>
        /// There are six transfer-function radio buttons: Linear, Square, Square3, Square5, Special
        /// and Quadratic. They act as one exclusive choice only if they share a parent.
        /// </summary>
        private RadioButton radioBtnTransFunQuadratic;
        private RadioButton radioBtnTransFunSpecial;
        private RadioButton radioBtnTransFunSquare5;
        private RadioButton radioBtnTransFunSquare3;
        private RadioButton radioBtnTransFunSquare;
        private RadioButton radioBtnTransFunLinear;
        private TextBox textBoxSensorSerialNumber;
        private Label labelSensorSerialNumber;
        private RadioButton radioBtnWriteProtYes;
        private Label label9;
        private RadioButton radioBtnWriteProtNo;
        private TabPage tabPageDebug;
        private Button btnInputBlockRead;
        private GroupBox groupBox9;
        /// <summary>
        /// Ds33ValueEditBox is not a standard Windows Forms control. Twenty-one fields of this type
        /// are declared here, spread over several group boxes.
        /// </summary>
        private Ds33ValueEditBox ds33ValueEditBoxChan1Lin;
        private Ds33ValueEditBox ds33ValueEditBoxChan0Lin;
        private GroupBox groupBox8;
        private Ds33ValueEditBox ds33ValueEditBoxChan1CJC;
        private Ds33ValueEditBox ds33ValueEditBoxChan0CJC;
        private GroupBox groupBox7;
        private Ds33ValueEditBox ds33ValueEditBoxChan1;
        private Ds33ValueEditBox ds33ValueEditBoxChan0;
        private GroupBox groupBox6;
        private Ds33ValueEditBox ds33ValueEditBoxCJTemp;
        private Ds33ValueEditBox ds33ValueEditBoxCJRez;
        private Ds33ValueEditBox ds33ValueEditBoxChan1NoCal;
        private Ds33ValueEditBox ds33ValueEditBoxChan0NoCal;
        private GroupBox groupBox11;
        private Ds33ValueEditBox ds33ValueEditBoxICal;
        private Ds33ValueEditBox ds33ValueEditBoxI;
        private Ds33ValueEditBox ds33ValueEditBoxPVPR;
        private Ds33ValueEditBox ds33ValueEditBoxPV;
        private GroupBox groupBox10;
        private Ds33ValueEditBox ds33ValueEditBoxSecondaryValue2;
        private Ds33ValueEditBox ds33ValueEditBoxSecondaryValue1;
        private Ds33ValueEditBox ds33ValueEditBoxPrimaryValue;
        private GroupBox groupBox12;
        private Ds33ValueEditBox ds33ValueEditBoxAin2Comp;
        private Ds33ValueEditBox ds33ValueEditBoxAin1Comp;
        private Ds33ValueEditBox ds33ValueEditBoxAin2NoComp;
        private Ds33ValueEditBox ds33ValueEditBoxAin1NoComp;
        private Label label10;
        /// <summary>
        /// textBoxADCTemp2 is a separate field from textBoxADCTemp. Writing one of them leaves the
        /// other unchanged.
        /// </summary>
        private TextBox textBoxADCTemp2;
        private ToolStripMenuItem deviceToolStripMenuItem;
        private ToolStripMenuItem readConfigurationToolStripMenuItem;
        private ToolStripMenuItem writeConfigurationToolStripMenuItem;
        /// <summary>
        /// This is the only menu item of type MyToolStripMenuItem; every other ToolStripMenuItem
        /// field uses the plain type. Any extra members that type adds are reachable through this
        /// field alone.
        /// </summary>
        private MyToolStripMenuItem searchToolStripMenuItem;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem deviceListToolStripMenuItem;
        private ToolStripSeparator calibrationToolStripSeparator;
        private Label labelMinimumSpan;
        private ToolStripButton toolStripBtnSearch;
        private ToolStripButton toolStripBtnReadConfig;
        private ToolStripButton toolStripBtnWriteConfig;
        private ToolStripMenuItem serialPortListToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem closeToolStripMenuItem;
        private GroupBox groupBoxDCOSetup;
        private TextBox textBoxDCOConfig;
        private TextBox textBoxDCOError;
        private Button btnDCOSetup;
        private ToolStripStatusLabel toolStripStatusLabelSerialPort;
        private ToolStripStatusLabel toolStripStatusLabelModified;
        private GroupBox groupBoxFixedCurrentMode;
        private Button btnCurrentFixedSet;
        private Label labelCurrentFixedmA;
        /// <summary>
        /// This is a plain TextBox, so a number typed here reaches code as a string and has to be
        /// parsed. A TextBox rejects neither letters nor empty input on its own, and the same
        /// applies to every numeric TextBox below.
        /// </summary>
        private TextBox textBoxCurrentFixed;
        private GroupBox groupBox14;
        /// <summary>
        /// textBoxIa0 to textBoxIa4, textBoxIL, textBoxIH, textBoxIpwmA, textBoxCCR3L and
        /// textBoxCCR3H are ten separate text boxes declared in mixed order. Their meaning comes
        /// only from the code that reads and fills them.
        /// </summary>
        private TextBox textBoxIa4;
        private Button btnSetOutputCompensationCoef;
        private TextBox textBoxIL;
        private TextBox textBoxCCR3L;
        private TextBox textBoxCCR3H;
        private TextBox textBoxIa0;
        private TextBox textBoxIa1;
        private TextBox textBoxIa2;
        private TextBox textBoxIa3;
        private TextBox textBoxIpwmA;
        private TextBox textBoxIH;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem saveAsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private TextBox textBoxTempRef;
        private GroupBox groupBoxTrimDAC;
        private Button btnTrimDACGain;
        private Button btnTrimDACZero;
        private TextBox textBoxMeasuredCurrent;
        private GroupBox groupBox13;
        private CheckBox checkBoxNamurMode;
        private RadioButton radioBtnAlarmCurrentLow;
        private GroupBox groupBox15;
        private RadioButton radioBtnAlarmCurrentHigh;
        /// <summary>
        /// These toolbar buttons are distinct from openToolStripMenuItem and saveToolStripMenuItem.
        /// A Click handler on one does not fire for the other unless it is attached to both.
        /// </summary>
        private ToolStripButton newToolStripButton;
        private ToolStripButton openToolStripButton;
        private ToolStripButton saveToolStripButton;
        private ToolStripButton printToolStripButton;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton helpToolStripButton;
        private Button btnEditUserOutTable;
        private GroupBox groupBox17;
        private Button btnSetCPUTempCoef;
        /// <summary>
        /// textBoxTempCPU1 and textBoxTempCPU0, declared further down, are two independent fields.
        /// </summary>
        private TextBox textBoxTempCPU1;
        private GroupBox groupBox19;
        private Button btnCommand3;
        private Label labelSV;
        /// <summary>
        /// textBoxCurrent2 is a different field from textBoxCurrent, declared below. Filling one
        /// does not update the other.
        /// </summary>
        private TextBox textBoxCurrent2;
        private Label labelCurrent;
        private Label labelPV;
        private GroupBox groupBox18;
        /// <summary>
        /// This is the only field of type MyButton; every other button is a plain Button.
        /// </summary>
        private MyButton btnRefreshPV;
        private TextBox textBoxPOR;
        private Label label4;
        private TextBox textBoxCurrent;
        private Label label3;
        private Label label2;
        private Label labelCurrentUnit;
        private Label labelFV;
        private Label labelTV;
        private TextBox textBoxTempCPU0;
        private Button btnEditSensorTable;
        private GroupBox groupBoxMessage;
        private TextBox textBoxMessage;
        private Label labelDate;
        private Label labelDescriptor;
        private TextBox textBoxDescriptor;
        private Label labelTag;
        private TextBox textBoxTag;
        private Label labelMessage;
        /// <summary>
        /// A DateTimePicker always holds some DateTime in Value. It cannot represent "no date"
        /// unless ShowCheckBox is enabled and Checked is read as well.
        /// </summary>
        private DateTimePicker dateTimePicker1;
        private GroupBox groupBoxTempLimit;
        private Label label17;
        private Label label19;
        private TextBox textBoxHighTempLimit;
        private Label labelHighTempLimit;
        private TextBox textBoxLowTempLimit;
        private Label labelLowTempLimit;
        private GroupBox groupBox3;
        /// <summary>
        /// radioBtnAlarmCurrentLow, radioBtnAlarmCurrentHigh, radioBtnAlarmCurrentLastVal and
        /// radioBtnAlarmCurrentCustom make four alarm-current choices. textBoxAlarmCurrentCustom is
        /// a separate TextBox whose text has to be parsed.
        /// </summary>
        private RadioButton radioBtnAlarmCurrentLastVal;
        private TextBox textBoxAlarmCurrentCustom;
        private RadioButton radioBtnAlarmCurrentCustom;
        private GroupBox groupBox21;
        /// <summary>
        /// Alarm mask check boxes exist for indices 0 through 5 and 8 through 12, eleven in all.
        /// Indices 6 and 7 have none, and index 3 is declared last.
        /// </summary>
        private CheckBox checkBoxAlarmMask12;
        private CheckBox checkBoxAlarmMask11;
        private CheckBox checkBoxAlarmMask10;
        private CheckBox checkBoxAlarmMask9;
        private CheckBox checkBoxAlarmMask8;
        private CheckBox checkBoxAlarmMask5;
        private CheckBox checkBoxAlarmMask4;
        private CheckBox checkBoxAlarmMask2;
        private CheckBox checkBoxAlarmMask1;
        private CheckBox checkBoxAlarmMask0;
        private CheckBox checkBoxAlarmMask3;
        private Button btnSetAsDefault;
        private TextBox textBoxFinalAssemblyNumber;
        private Label labelFinalAssemblyNumber;
        private Button btnSetWriteProtect;
        private GroupBox groupBox16;
        /// <summary>
        /// Three radioBtnRetToFactory buttons, numbered 0 to 2, are declared together with
        /// btnReturnToFactory.
        /// </summary>
        private RadioButton radioBtnRetToFactory2;
        private Button btnReturnToFactory;
        private RadioButton radioBtnRetToFactory1;
        private Label label18;
        private RadioButton radioBtnRetToFactory0;
        private Button btnReset;
        private Button btnResetConfigurationChanged;
        private GroupBox groupBox22;
        private TextBox textBoxDampingValue;
        private Button btnZero;
        private Button btnSpan;
        private PictureBox pictureBox2;
        private ToolStripMenuItem helpIndexToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem toolStripMenuItem2;
        /// <summary>
        /// Menu item names carry numbers from command0 up to command247. A ToolStripMenuItem does
        /// nothing when clicked unless a handler is attached to its Click event, so the number in
        /// the name by itself sends nothing.
        /// </summary>
        private ToolStripMenuItem command0ToolStripMenuItem;
        private ToolStripMenuItem command1ToolStripMenuItem;
        private ToolStripMenuItem command2ToolStripMenuItem;
        private ToolStripMenuItem command3ToolStripMenuItem;
        private ToolStripMenuItem command6ToolStripMenuItem;
        /// <summary>
        /// Despite its name, toolStripMenuItem1 is a ToolStripSeparator. toolStripMenuItem2,
        /// toolStripMenuItem3 and toolStripMenuItem4 are real menu items.
        /// </summary>
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem command12ToolStripMenuItem;
        private ToolStripMenuItem command13ToolStripMenuItem;
        private ToolStripMenuItem command14ToolStripMenuItem;
        private ToolStripMenuItem command15ToolStripMenuItem;
        private ToolStripMenuItem command16ToolStripMenuItem;
        private ToolStripMenuItem command17ToolStripMenuItem;
        private ToolStripMenuItem command18ToolStripMenuItem;
        private ToolStripMenuItem command19ToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem command34ToolStripMenuItem;
        private ToolStripMenuItem command35ToolStripMenuItem;
        private ToolStripMenuItem command36ToolStripMenuItem;
        private ToolStripMenuItem command37ToolStripMenuItem;
        private ToolStripMenuItem command38ToolStripMenuItem;
        private ToolStripMenuItem command40ToolStripMenuItem;
        private ToolStripMenuItem command42ToolStripMenuItem;
        private ToolStripMenuItem command44ToolStripMenuItem;
        private ToolStripMenuItem command45ToolStripMenuItem;
        private ToolStripMenuItem command46ToolStripMenuItem;
        private ToolStripMenuItem command47ToolStripMenuItem;
        private ToolStripMenuItem command48ToolStripMenuItem;
        private ToolStripMenuItem command49ToolStripMenuItem;
        private ToolStripMenuItem command59ToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem command139ToolStripMenuItem;
        private ToolStripMenuItem command140ToolStripMenuItem;
        private ToolStripMenuItem command143ToolStripMenuItem;
        private ToolStripMenuItem command144ToolStripMenuItem;
        private ToolStripMenuItem command145ToolStripMenuItem;
        private ToolStripMenuItem command146ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem command150ToolStripMenuItem;
        private ToolStripMenuItem command207ToolStripMenuItem;
        private ToolStripMenuItem command247ToolStripMenuItem;
        private ToolStripMenuItem command246ToolStripMenuItem;
        private ToolStripMenuItem command201ToolStripMenuItem;
        private ToolStripMenuItem startCompensationToolStripMenuItem;
        private ToolStripMenuItem stopCompensationToolStripMenuItem;
        private ToolStripMenuItem statusCompensationToolStripMenuItem;
        private ToolStripMenuItem command202ToolStripMenuItem;
        private ToolStripMenuItem command203ToolStripMenuItem;
        private ToolStripMenuItem command204ToolStripMenuItem;
        private ToolStripMenuItem command205ToolStripMenuItem;
        private ToolStripMenuItem command206ToolStripMenuItem;
        private ToolStripMenuItem command210ToolStripMenuItem;
        private ToolStripMenuItem command245ToolStripMenuItem;
        private ToolStripMenuItem command199ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem webSiteToolStripMenuItem;
        private ToolStripMenuItem checkUpdatesToolStripMenuItem;
        /// <summary>
        /// A HelpProvider attaches a help string, a keyword or a help file to each control through
        /// its Set methods. It shows that help when F1 is pressed on a control it has been set for.
        /// </summary>
        private HelpProvider helpProvider1;
        private Label labelCurrentUnit2;
        private Label labelPORUnit;
        private Label label23;
        private TextBox textBoxTBCCR3;
        private Button btnTBCCR3Set;
        private GroupBox groupBox23;
        private Button btnReadOutputCompensationCoef;
        private Button btnReadCPUTempCoef;
        private ToolStripMenuItem command208ToolStripMenuItem;
        private ToolStripMenuItem command209ToolStripMenuItem;
        private ToolStripMenuItem command211ToolStripMenuItem;
        private TabPage tabPageMemoryDump;
        private Label label26;
        private TextBox textBoxMemory;
        private Button btnWriteMemory;
        private Button btnReadMemory;
        private TextBox textBoxMemorySize;
        private Label label27;
        /// <summary>
        /// When the DropDownStyle allows editing, Text may hold typed input that is not in Items. A
        /// start address read from this box therefore needs the same parsing as a TextBox.
        /// </summary>
        private ComboBox comboBoxMemoryFromAddress;
        /// <summary>
        /// radioButtonFlash, radioButtonRAM and radioButtonEEPROM are the three radio buttons named
        /// this way. radioButtonEEPROM is declared at the very end of the control list, with no
        /// effect on grouping.
        /// </summary>
        private RadioButton radioButtonFlash;
        private RadioButton radioButtonRAM;
        private GroupBox groupBoxMod;
        private TextBox textBoxModPrzetwornika;
        private Button btnSetModPrzetwornika;
        private ToolStripMenuItem command151ToolStripMenuItem;
        private ToolStripMenuItem command198ToolStripMenuItem;
        private CheckBox checkBoxRefreshPV;
        /// <summary>
        /// System.Windows.Forms is imported, and neither System.Timers nor System.Threading is, so
        /// Timer here is the Windows Forms timer. Its Tick runs on the UI thread, so a handler can
        /// touch controls directly, but a slow Tick handler freezes the window.
        /// </summary>
        private Timer timer1;
        /// <summary>
        /// This is the only field of type MyToolStripProgressBar.
        /// </summary>
        private MyToolStripProgressBar toolStripProgressBar1;
        private RadioButton radioBtnSensCon6;
        private TabControl tabControl2;
        private TabPage tabPage4;
        private TabPage tabPage5;
        private GroupBox groupBox25;
        private Label label29;
        /// <summary>
        /// Eleven labels have names ending in ds33Status. They cover input, compensation and
        /// cold-junction compensation channels, the CJ input, PV, I, SV1 and SV2.
        /// </summary>
        private Label labelInputBlockCh1ds33Status;
        private Label label31;
        private Label labelInputBlockCh2ds33Status;
        private GroupBox groupBox24;
        private Label label36;
        private Label labelCompensBlockCh1ds33Status;
        private Label label34;
        private Label labelCompensBlockCh2ds33Status;
        private GroupBox groupBox26;
        private Label label39;
        private Label labelCJCompensBlockCh1ds33Status;
        private Label label41;
        private Label labelCJCompensBlockCh2ds33Status;
        private Label label37;
        private Label labelInputBlockCJds33Status;
        private GroupBox groupBox28;
        private Label label47;
        private Label labelPVds33Status;
        private Label label49;
        private Label labelIds33Status;
        private GroupBox groupBox27;
        private Label label43;
        private Label labelSV1ds33Status;
        private Label label45;
        private Label labelSV2ds33Status;
        /// <summary>
        /// There are sixteen checkBoxSSMod boxes, numbered 0 to 15 and declared from 15 down to 0.
        /// </summary>
        private CheckBox checkBoxSSMod15;
        private CheckBox checkBoxSSMod14;
        private CheckBox checkBoxSSMod13;
        private CheckBox checkBoxSSMod12;
        private CheckBox checkBoxSSMod11;
        private CheckBox checkBoxSSMod10;
        private CheckBox checkBoxSSMod9;
        private CheckBox checkBoxSSMod8;
        private CheckBox checkBoxSSMod7;
        private CheckBox checkBoxSSMod6;
        private CheckBox checkBoxSSMod5;
        private CheckBox checkBoxSSMod4;
        private CheckBox checkBoxSSMod3;
        private CheckBox checkBoxSSMod2;
        private CheckBox checkBoxSSMod1;
        private CheckBox checkBoxSSMod0;
        private CheckBox checkBox1;
        private PictureBox deviceImageBox;
        private GroupBox groupBox20;
        private TextBox textBoxSendingErrorsCounter;
        private Label label22;
        private TextBox textBoxReceiveingErrorsCounter;
        private Label label20;
        private TextBox textBoxSendedFramesCounter;
        private Label label15;
        private Button btnResetFrameStatistics;
        private Label labelSendingErrorsPercent;
        private Label labelReceivingErrorsPercent;
        private Panel panel2;
        private Button btnCompTestStart;
        /// <summary>
        /// textBoxCompTestPVMax and textBoxCompTestPVMin hold text that has to be parsed.
        /// labelCompTestPVMaxUnit and labelCompTestPVMinUnit are separate labels declared much
        /// further down.
        /// </summary>
        private TextBox textBoxCompTestPVMax;
        private TextBox textBoxCompTestPVMin;
        private Button btnCompTestStatus;
        private Panel panel3;
        /// <summary>
        /// Test status check boxes are declared only for indices 0, 1 and 7.
        /// </summary>
        private CheckBox checkBoxCompTestStatus0;
        private CheckBox checkBoxCompTestStatus1;
        private CheckBox checkBoxCompTestStatus7;
        private GroupBox groupBoxRevisionsInfo;
        private TextBox textBoxRevisionsInfo;
        private CheckBox checkBoxRefreshCmd255;
        private Label labelPV_P2P;
        private ToolStripMenuItem calibrationToolStripMenuItem;
        private ToolStripSeparator deviceListToolStripSeparator;
        private PictureBox pictureBox3;
        private ToolStripButton settingsToolStripButton;
        private ToolStripSeparator toolStripSeparator6;
        private RadioButton radioBtnZero;
        /// <summary>
        /// Six fields use RelativValueWithUnitEditBox: the two bias boxes, the two wire resistance
        /// boxes, the external CJC box and minimumSpanEditBox. Nine fields use
        /// ValueWithUnitEditBox: the range and sensor limits and the process value boxes.
        /// </summary>
        private RelativValueWithUnitEditBox bias0EditBox;
        private RelativValueWithUnitEditBox externCJCEditBox;
        private RelativValueWithUnitEditBox wireRes1EditBox;
        private RelativValueWithUnitEditBox wireRes0EditBox;
        private RelativValueWithUnitEditBox bias1EditBox;
        private ValueWithUnitEditBox lowerRangeValueEditBox;
        private ValueWithUnitEditBox upperRangeValueEditBox;
        private ValueWithUnitEditBox lowerSensorLimitEditBox;
        private ValueWithUnitEditBox upperSensorLimitEditBox;
        private RelativValueWithUnitEditBox minimumSpanEditBox;
        private ValueWithUnitEditBox pvWithUnitEditBox;
        /// <summary>
        /// _pvWithUnitEditBox and pvWithUnitEditBox differ only by the leading underscore. They are
        /// two fields, and assigning or reading one never touches the other.
        /// </summary>
        private ValueWithUnitEditBox _pvWithUnitEditBox;
        private ValueWithUnitEditBox fvWithUnitEditBox;
        private ValueWithUnitEditBox tvWithUnitEditBox;
        private ValueWithUnitEditBox svWithUnitEditBox;
        private Button btnSetDeviceID;
        private Button btnSetTempLimits;
        private PictureBox lacznikPictureBox;
        private TextBox logFileNameTextBox;
        private Label label30;
        /// <summary>
        /// There are seven check boxes named BlockReadEnabled, for the comp, output, arithmet, lin,
        /// cjc, cal and input blocks.
        /// </summary>
        private CheckBox compBlockReadEnabledCheckBox;
        private CheckBox outputBlockReadEnabledCheckBox;
        private CheckBox arithmetBlockReadEnabledCheckBox;
        private CheckBox linBlockReadEnabledCheckBox;
        private CheckBox cjcBlockReadEnabledCheckBox;
        private CheckBox calBlockReadEnabledCheckBox;
        private CheckBox inputBlockReadEnabledCheckBox;
        private GroupBox filtersGroupBox;
        private CheckBox burnoutFilterEnabledCheckBox;
        private CheckBox thresholdFilterEnabledCheckBox;
        /// <summary>
        /// Like the other numeric text boxes, thresholdFilterValueTextBox yields a string that must
        /// be parsed. Empty or non-numeric input is not rejected by the control.
        /// </summary>
        private TextBox thresholdFilterValueTextBox;
        private Label thresholdValuePercentLabel;
        private Label thresholdValueLabel;
        private TabPage lcdTabPage;
        private GroupBox groupBox29;
        private Label label32;
        /// <summary>
        /// There are five LCD combo boxes. ComboBox.SelectedIndex is -1 while nothing is selected,
        /// so code reading an index has to handle -1 before using it as a position.
        /// </summary>
        private ComboBox lcdLocalOperationComboBox;
        private ComboBox lcdMeterDisplayDecimalPointComboBox;
        private Label label40;
        private ComboBox lcd1DisplayVariableComboBox;
        private Label label38;
        private ComboBox lcd2DisplayVariableComboBox;
        private Label label35;
        private ComboBox lcdMeterInformationConfigComboBox;
        private Label label33;
        private GroupBox groupBox30;
        private TextBox rearrange_amplTextBox;
        private TextBox rearrange_shiftTextBox;
        private TextBox user_unitTextBox;
        private ToolStripMenuItem sv1CalibrationToolStripMenuItem;
        private ToolStripMenuItem sv2CalibrationToolStripMenuItem;
        private ToolStripMenuItem command241ToolStripMenuItem;
        private ToolStripMenuItem command220ToolStripMenuItem;
        private ToolStripMenuItem command221ToolStripMenuItem;
        private ToolStripMenuItem command222ToolStripMenuItem;
        private ToolStripMenuItem command223ToolStripMenuItem;
        private GroupBox sVxCalibrationGroupBox;
        /// <summary>
        /// There are ten coefficient text boxes, sv1a0 to sv1a4 and sv2a0 to sv2a4. They are
        /// declared out of order, with sv1a0 and sv2a1 last, and that order carries no meaning.
        /// </summary>
        private TextBox sv1a1TextBox;
        private TextBox sv1a2TextBox;
        private TextBox sv1a3TextBox;
        private TextBox sv1a4TextBox;
        private TextBox sv2a0TextBox;
        private TextBox sv2a2TextBox;
        private TextBox sv2a3TextBox;
        private TextBox sv2a4TextBox;
        private TextBox sv1a0TextBox;
        private TextBox sv2a1TextBox;
        private Button btnSetSVxCalCoef;
        private Button btnReadSVxCalCoef;
        private GroupBox activeConfigBankGroupBox;
        /// <summary>
        /// activeConfigBankComboBox and headSyncBankComboBox are two independent combo boxes.
        /// Choosing a bank in one does not change the other.
        /// </summary>
        private ComboBox activeConfigBankComboBox;
        private GroupBox groupBox31;
        /// <summary>
        /// lowerHeadSensorLimitTextBox and upperHeadSensorLimitTextBox go with setHeadLimitsButton
        /// and readHeadLimitsButton, which are declared further down.
        /// </summary>
        private TextBox lowerHeadSensorLimitTextBox;
        private TextBox upperHeadSensorLimitTextBox;
        private Label labelCompTestPVMaxUnit;
        private Label labelCompTestPVMinUnit;
        private Button setHeadLimitsButton;
        private GroupBox headSyncGroupBox;
        private ComboBox headSyncBankComboBox;
        private Button headSyncButton;
        private Button headVerifyButton;
        private RadioButton radioButtonEEPROM;
        private Button readHeadLimitsButton;

        /// <summary>
        /// Until this is assigned, any call through presenter throws NullReferenceException.
        /// </summary>
        private MainFormPresenter presenter;

        /// <summary>
        /// A delegate field starts null, and invoking it while null throws NullReferenceException,
        /// so it needs a null check or ?.Invoke. Using += on a null field just stores the added
        /// handler.
        /// </summary>
        private EventHandler initializeHandler;
        /// <summary>
        /// Both flags start false and stay false until code sets them, so anything gated on them is
        /// off in a freshly created form.
        /// </summary>
        private bool primaryVariableOK;
        private bool currentOK;

        /// <summary>
        /// With no access modifier this field is private, like the ones above. Because it is typed
        /// by the ITableEditor interface, any implementation can be assigned, and it stays null
        /// until then.
        /// </summary>
        ITableEditor tableEditor;
        /// <summary>
        /// This field is private by default and null until assigned. While it refers to an object,
        /// that object stays reachable for as long as this MainForm does.
        /// </summary>
        BigPV PVViewWindow;
    }
}
