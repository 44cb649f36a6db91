/*
 * Connects the configurator's device view to a command manager that maps numeric ids to
 * HartMasterService calls, each with a description and a reusable argument object. OnInitialize
 * registers the ids, opens the saved serial port and sets menu states. From then on each handler
 * follows the same path: it fills argument objects from the view (the ReadView methods), runs a
 * list of ids through DoCommands on a BackgroundWorker behind a progress window, and copies the
 * cached HartMasterService.Device fields back to the view (the SetView methods). The per-command
 * Readed flag is shared state that CommandsExecutor sets and ReadConfiguration, WriteConfiguration
 * and the table builders consult. Many sequences wrap their work between entry 1981 or 1982, which
 * sets ModPrzetwornika, and entry 198, which writes the cached mode back, so the shared argument
 * objects must be set just before the list runs.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;

using LightUIFramework.Commands;
using LightUIFramework.Services;
using LightUIFramework.MVP;

using MPT3Configurator.Progress;
using MPT3Configurator.Services;
using MPT3HartCmd;
using MPT3Configurator.Views;

using C = CommonHartCmd;
using MPT2HartCmd2;
using CommonHartCmd.UniversalCommands;
using MPT3Configurator.Dialogs;
using MPT3Configurator.MPT2;

namespace MPT3Configurator.Presenters {
	/// <summary>
	/// The constructor only hands the view to the base class. All registration, port opening and
	/// timer setup happen in OnInitialize, and every handler below assumes that method has already
	/// run.
	/// </summary>
	public class MainFormPresenter : PresenterBase <IMpt3DeviceView> {
        /// <summary>
        /// Both registration levels are read once, when the presenter is built. Members that use
        /// Registered_Full or Registered_Level_1 do not see a later change, while members that call
        /// Registration.TheInstance.Registered directly do.
        /// </summary>
        bool reg_level_full = Registration.TheInstance.Registered;
        bool reg_level_1 = Registration.TheInstance.RegisteredAtLevel(1);
        /// <summary>
        /// Limit for the per-run serial exception counter in CommandsExecutor. With
        /// HideSingleSerialPortExceptions set, the first 9 exceptions retry silently and the 10th
        /// prompts, because the check is ++count &lt; 10.
        /// </summary>
        const int MAX_SERIAL_PORT_EXCEPTIONS = 10;
        /// <summary>
        /// Limit for the per-run no-answer counter in CommandsExecutor. The first 9 failed answers
        /// are resent silently, and the 10th throws "Device not responding", which turns into a
        /// prompt.
        /// </summary>
        const int MAX_TIMEOUT_ERRORS = 10;

        /// <summary>
        /// Holds one HartCommand per id, with its invoker, description and argument object. The
        /// argument objects are shared and long-lived. ReadView methods and sequence builders write
        /// into them, and a later run sends whatever was stored last, so a value must be set just
        /// before the list that uses it.
        /// </summary>
        private HartCommandManager hartCommandManager = new HartCommandManager();

        #region Registration
        public bool Registered_Full { get { return reg_level_full; } }
        public bool Registered_Level_1 { get { return reg_level_1; } }
        /// <summary>
        /// Both flags are read from HartMasterService.Device on every call, so they follow a device
        /// change made by a search or ChangeDevice. Any type code other than 122 or 121 makes both
        /// false, and SetView0 then reports DeviceType.Unknown.
        /// </summary>
        public bool IsMPT2 { get { return HartMasterService.Device.ManufacturerDeviceTypeCode == 122; } }
        public bool IsMPT3 { get { return HartMasterService.Device.ManufacturerDeviceTypeCode == 121; } }
        #endregion

        /// <summary>
        /// A WinForms timer, so Tick arrives on the UI thread. Its handler can start Command249,
        /// which blocks in a modal progress dialog, and Command249 turns the timer off for the
        /// duration and on again at its end.
        /// </summary>
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// The view is stored by PresenterBase. Nothing here touches HartMasterService, which is
        /// supplied through the attributed property further down.
        /// </summary>
        public MainFormPresenter(IMpt3DeviceView view) : base(view) {
        }

		/// <summary>
		/// Runs once at start-up, and the order of the steps matters. Commands are registered
		/// before any handler can look them up by id, the port is opened before the menu states are
		/// computed, and the timer handler is attached before the message loop can deliver a tick.
		/// </summary>
		protected override void OnInitialize(object sender, EventArgs e) {
            // Each block registers an id with the HartMasterService method that performs it, then
            // sets the text that CommandsExecutor shows in the progress window and in its
            // Abort/Retry/Ignore prompts. Commands[id] is read right after Register, so the entry
            // must exist under that id as soon as Register returns.
            hartCommandManager.Register(new HartCommand(0, new CommandInvoker(HartMasterService.Command0)));
            hartCommandManager.Commands[0].Description = "Read unique identifier";

            // Read commands such as 1, 2 and 3 get no argument object. WriteConfiguration calls
            // Diff only on entries that have one, and every id it checks with Diff is given an
            // argument object in this method.
            hartCommandManager.Register(new HartCommand(1, new CommandInvoker(HartMasterService.Command1)));
            hartCommandManager.Commands[1].Description = "Read primary variable";

            hartCommandManager.Register(new HartCommand(2, new CommandInvoker(HartMasterService.Command2)));
            hartCommandManager.Commands[2].Description = "Read current and percent of range";

            hartCommandManager.Register(new HartCommand(3, new CommandInvoker(HartMasterService.Command3)));
            hartCommandManager.Commands[3].Description = "Read current and four predefined dynamic variables";

            hartCommandManager.Register(new HartCommand(6, new CommandInvoker(HartMasterService.Command6)));
            hartCommandManager.Commands[6].Description = "Write polling address";
            // Write commands get an argument object of a specific type. The matching ReadView
            // method casts it back with as, so the type set here must match that cast, or the
            // ReadView method would get null.
            hartCommandManager.Commands[6].CommandArgs = new HartMasterService.HartCommand6Args();

            hartCommandManager.Register(new HartCommand(12, new CommandInvoker(HartMasterService.Command12)));
            hartCommandManager.Commands[12].Description = "Read message";
            
            hartCommandManager.Register(new HartCommand(13, new CommandInvoker(HartMasterService.Command13)));
            hartCommandManager.Commands[13].Description = "Read tag, descriptor and date";

            hartCommandManager.Register(new HartCommand(14, new CommandInvoker(HartMasterService.Command14)));
            hartCommandManager.Commands[14].Description = "Read PV sensor information";

            hartCommandManager.Register(new HartCommand(15, new CommandInvoker(HartMasterService.Command15)));
            hartCommandManager.Commands[15].Description = "Read output information";

            hartCommandManager.Register(new HartCommand(16, new CommandInvoker(HartMasterService.Command16)));
            hartCommandManager.Commands[16].Description = "Read final assembly number";

            hartCommandManager.Register(new HartCommand(17, new CommandInvoker(HartMasterService.Command17)));
            hartCommandManager.Commands[17].Description = "Write message";
            hartCommandManager.Commands[17].CommandArgs = new HartMasterService.HartCommand17Args();

            hartCommandManager.Register(new HartCommand(18, new CommandInvoker(HartMasterService.Command18)));
            hartCommandManager.Commands[18].Description = "Write tag, descriptor and date";
            hartCommandManager.Commands[18].CommandArgs = new HartMasterService.HartCommand18Args();

            hartCommandManager.Register(new HartCommand(19, new CommandInvoker(HartMasterService.Command19)));
            hartCommandManager.Commands[19].Description = "Write finaly assembly number";
            hartCommandManager.Commands[19].CommandArgs = new HartMasterService.HartCommand19Args();

            hartCommandManager.Register(new HartCommand(34, new CommandInvoker(HartMasterService.Command34)));
            hartCommandManager.Commands[34].Description = "Write damping value";
            hartCommandManager.Commands[34].CommandArgs = new HartMasterService.HartCommand34Args();

            hartCommandManager.Register(new HartCommand(35, new CommandInvoker(HartMasterService.Command35)));
            hartCommandManager.Commands[35].Description = "Write range values";
            hartCommandManager.Commands[35].CommandArgs = new HartMasterService.HartCommand35Args();

            hartCommandManager.Register(new HartCommand(36, new CommandInvoker(HartMasterService.Command36)));
            hartCommandManager.Commands[36].Description = "Set upper range value (=push SPAN button)";

            hartCommandManager.Register(new HartCommand(37, new CommandInvoker(HartMasterService.Command37)));
            hartCommandManager.Commands[37].Description = "Set lower range value (=push ZERO button)";

            hartCommandManager.Register(new HartCommand(38, new CommandInvoker(HartMasterService.Command38)));
            hartCommandManager.Commands[38].Description = "Reset Configuration Changed Flag";

            hartCommandManager.Register(new HartCommand(40, new CommandInvoker(HartMasterService.Command40)));
            hartCommandManager.Commands[40].Description = "Set Current Fixed Mode";
            hartCommandManager.Commands[40].CommandArgs = new HartMasterService.HartCommand40Args();

            hartCommandManager.Register(new HartCommand(42, new CommandInvoker(HartMasterService.Command42)));
            hartCommandManager.Commands[42].Description = "Perform master reset";
            
            hartCommandManager.Register(new HartCommand(44, new CommandInvoker(HartMasterService.Command44)));
            hartCommandManager.Commands[44].Description = "Write PV units";
            hartCommandManager.Commands[44].CommandArgs = new HartMasterService.HartCommand44Args();

            hartCommandManager.Register(new HartCommand(45, new CommandInvoker(HartMasterService.Command45)));
            hartCommandManager.Commands[45].Description = "Trim DAC Zero";
            // Entries 45 and 46 each get their own TrimDACArgs instance, so setting the current
            // for a zero trim does not change the value stored for a gain trim.
            hartCommandManager.Commands[45].CommandArgs = new HartMasterService.TrimDACArgs();

            hartCommandManager.Register(new HartCommand(46, new CommandInvoker(HartMasterService.Command46)));
            hartCommandManager.Commands[46].Description = "Trim DAC Gain";
            hartCommandManager.Commands[46].CommandArgs = new HartMasterService.TrimDACArgs();

            hartCommandManager.Register(new HartCommand(47, new CommandInvoker(HartMasterService.Command47)));
            hartCommandManager.Commands[47].Description = "Write Transfer function code";
            hartCommandManager.Commands[47].CommandArgs = new HartMasterService.HartCommand47Args();

            hartCommandManager.Register(new HartCommand(48, new CommandInvoker(HartMasterService.Command48)));
            hartCommandManager.Commands[48].Description = "Read additional transmitter status";

            hartCommandManager.Register(new HartCommand(49, new CommandInvoker(HartMasterService.Command49)));
            hartCommandManager.Commands[49].Description = "Write PV sensor serial number";
            hartCommandManager.Commands[49].CommandArgs = new HartMasterService.HartCommand49Args();

            hartCommandManager.Register(new HartCommand(59, new CommandInvoker(HartMasterService.Command59)));
            hartCommandManager.Commands[59].Description = "Write number of preambles";
            hartCommandManager.Commands[59].CommandArgs = new HartMasterService.HartCommand59Args();

            hartCommandManager.Register(new HartCommand(132, new CommandInvoker(HartMasterService.Command132)));
            hartCommandManager.Commands[132].Description = "Write LCD Configuration";
            hartCommandManager.Commands[132].CommandArgs = new HartMasterService.HartCommand132Args();

            hartCommandManager.Register(new HartCommand(133, new CommandInvoker(HartMasterService.Command133)));
            hartCommandManager.Commands[133].Description = "Read LCD Configuration";

            hartCommandManager.Register(new HartCommand(138, new CommandInvoker(HartMasterService.Command138)));
            hartCommandManager.Commands[138].Description = "Return to factory settings";
            hartCommandManager.Commands[138].CommandArgs = new HartMasterService.HartCommand138Args();

            hartCommandManager.Register(new HartCommand(139, new CommandInvoker(HartMasterService.Command139)));
            hartCommandManager.Commands[139].Description = "Read current configuration";

            hartCommandManager.Register(new HartCommand(140, new CommandInvoker(HartMasterService.Command140)));
            hartCommandManager.Commands[140].Description = "Write current configuration";
            hartCommandManager.Commands[140].CommandArgs = new HartMasterService.HartCommand140Args();


            hartCommandManager.Register(new HartCommand(143, new CommandInvoker(HartMasterService.Command143)));
            hartCommandManager.Commands[143].Description = "Read bias, wire comp., ext. CJC";

            hartCommandManager.Register(new HartCommand(144, new CommandInvoker(HartMasterService.Command144)));
            hartCommandManager.Commands[144].Description = "Write bias, wire comp., ext. CJC";
            hartCommandManager.Commands[144].CommandArgs = new HartMasterService.HartCommand144Args();

            hartCommandManager.Register(new HartCommand(145, new CommandInvoker(HartMasterService.Command145)));
            hartCommandManager.Commands[145].Description = "Read range, sensor connection, CJC type";

            hartCommandManager.Register(new HartCommand(146, new CommandInvoker(HartMasterService.Command146)));
            hartCommandManager.Commands[146].Description = "Write range, sensor connection, CJC type";
            hartCommandManager.Commands[146].CommandArgs = new HartMasterService.HartCommand146Args();

            hartCommandManager.Register(new HartCommand(148, new CommandInvoker(HartMasterService.Command148)));
            hartCommandManager.Commands[148].Description = "Read User Output Linearyzation Table Info";
            // These registered entries for 148 and 149 are not the ones used for table points.
            // Command148Read, Command149Read and the table write builders create fresh HartCommand
            // objects with their own UserTablesCommandsArgs.
            hartCommandManager.Commands[148].CommandArgs = new HartMasterService.UserTablesCommandsArgs();

            hartCommandManager.Register(new HartCommand(149, new CommandInvoker(HartMasterService.Command149)));
            hartCommandManager.Commands[149].Description = "Read User Sensor Linearyzation Table Info";
            hartCommandManager.Commands[149].CommandArgs = new HartMasterService.UserTablesCommandsArgs();

            hartCommandManager.Register(new HartCommand(150, new CommandInvoker(HartMasterService.Command150)));
            hartCommandManager.Commands[150].Description = "Read transducer temperature limits";

            hartCommandManager.Register(new HartCommand(151, new CommandInvoker(HartMasterService.Command151)));
            hartCommandManager.Commands[151].Description = "Read Transducer Mod";

            hartCommandManager.Register(new HartCommand(152, new CommandInvoker(HartMasterService.Command152)));
            hartCommandManager.Commands[152].Description = "Read active config bank";

            hartCommandManager.Register(new HartCommand(153, new CommandInvoker(HartMasterService.Command153)));
            hartCommandManager.Commands[153].Description = "Read head sensor limits";

            hartCommandManager.Register(new HartCommand(154, new CommandInvoker(HartMasterService.Command154)));
            hartCommandManager.Commands[154].Description = "Write head sensor limits";
            hartCommandManager.Commands[154].CommandArgs = new HartMasterService.HartCommand154Args();
            
            hartCommandManager.Register(new HartCommand(198, new CommandInvoker(HartMasterService.Command198)));
            hartCommandManager.Commands[198].Description = "Write Transducer Mod";
            hartCommandManager.Commands[198].CommandArgs = new HartMasterService.HartCommand198Args();

            hartCommandManager.Register(new HartCommand(199, new CommandInvoker(HartMasterService.Command199)));
            hartCommandManager.Commands[199].Description = "Write Device ID";
            hartCommandManager.Commands[199].CommandArgs = new HartMasterService.HartCommand199Args();

            hartCommandManager.Register(new HartCommand(201, new CommandInvoker(HartMasterService.Command201)));
            hartCommandManager.Commands[201].Description = "Write compensation parameters";
            hartCommandManager.Commands[201].CommandArgs = new HartMasterService.HartCommand201Args();

            // The id 2012 is a second registration of Command201 with separate arguments. A write
            // subcommand on 201 and a read subcommand on 2012 can then be queued in the same run,
            // as in CompensationStart.
            hartCommandManager.Register(new HartCommand(2012, new CommandInvoker(HartMasterService.Command201)));
            hartCommandManager.Commands[2012].Description = "Read compensation parameters";
            hartCommandManager.Commands[2012].CommandArgs = new HartMasterService.HartCommand201Args();

            hartCommandManager.Register(new HartCommand(202, new CommandInvoker(HartMasterService.Command202)));
            hartCommandManager.Commands[202].Description = "Calibrate input zero";
            // Each calibration id (202, 203, 220 to 223) owns a separate InputCalibrationArgs, so
            // the handlers can fill one without disturbing the others.
            hartCommandManager.Commands[202].CommandArgs = new HartMasterService.InputCalibrationArgs();

            hartCommandManager.Register(new HartCommand(203, new CommandInvoker(HartMasterService.Command203)));
            hartCommandManager.Commands[203].Description = "Calibrate input gain";
            hartCommandManager.Commands[203].CommandArgs = new HartMasterService.InputCalibrationArgs();

            hartCommandManager.Register(new HartCommand(204, new CommandInvoker(HartMasterService.Command204)));
            hartCommandManager.Commands[204].Description = "Write DAC compensation poly coeficients";
            hartCommandManager.Commands[204].CommandArgs = new HartMasterService.HartCommand204Args();

            hartCommandManager.Register(new HartCommand(205, new CommandInvoker(HartMasterService.Command205)));
            hartCommandManager.Commands[205].Description = "Write DAC calibration coeficients";
            hartCommandManager.Commands[205].CommandArgs = new HartMasterService.HartCommand205Args();

            hartCommandManager.Register(new HartCommand(206, new CommandInvoker(HartMasterService.Command206)));
            hartCommandManager.Commands[206].Description = "Write Temperature CPU calibration coeficients";
            hartCommandManager.Commands[206].CommandArgs = new HartMasterService.HartCommand206Args();

            hartCommandManager.Register(new HartCommand(207, new CommandInvoker(HartMasterService.Command207)));
            hartCommandManager.Commands[207].Description = "Write transducer temperature limits";
            hartCommandManager.Commands[207].CommandArgs = new HartMasterService.HartCommand207Args();

            hartCommandManager.Register(new HartCommand(208, new CommandInvoker(HartMasterService.Command208)));
            hartCommandManager.Commands[208].Description = "Read DAC compensation poly coeficients";

            hartCommandManager.Register(new HartCommand(209, new CommandInvoker(HartMasterService.Command209)));
            hartCommandManager.Commands[209].Description = "Read DAC calibration coeficients";

            hartCommandManager.Register(new HartCommand(210, new CommandInvoker(HartMasterService.Command210)));
            hartCommandManager.Commands[210].Description = "Set current configuration as Default";

            hartCommandManager.Register(new HartCommand(211, new CommandInvoker(HartMasterService.Command211)));
            hartCommandManager.Commands[211].Description = "Read CPU Temperature calibration coeficients";

            hartCommandManager.Register(new HartCommand(212, new CommandInvoker(HartMasterService.Command212)));
            hartCommandManager.Commands[212].Description = "Read Filter threshold value";

            hartCommandManager.Register(new HartCommand(213, new CommandInvoker(HartMasterService.Command213)));
            hartCommandManager.Commands[213].Description = "Write Filter threshold value";
            hartCommandManager.Commands[213].CommandArgs = new HartMasterService.HartCommand213Args();

            hartCommandManager.Register(new HartCommand(214, new CommandInvoker(HartMasterService.Command214)));
            hartCommandManager.Commands[214].Description = "Read Filter configuration";

            hartCommandManager.Register(new HartCommand(215, new CommandInvoker(HartMasterService.Command215)));
            hartCommandManager.Commands[215].Description = "Write Filter configuration";
            hartCommandManager.Commands[215].CommandArgs = new HartMasterService.HartCommand215Args();

            hartCommandManager.Register(new HartCommand(216, new CommandInvoker(HartMasterService.Command216)));
            hartCommandManager.Commands[216].Description = "Write SV1 calibration coeficients";
            hartCommandManager.Commands[216].CommandArgs = new HartMasterService.HartCommand216Args();

            hartCommandManager.Register(new HartCommand(217, new CommandInvoker(HartMasterService.Command217)));
            hartCommandManager.Commands[217].Description = "Write SV2 calibration coeficients";
            hartCommandManager.Commands[217].CommandArgs = new HartMasterService.HartCommand217Args();

            hartCommandManager.Register(new HartCommand(218, new CommandInvoker(HartMasterService.Command218)));
            hartCommandManager.Commands[218].Description = "Read SV1 calibration coeficients";

            hartCommandManager.Register(new HartCommand(219, new CommandInvoker(HartMasterService.Command219)));
            hartCommandManager.Commands[219].Description = "Read SV2 calibration coeficients";

            hartCommandManager.Register(new HartCommand(220, new CommandInvoker(HartMasterService.Command220)));
            hartCommandManager.Commands[220].Description = "Calibrate SV1 zero";
            hartCommandManager.Commands[220].CommandArgs = new HartMasterService.InputCalibrationArgs();

            hartCommandManager.Register(new HartCommand(221, new CommandInvoker(HartMasterService.Command221)));
            hartCommandManager.Commands[221].Description = "Calibrate SV1 gain";
            hartCommandManager.Commands[221].CommandArgs = new HartMasterService.InputCalibrationArgs();

            hartCommandManager.Register(new HartCommand(222, new CommandInvoker(HartMasterService.Command222)));
            hartCommandManager.Commands[222].Description = "Calibrate SV2 zero";
            hartCommandManager.Commands[222].CommandArgs = new HartMasterService.InputCalibrationArgs();

            hartCommandManager.Register(new HartCommand(223, new CommandInvoker(HartMasterService.Command223)));
            hartCommandManager.Commands[223].Description = "Calibrate SV2 gain";
            hartCommandManager.Commands[223].CommandArgs = new HartMasterService.InputCalibrationArgs();

            hartCommandManager.Register(new HartCommand(239, new CommandInvoker(HartMasterService.Command239)));
            hartCommandManager.Commands[239].Description = "Verification head sync";
            // 239 and 241 share the same bank rule. Command241, Command239 and Command149Write all
            // set Bank on these two argument objects right before use.
            hartCommandManager.Commands[239].CommandArgs = new HartMasterService.HartCommand239Args();

            hartCommandManager.Register(new HartCommand(240, new CommandInvoker(HartMasterService.Command240)));
            hartCommandManager.Commands[240].Description = "Set active config bank";
            hartCommandManager.Commands[240].CommandArgs = new HartMasterService.HartCommand240Args();

            hartCommandManager.Register(new HartCommand(241, new CommandInvoker(HartMasterService.Command241)));
            hartCommandManager.Commands[241].Description = "Head sync";
            hartCommandManager.Commands[241].CommandArgs = new HartMasterService.HartCommand241Args();

            hartCommandManager.Register(new HartCommand(242, new CommandInvoker(HartMasterService.Command242)));
            hartCommandManager.Commands[242].Description = "Write user unit configuration";
            hartCommandManager.Commands[242].CommandArgs = new HartMasterService.HartCommand242Args();

            hartCommandManager.Register(new HartCommand(243, new CommandInvoker(HartMasterService.Command243)));
            hartCommandManager.Commands[243].Description = "Read user unit configuration";

            hartCommandManager.Register(new HartCommand(244, new CommandInvoker(HartMasterService.Command244)));
            hartCommandManager.Commands[244].Description = "Read Revisions";

            hartCommandManager.Register(new HartCommand(245, new CommandInvoker(HartMasterService.Command245)));
            hartCommandManager.Commands[245].Description = "Setup DCO";

            hartCommandManager.Register(new HartCommand(246, new CommandInvoker(HartMasterService.Command246)));
            hartCommandManager.Commands[246].Description = "Change Customer security code";
            hartCommandManager.Commands[246].CommandArgs = new HartMasterService.HartCommand246Args();

            hartCommandManager.Register(new HartCommand(247, new CommandInvoker(HartMasterService.Command247)));
            hartCommandManager.Commands[247].Description = "Set Write protect code";
            hartCommandManager.Commands[247].CommandArgs = new HartMasterService.HartCommand247Args();

            hartCommandManager.Register(new HartCommand(249, new CommandInvoker(HartMasterService.Command249)));
            hartCommandManager.Commands[249].Description = "Read Input Block";

            hartCommandManager.Register(new HartCommand(250, new CommandInvoker(HartMasterService.Command250)));
            hartCommandManager.Commands[250].Description = "Read Calibration Block";

            hartCommandManager.Register(new HartCommand(251, new CommandInvoker(HartMasterService.Command251)));
            hartCommandManager.Commands[251].Description = "Read CJC Block";

            hartCommandManager.Register(new HartCommand(252, new CommandInvoker(HartMasterService.Command252)));
            hartCommandManager.Commands[252].Description = "Read Linearyzation Block";

            hartCommandManager.Register(new HartCommand(253, new CommandInvoker(HartMasterService.Command253)));
            hartCommandManager.Commands[253].Description = "Read Arithmetics Block";

            hartCommandManager.Register(new HartCommand(254, new CommandInvoker(HartMasterService.Command254)));
            hartCommandManager.Commands[254].Description = "Read Output Block";

            hartCommandManager.Register(new HartCommand(255, new CommandInvoker(HartMasterService.Command255)));
            hartCommandManager.Commands[255].Description = "Read Compensation Block";

            // The id -1 is a pseudo command that runs DelayCommand. It is placed after mode
            // changes in sequences such as Command241 and Command149Write.
            hartCommandManager.Register(new HartCommand(-1, new CommandInvoker(HartMasterService.DelayCommand)));
            hartCommandManager.Commands[-1].Description = "Wait...";

            // The entries 1981 and 1982 both run Command198, each with its own preset argument
            // object. A sequence can therefore switch ModPrzetwornika to a temporary value and
            // later restore it through entry 198 without one argument overwriting the other.
            // Handlers that use Commands[1981] or Commands[1982] depend on these entries, and they
            // exist only when one of the registration levels holds.
            if(Registered_Full || Registered_Level_1) {
                hartCommandManager.Register(new HartCommand(1981, new CommandInvoker(HartMasterService.Command198)));
                hartCommandManager.Commands[1981].Description = "Write Transducer Mod";
                hartCommandManager.Commands[1981].CommandArgs = new HartMasterService.HartCommand198Args();
                (hartCommandManager.Commands[1981].CommandArgs as HartMasterService.HartCommand198Args).ModPrzetwornika = 1;

                hartCommandManager.Register(new HartCommand(1982, new CommandInvoker(HartMasterService.Command198)));
                hartCommandManager.Commands[1982].Description = "Write Transducer Mod";
                hartCommandManager.Commands[1982].CommandArgs = new HartMasterService.HartCommand198Args();
                (hartCommandManager.Commands[1982].CommandArgs as HartMasterService.HartCommand198Args).ModPrzetwornika = 254;
            }

            // An empty port setting skips opening the port. A failure to open is shown to the user
            // and initialisation continues without an open port.
            if (MPT3Configurator.Properties.Settings.Default.CommunicationPort != string.Empty) {
                try {
                    // The saved port name and flow-control flag are copied to the view only after
                    // OpenPort returns. If it throws, the view keeps its previous port text, so it
                    // does not show a port that failed to open.
                    HartMasterService.OpenPort(MPT3Configurator.Properties.Settings.Default.CommunicationPort, MPT3Configurator.Properties.Settings.Default.SoftwareFlowControl);
                    view.SerialPort = MPT3Configurator.Properties.Settings.Default.CommunicationPort;
                    view.SerialPortSoftwareFlowControl = MPT3Configurator.Properties.Settings.Default.SoftwareFlowControl;
                } catch (Exception exc) {
                    view.ShowException(exc.Message, exc.Source);
                }
            }
            // The interval is set after Enabled, but the first tick comes only after the message
            // loop runs, so it uses the 1000 ms interval.
            timer.Enabled = Registered_Full;
            timer.Interval = 1000;
            // The tick handler is attached only once, here. Besides this start-up setting,
            // Command249 also sets Enabled to true each time it finishes.
            timer.Tick += new EventHandler(timer_Tick);
            // Menu states are computed from the port state just reached. SetView133 then copies
            // the LCD settings held in the cached device to the view.
            SetCommandsVisibility();
            SetView133();
        }

        /// <summary>
        /// Filters exist only on MPT2 hardware with major revision 1 and software revision 5 or
        /// later, or with major revision 2. The major revision is the upper bits of
        /// HardwareRevision, so 0x0D (13) gives 13 &gt;&gt; 3 = 1.
        /// </summary>
        bool FiltersImplemented {
            get {
                // Because && binds tighter than ||, this reads as IsMPT2 && ((major 1 && software
                // >= 5) || major 2). Example: hardware 0x0D with software 4 gives false, and
                // hardware 0x10 (16 >> 3 = 2) gives true with any software revision.
                return IsMPT2 && (HartMasterService.Device.HardwareRevision >> 3 == 1 && HartMasterService.Device.SoftwareRevision >= 5 || HartMasterService.Device.HardwareRevision >> 3 == 2);
            }
        }

        /// <summary>
        /// Copies the identity data cached by command 0 to the view and derives the
        /// device-dependent switches: filters, LCD, input and serial-number editing, and the device
        /// type shown to the user.
        /// </summary>
        private void SetView0() {
            MPT2Device device = HartMasterService.Device;
            view.ManufacturerDeviceTypeCode = device.ManufacturerDeviceTypeCode.ToString();
            // The raw manufacturer code is passed through ManufacturerIds.Name, so the view
            // receives the result of that lookup and not the number itself.
            view.ManufacturerIdCode = CommonHartCmd.UniversalCommands.ManufacturerIds.Name(device.ManufacturerIdentificationCode);
            view.NumberOfPreambles = device.NumberOfPreambles.ToString();
            view.UniversalCommandRevision = device.UniversalCommandRevision.ToString();
            view.TransmitterSpecificCmdRev = device.TransmitterSpecificCmdRevision.ToString();
            view.SoftwareRevision = device.SoftwareRevision.ToString();
            // The revision is shown as upper bits dot lower three bits. Example: 0x0D gives "1.5".
            view.HardwareRevision = (device.HardwareRevision >> 3).ToString() + "." + (device.HardwareRevision & 0x07).ToString();
            view.DeviceFunctionFlags = device.DeviceFunctionFlags.ToString();
            view.DeviceIdNumer = device.DeviceIdNumber.ToString();
            view.PollingAddress = device.PollingAddress.ToString();
            view.DigitalFiltersEnabled = FiltersImplemented;
            view.LCD_Enabled = IsMPT3;
            // Input and sensor-serial editing depends on the same condition that
            // WriteConfiguration uses around ReadView49 and the writes 49, 144 and 146: an MPT2
            // type code or either registration level.
            view.InputEnabled = IsMPT2 || Registered_Full || Registered_Level_1;
            view.SensorSerialNumberEnabled = IsMPT2 || Registered_Full || Registered_Level_1;
            // The type code is tested once per branch: 122 gives MPT2, 121 gives MPT3, and
            // anything else gives Unknown.
            if(IsMPT2)
                view.DeviceType = DeviceType.MPT2;
            else
                if(IsMPT3)
                view.DeviceType = DeviceType.MPT3;
            else
                view.DeviceType = DeviceType.Unknown;
        }
        /// <summary>
        /// The cached PV unit is written to both the editable units code and the display unit, so
        /// the two fields always match after a read of command 1.
        /// </summary>
        private void SetView1() {
            MPT2Device device = HartMasterService.Device;
            view.PrimaryVariable = device.PrimaryVariable;
            view.PVUnitsCode = device.PVUnitsCode;
            view.PVUnit = device.PVUnitsCode;
        }
        /// <summary>
        /// Both values use the format "0.00" under the current culture. Example: a current of 4.5
        /// is shown as "4.50".
        /// </summary>
        private void SetView2() {
            MPT2Device device = HartMasterService.Device;
            view.Current = device.Current.ToString("0.00");
            view.PercentOfRange = device.PercentOfRange.ToString("0.00");
        }
        /// <summary>
        /// Fills the current and all four dynamic variables with their units. Command 3 alone does
        /// not refresh percent of range, which stays as command 2 last left it.
        /// </summary>
        private void SetView3() {
            MPT2Device device = HartMasterService.Device;
            view.Current = device.Current.ToString("0.00");
            view.PrimaryVariable = device.PrimaryVariable;
            view.PVUnit = device.PVUnitsCode;
            view.SVUnit = device.SVUnitsCode;
            view.SecondVariable = device.SecondVariable;
            view.TVUnit = device.TVUnitsCode;
            view.ThirdVariable = device.ThirdVariable;
            view.FVUnit = device.FVUnitsCode;
            view.FourthVariable = device.FourthVariable;
        }
        private void ReadView6() {
            HartMasterService.HartCommand6Args args = hartCommandManager.Commands[6].CommandArgs as HartMasterService.HartCommand6Args;
            // byte.Parse throws on text that is not a number from 0 to 255. WriteConfiguration
            // calls this first and shows the error, so bad text stops the whole write before
            // anything is sent.
            args.PoolingAddress = byte.Parse(view.PollingAddress);
        }
        /// <summary>
        /// A null message shows an empty box. Trailing padding spaces, such as the ones ReadView17
        /// adds before writing, are trimmed for display.
        /// </summary>
        private void SetView12() {
            MPT2Device device = HartMasterService.Device;
            view.DeviceMessage = device.Message == null ? "" : device.Message.ToString().TrimEnd();
        }
        /// <summary>
        /// Tag and descriptor get the same null and trailing-space handling as the message. The
        /// date is passed to the view unchanged.
        /// </summary>
        private void SetView13() {
            MPT2Device device = HartMasterService.Device;
            view.DeviceTag = device.Tag == null ? "" : device.Tag.ToString().TrimEnd();
            view.DeviceDescriptor = device.Descriptor == null ? "" : device.Descriptor.ToString().TrimEnd();
            view.Date = device.Date;
        }
        private void SetView14() {
            MPT2Device device = HartMasterService.Device;
            view.SensorSerialNumber = device.SensorSerialNumber.ToString();
            view.UpperSensorLimit = device.UpperSensorLimit;
            view.LowerSensorLimit = device.LowerSensorLimit;
            view.MinimumSpan = device.MinimumSpan;
            view.SensorLimitUnitsCode = device.SensorLimitUnitsCode;
        }
        /// <summary>
        /// The range unit shown next to the range values is the PV units code. ReadView35 sends
        /// that field back as the unit of a range write.
        /// </summary>
        private void SetView15() {
            MPT2Device device = HartMasterService.Device;
            view.AlarmSelectCode = device.AlarmSelectCode.ToString();
            view.TransferFunctionCode = device.TransferFunctionCode;
            view.PVUnitsCode = device.PVUnitsCode;
            view.UpperRangeValue = device.UpperRangeValue;
            view.LowerRangeValue = device.LowerRangeValue;
            view.RangeValuesUnit = device.PVUnitsCode;
            // The format "0.##" drops unneeded decimals. Example: 2.5 shows as "2.5" and 2.0 shows
            // as "2".
            view.DampingValue = device.DampingValue.ToString("0.##");
            view.WriteProtectCode = device.WriteProtectCode;
            view.PrivateLabelDistributorCode = device.PrivateLabelDistributorCode.ToString();
        }
        private void SetView16() {
            MPT2Device device = HartMasterService.Device;
            view.FinalAssemblyNumber = device.FinalAssemblyNumber.ToString();
        }
        private void ReadView17() {
            // The message is padded to 32 characters, then cut to 32 and upper-cased before it is
            // packed as packed ASCII. Longer text is cut off.
            string message = view.DeviceMessage;
            // Example: "tank 1" has 6 characters, so 26 spaces are added to reach 32, and the text
            // becomes "TANK 1" followed by 26 spaces.
            if(message.Length < 32)
                message += new string(' ', 32 - message.Length);
            HartMasterService.HartCommand17Args args = hartCommandManager.Commands[17].CommandArgs as HartMasterService.HartCommand17Args;
            args.Message = new PackedAscii((message.Substring(0, 32)).ToUpper());
        }
        private void ReadView18() {
            HartMasterService.HartCommand18Args args = hartCommandManager.Commands[18].CommandArgs as HartMasterService.HartCommand18Args;
            string tag = view.DeviceTag;
            // Padding by a full 8 or 16 spaces always leaves at least the needed length, so
            // Substring cannot throw. Longer text is cut to 8 or 16 characters.
            if(tag.Length < 8)
                tag += new string(' ', 8);
            // Example: the tag "ab" becomes "ab" plus 8 spaces (10 characters), and Substring
            // keeps the first 8, giving "AB" and six spaces.
            args.Tag = new PackedAscii(tag.Substring(0, 8).ToUpper());
            string descriptor = view.DeviceDescriptor;
            if(descriptor.Length < 16)
                descriptor += new string(' ', 16);
            args.Descriptor = new PackedAscii(descriptor.Substring(0, 16).ToUpper());
            // The date is taken from the view as it is, with no padding or conversion.
            args.Date = view.Date;
        }
        /// <summary>
        /// Text that String2Int cannot parse becomes 0, so an empty or invalid box writes a final
        /// assembly number of 0.
        /// </summary>
        private void ReadView19() {
            HartMasterService.HartCommand19Args args = hartCommandManager.Commands[19].CommandArgs as HartMasterService.HartCommand19Args;
            // A negative entry wraps when cast to uint. Example: -1 becomes 4294967295.
            args.FinalAssemblyNumber = (uint)String2Int(view.FinalAssemblyNumber);
        }
        private void ReadView34() {
            HartMasterService.HartCommand34Args args = hartCommandManager.Commands[34].CommandArgs as HartMasterService.HartCommand34Args;
            // A damping value that does not parse is written as 0 rather than stopping the write.
            args.DampingValue = String2Float(view.DampingValue);
        }
        /// <summary>
        /// Range values and unit come straight from typed view properties, so no parsing happens
        /// here.
        /// </summary>
        private void ReadView35() {
            HartMasterService.HartCommand35Args args = hartCommandManager.Commands[35].CommandArgs as HartMasterService.HartCommand35Args;
            args.UpperRangeValue = view.UpperRangeValue;
            args.LowerRangeValue = view.LowerRangeValue;
            args.Unit = view.RangeValuesUnit;
        }
        private void ReadView44() {
            HartMasterService.HartCommand44Args args = hartCommandManager.Commands[44].CommandArgs as HartMasterService.HartCommand44Args;
            // WriteConfiguration later calls Diff on this argument against the cached device to
            // decide whether 44 must be sent.
            args.Unit = view.PVUnitsCode;
        }
        private void ReadView47() {
            HartMasterService.HartCommand47Args args = hartCommandManager.Commands[47].CommandArgs as HartMasterService.HartCommand47Args;
            args.TransferFunction = view.TransferFunctionCode;
        }
        /// <summary>
        /// Copies the extended status words and the per-block status from the cached device. The
        /// boolean OK flags drive indicator colours, and the status names are shown as text.
        /// </summary>
        private void SetView48() {
            MPT2Device device = HartMasterService.Device;

            // Both status words are narrowed to ushort for the view.
            view.SSMod = (ushort)device.SSMod;
            view.GenFlags = (ushort)device.GenFlags;
            view.PrimaryVariableOK = device.PVds33Status == ds33Status.Ok;
            view.SecondVariableOK = device.SV1ds33Status == ds33Status.Ok;
            view.ThirdVariableOK = device.SV2ds33Status == ds33Status.Ok;
            view.CurrentOK = device.Ids33Status == ds33Status.Ok;
            // Percent of range has no status of its own, so its OK flag follows the PV status.
            view.PercentOfRangeOK = device.PVds33Status == ds33Status.Ok;

            view.PVds33Status = device.PVds33Status.ToString();
            view.SV1ds33Status = device.SV1ds33Status.ToString();
            view.SV2ds33Status = device.SV2ds33Status.ToString();
            view.Ids33Status = device.Ids33Status.ToString();
            view.CompensationBlockCh1ds33Status = device.CompensationBlockCh1ds33Status.ToString();
            view.CompensationBlockCh2ds33Status = device.CompensationBlockCh2ds33Status.ToString();
            view.InputBlockCh1ds33Status = device.InputBlockCh1ds33Status.ToString();
            view.InputBlockCh2ds33Status = device.InputBlockCh2ds33Status.ToString();
            view.InputBlockCJds33Status = device.InputBlockCJds33Status.ToString();
            view.CJCompensationBlockCh1ds33Status = device.CJCompensationBlockCh1ds33Status.ToString();
            view.CJCompensationBlockCh2ds33Status = device.CJCompensationBlockCh2ds33Status.ToString();
        }
        private void ReadView49() {
            HartMasterService.HartCommand49Args args = hartCommandManager.Commands[49].CommandArgs as HartMasterService.HartCommand49Args;
            // An unparsable serial number becomes 0 before it is written.
            args.SensorSerialNumber = String2Int(view.SensorSerialNumber);
        }
        private void ReadView59() {
            HartMasterService.HartCommand59Args args = hartCommandManager.Commands[59].CommandArgs as HartMasterService.HartCommand59Args;
            // The cast keeps only the low byte. Example: 300 becomes 44.
            args.NumberOfPreambles = (byte)String2Int(view.NumberOfPreambles);
        }
        /// <summary>
        /// Shows the current mode, the alarm mask and the custom alarm current read by command 139.
        /// ReadView140 sends these back for command 140.
        /// </summary>
        private void SetView139() {
            MPT2Device device = HartMasterService.Device;
            view.Imode = device.IMode;
            view.AlarmMask = device.AlarmMask;
            view.AlarmCurrentCustom = device.CustomAlarmCurrent.ToString();
        }
        private void ReadView132() {
            HartMasterService.HartCommand132Args args = hartCommandManager.Commands[132].CommandArgs as HartMasterService.HartCommand132Args;
            // Called by WriteConfiguration only for MPT3 devices. The five LCD fields are copied
            // as typed values.
            args.LcdLocalControl = view.LcdLocalControl;
            args.LcdMeterConfiguration = view.LcdMeterConfiguration;
            args.LcdMeterDisplayDecimalPoint = view.LcdMeterDisplayDecimalPoint;
            args.LcdMeterDisplayMode = view.LcdMeterDisplayMode;
            args.LcdMeterDisplayVariable = view.LcdMeterDisplayVariable;
        }

        private void SetView133() {
            MPT3HartCmd.MPT3Device device = HartMasterService.Device;
            view.LcdLocalControl = device.LcdLocalControl;
            view.LcdMeterConfiguration = device.LcdMeterConfiguration;
            view.LcdMeterDisplayDecimalPoint = device.LcdMeterDisplayDecimalPoint;
            view.LcdMeterDisplayMode = device.LcdMeterDisplayMode;
            view.LcdMeterDisplayVariable = device.LcdMeterDisplayVariable;
        }

        private void ReadView140() {
            HartMasterService.HartCommand140Args args = hartCommandManager.Commands[140].CommandArgs as HartMasterService.HartCommand140Args;
            args.IMode = view.Imode;
            args.AlarmMask = view.AlarmMask;
            // A custom alarm current that does not parse is sent as 0.
            args.AlarmCurrent = String2Float(view.AlarmCurrentCustom);
            // The high and low current limits are always sent as 21 and 3.9, whatever the view
            // shows.
            args.HighCurrent = 21;
            args.LowCurrent = 3.9f;
        }
        /// <summary>
        /// Copies the bias, wire compensation and external cold-junction values with their units,
        /// as cached by command 143.
        /// </summary>
        private void SetView143() {
            MPT2Device device = HartMasterService.Device;
            view.Bias0 = device.BiasChan0;
            view.Bias1 = device.BiasChan1;
            view.BiasUnit = device.BiasUnit;
            view.WireResComp0 = device.WireResComp0;
            view.WireResComp1 = device.WireResComp1;
            view.ExternalCJC = device.ExternalRJValue;
            view.ExternalCJCUnit = device.ExternalRJUnit;
        }
        /// <summary>
        /// The mirror of SetView143. The same seven fields go into the argument object for command
        /// 144.
        /// </summary>
        private void ReadView144() {
            HartMasterService.HartCommand144Args args = hartCommandManager.Commands[144].CommandArgs as HartMasterService.HartCommand144Args;
            args.Bias0 = view.Bias0;
            args.Bias1 = view.Bias1;
            args.BiasUnit = view.BiasUnit;
            args.WireResComp0 = view.WireResComp0;
            args.WireResComp1 = view.WireResComp1;
            args.ExternalCJC = view.ExternalCJC;
            args.ExternalCJCUnit = view.ExternalCJCUnit;
        }
        /// <summary>
        /// The five sensor settings cached by command 145 are shown, and ReadView146 sends them
        /// back for command 146.
        /// </summary>
        private void SetView145() {
            MPT2Device device = HartMasterService.Device;
            view.InputRange = device.InputRange;
            view.SensorType = device.SensorType;
            view.SensorConnection = device.SensorConnection;
            view.RJType = device.RJType;
            view.SensorMeasType = device.SensorMeasType;
        }
        private void ReadView146() {
            HartMasterService.HartCommand146Args args = hartCommandManager.Commands[146].CommandArgs as HartMasterService.HartCommand146Args;
            args.InputRange = view.InputRange;
            args.SensorConnection = view.SensorConnection;
            args.MeasureType = view.SensorMeasType;
            args.RJType = view.RJType;
            args.SensorType = view.SensorType;
        }
        /// <summary>
        /// The limits are shown as plain numbers. The unit is shown as the enum description text,
        /// not the enum name.
        /// </summary>
        private void SetView150() {
            MPT2Device device = HartMasterService.Device;
            view.LowTempLimit = device.LowTempLimit.ToString();
            view.HighTempLimit = device.HighTempLimit.ToString();
            view.TempLimitUnit = C.Enum.GetDescription(device.TempLimitUnit);
        }
        /// <summary>
        /// The mode is shown as two hex digits. Example: 254 gives "FE" and 1 gives "01", and
        /// ReadView198 parses the text back as hex.
        /// </summary>
        private void SetView151() {
            MPT2Device device = HartMasterService.Device;
            view.ModPrzetwornika = device.ModPrzetwornika.ToString("X2");
        }
        private void SetView152() {
            MPT3HartCmd.MPT3Device device = HartMasterService.Device;
            // The active bank is shown as cached by command 152, and ReadView240 sends the edited
            // value for command 240.
            view.ActiveConfigBank = device.Eep_ConfigBank;
        }
        private void SetView153() {
            MPT3HartCmd.MPT3Device device = HartMasterService.Device;
            // Both limits use "0.00". ReadView154 parses them back with String2Float, so bad text
            // becomes 0.
            view.UpperHeadSensorLimit = device.UpperHeadSensorLimit.ToString("0.00");
            view.LowerHeadSensorLimit = device.LowerHeadSensorLimit.ToString("0.00");
        }
        private void ReadView154() {
            MPT3HartCmd.MPT3Device device = HartMasterService.Device;
            HartMasterService.HartCommand154Args args = hartCommandManager.Commands[154].CommandArgs as HartMasterService.HartCommand154Args;
            // The limit unit comes from the cached device PV unit, not from the view.
            args.HeadSensorLimitUnit = device.PVUnitsCode;
            args.UpperHeadSensorLimit = String2Float(view.UpperHeadSensorLimit);
            args.LowerHeadSensorLimit = String2Float(view.LowerHeadSensorLimit);
        }
        private void ReadView207() {
            HartMasterService.HartCommand207Args args = hartCommandManager.Commands[207].CommandArgs as HartMasterService.HartCommand207Args;
            UnitsCodes code = view.PVUnitsCode;
            // Only the four temperature units are passed on. Any other PV unit makes the limits be
            // sent in degC.
            switch(code) {
                case UnitsCodes.Celsius:
                case UnitsCodes.Fahrenheit:
                case UnitsCodes.Rankine:
                case UnitsCodes.Kelvin:
                args.Unit = code;
                break;
                default :
                args.Unit = UnitsCodes.Celsius;
                break;
            }
            args.LowTempLimit = String2Float(view.LowTempLimit);
            args.HighTempLimit = String2Float(view.HighTempLimit);
        }
        private void ReadView198() {
            HartMasterService.HartCommand198Args args = hartCommandManager.Commands[198].CommandArgs as HartMasterService.HartCommand198Args;
            // The view holds the value in hex, matching the "X2" format in SetView151. Example:
            // "FE" gives 254. Text that is not valid hex sends 0.
            if(!byte.TryParse(view.ModPrzetwornika, System.Globalization.NumberStyles.HexNumber, null, out args.ModPrzetwornika))
                args.ModPrzetwornika = 0;
        }
        private void ReadView199() {
            HartMasterService.HartCommand199Args args = hartCommandManager.Commands[199].CommandArgs as HartMasterService.HartCommand199Args;
            // An unparsable device ID becomes 0. Command199 then sends it together with 210.
            args.DeviceId = String2Int(view.DeviceIdNumer);
        }
        private void SetView199() {
            view.DeviceIdNumer = HartMasterService.Device.DeviceIdNumber.ToString();
        }
        /// <summary>
        /// Fills the compensation fields after CompensationStart, Stop, Status or Test Status,
        /// reading whatever the cached device holds for both the run and its test.
        /// </summary>
        private void SetView201() {
            MPT2Device device = HartMasterService.Device;
            view.TemperatureADC = device.TempADC.ToString();
            view.TemperatureCPU = device.TempCPU.ToString();
            view.CompensationTablePoints = device.CompensationPoints.ToString();
            view.CompensationStatus = device.CompensationStatus;
            view.CompensationTestStatus = device.CompensationTestStatus;
            view.CompTestPVMin = device.CompTestPVMin.ToString();
            view.CompTestPVMax = device.CompTestPVMax.ToString();
        }
        private void ReadView202() {
            HartMasterService.InputCalibrationArgs args = hartCommandManager.Commands[202].CommandArgs as HartMasterService.InputCalibrationArgs;
            // All six calibration readers take the unit from the PV units code. Zero and gain for
            // one channel share the same value box, so the value sent depends only on which
            // handler runs.
            args.Unit = view.PVUnitsCode;
            args.Value = String2Float(view.InputCalibrationValue);
        }
        private void ReadView203() {
            HartMasterService.InputCalibrationArgs args = hartCommandManager.Commands[203].CommandArgs as HartMasterService.InputCalibrationArgs;
            args.Unit = view.PVUnitsCode;
            args.Value = String2Float(view.InputCalibrationValue);
        }
        private void ReadView220() {
            HartMasterService.InputCalibrationArgs args = hartCommandManager.Commands[220].CommandArgs as HartMasterService.InputCalibrationArgs;
            args.Unit = view.PVUnitsCode;
            args.Value = String2Float(view.SV1CalibrationValue);
        }
        private void ReadView221() {
            HartMasterService.InputCalibrationArgs args = hartCommandManager.Commands[221].CommandArgs as HartMasterService.InputCalibrationArgs;
            args.Unit = view.PVUnitsCode;
            args.Value = String2Float(view.SV1CalibrationValue);
        }
        private void ReadView222() {
            HartMasterService.InputCalibrationArgs args = hartCommandManager.Commands[222].CommandArgs as HartMasterService.InputCalibrationArgs;
            args.Unit = view.PVUnitsCode;
            args.Value = String2Float(view.SV2CalibrationValue);
        }
        private void ReadView223() {
            HartMasterService.InputCalibrationArgs args = hartCommandManager.Commands[223].CommandArgs as HartMasterService.InputCalibrationArgs;
            args.Unit = view.PVUnitsCode;
            args.Value = String2Float(view.SV2CalibrationValue);
        }
        private void ReadView204() {
            HartMasterService.HartCommand204Args args = hartCommandManager.Commands[204].CommandArgs as HartMasterService.HartCommand204Args;
            // The table is passed as the view holds it, and the view's value is not copied.
            args.Table = view.TblPolyI;
        }
        private void ReadView205() {
            HartMasterService.HartCommand205Args args = hartCommandManager.Commands[205].CommandArgs as HartMasterService.HartCommand205Args;
            args.IpwmA = String2Float(view.IpwmA);
            args.IpwmB = String2Float(view.IpwmB);
            args.IpwmL = String2Float(view.IpwmL);
            // The reference temperature is cut to 16 bits. Example: 70000 becomes 4464, and text
            // that does not parse becomes 0.
            args.TRef = (ushort)String2Int(view.TempRef);
        }
        private void ReadView206() {
            HartMasterService.HartCommand206Args args = hartCommandManager.Commands[206].CommandArgs as HartMasterService.HartCommand206Args;
            args.CpuTempPoly = view.CpuTempPolyTable;
        }
        private void SetView208() {
            view.TblPolyI = HartMasterService.Device.TblPolyI;
        }
        private void SetView209() {
            MPT2Device device = HartMasterService.Device;
            view.IpwmA = device.IpwmA.ToString();
            view.IpwmB = device.IpwmB.ToString();
            view.IpwmL = device.IpwmL.ToString();
            view.TempRef = device.TRef.ToString();
        }
        private void SetView211() {
            view.CpuTempPolyTable = HartMasterService.Device.CpuTempPoly;
        }

        private void SetView212() {
            view.FilterThreshold = HartMasterService.Device.FilterThresholdValue.ToString();
        }

        private void ReadView213() {
            HartMasterService.HartCommand213Args args = hartCommandManager.Commands[213].CommandArgs as HartMasterService.HartCommand213Args;
            // Filter settings are written only when FiltersImplemented holds, but
            // WriteConfiguration fills this argument on every device.
            args.ThresholdValue = String2Float(view.FilterThreshold);
        }

        private void SetView214() {
            view.FilterEnabledMask = HartMasterService.Device.FiltersEnableMask;
        }

        private void ReadView215() {
            HartMasterService.HartCommand215Args args = hartCommandManager.Commands[215].CommandArgs as HartMasterService.HartCommand215Args;
            args.Mask = view.FilterEnabledMask;
        }

        private void ReadView216() {
            HartMasterService.HartCommand216Args args = hartCommandManager.Commands[216].CommandArgs as HartMasterService.HartCommand216Args;
            args.Table = view.TblPolySV1;
        }

        private void ReadView217() {
            HartMasterService.HartCommand217Args args = hartCommandManager.Commands[217].CommandArgs as HartMasterService.HartCommand217Args;
            args.Table = view.TblPolySV2;
        }
        private void SetView218() {
            view.TblPolySV1 = HartMasterService.Device.TblPolySV1;
        }
        private void SetView219() {
            view.TblPolySV2 = HartMasterService.Device.TblPolySV2;
        }
        private void ReadView240() {
            HartMasterService.HartCommand240Args args = hartCommandManager.Commands[240].CommandArgs as HartMasterService.HartCommand240Args;
            // The bank is sent only from WriteConfiguration, on MPT3 with a registration, and only
            // when it differs from the device or no baseline exists.
            args.Bank = view.ActiveConfigBank;
        }
        private void ReadView242() {
            HartMasterService.HartCommand242Args args = hartCommandManager.Commands[242].CommandArgs as HartMasterService.HartCommand242Args;
            args.User_unit = view.User_unit;
            args.Rearrange_shift = String2Float(view.Rearrange_shift);
            args.Rearrange_ampl = String2Float(view.Rearrange_ampl);
        }
        private void SetView243() {
            MPT3HartCmd.MPT3Device device = HartMasterService.Device;
            view.User_unit = device.User_unit;
            // Both values use three decimals. Example: 1.5 is shown as "1.500".
            view.Rearrange_shift = device.Rearrange_shift.ToString("0.000");
            view.Rearrange_ampl = device.Rearrange_ampl.ToString("0.000");
        }
        private void SetView244() {
            MPT2Device device = HartMasterService.Device;

            StringBuilder sb = new StringBuilder();

            // Each revision is shown as high byte dot low byte. Example: 0x0203 gives "2.3".
            sb.AppendFormat("Master: {0}.{1}\r\n", device.MasterRev >> 8, device.MasterRev & 0xFF);
            sb.AppendFormat("Slave: {0}.{1}\r\n", device.SlaveRev >> 8, device.SlaveRev & 0xFF);
            sb.AppendFormat("CPU Rev: {0}\r\n", device.CpuRev);
            // The device fills text fields with NUL characters, which are trimmed before display.
            sb.AppendFormat("Compile date: {0}\r\n", device.CpuCompileDate.TrimEnd(new char[] { '\0'}));
            sb.AppendFormat("Tag: {0}\r\n", device.CpuRevDescr.TrimEnd(new char[] {'\0'}));

            view.RevisionsInformation = sb.ToString();
		}
        private void SetView245() {
            MPT2Device device = HartMasterService.Device;
            // The DCO configuration is shown as two hex digits and the error as a decimal number.
            view.DCOConfig = device.DCOConfig.ToString("X2");
            view.DCOError = device.DCOError.ToString();
        }
        private void SetView249() {
            MPT2Device device = HartMasterService.Device;
            view.Chan0_Nk = device.Chan0_Nk;
            view.Chan1_Nk = device.Chan1_Nk;
            view.CJ_Rez = device.CjRez;
            view.CJ_Temp = device.CJ_Temp;
        }
        private void SetView250() {
            MPT2Device device = HartMasterService.Device;
            view.Chan0 = device.Chan0;
            view.Chan1 = device.Chan1;
        }
        private void SetView251() {
            MPT2Device device = HartMasterService.Device;
            view.Chan0_CJC = device.Chan0_CJComp;
            view.Chan1_CJC = device.Chan1_CJComp;
        }
        private void SetView252() {
            MPT2Device device = HartMasterService.Device;
            view.Chan0_Lin = device.Chan0_Lin;
            view.Chan1_Lin = device.Chan1_Lin;
        }
        private void SetView253() {
            MPT2Device device = HartMasterService.Device;
            view.PrimaryValue = device.PrimaryValue_NoDamp;
            view.SecondaryValue1 = device.SecondaryValue1;
            view.SecondaryValue2 = device.SecondaryValue2;
        }
        private void SetView254() {
            MPT2Device device = HartMasterService.Device;
            view.PV = device.PV;
            view.PVPR = device.PvPr;
            view.PVI = device.PVI;
            view.PVI_Cal = device.PviCal;
        }
        private void SetView255() {
            MPT2Device device = HartMasterService.Device;
            view.AIN1 = device.AIN1;
            view.AIN2 = device.AIN2;
            view.AIN1_Comp = device.AIN1_Comp;
            view.AIN2_Comp = device.AIN2_Comp;
            // The ADC temperature here comes from TempAdc255, while SetView201 fills the same box
            // from TempADC, so the box shows whichever ran last.
            view.TemperatureADC = device.TempAdc255.ToString();
		}

        /// <summary>
        /// This reflects the service's live port state, read on each call.
        /// </summary>
        public bool SerialPortOpen { get { return HartMasterService.PortIsOpen; } }

		[ServiceInjection( typeof(IHartMasterService) )] 
		public IHartMasterService HartMasterService { get; set; }
        
        #region CommandHandlers
        /// <summary>
        /// Public so that the event wiring in OnInitialize can use it. Each tick starts a full
        /// Command249 run, modal dialog included.
        /// </summary>
        public void timer_Tick(object sender, EventArgs args) {
            // A tick only refreshes the blocks when RefreshCmd255 is set. The timer itself is
            // started at initialise only under full registration.
            if (view.RefreshCmd255)
                Command249(sender, args);
        }
        /// <summary>
        /// Called before a device search so that nothing from the previous device counts as read.
        /// WriteConfiguration then finds no baseline and queues every write whose rule includes the
        /// unread case.
        /// </summary>
        private void ClearReadedMark() {
            foreach (HartCommand command in hartCommandManager.Commands)
                command.Readed = false;
        }
		/// <summary>
		/// Polls addresses 0 to 15 with command 0, trying each address up to 3 times. The search
		/// stops at once only when a device answers at address 0. Devices found at other addresses
		/// are collected and the scan continues. e.Result is set in the finally block on every
		/// path.
		/// </summary>
		public void SearchDevice(ProgressWindow progressWindow, System.ComponentModel.DoWorkEventArgs e) {
			bool result = false;
			try {
				// One device object is reused across retries and addresses until Command0 returns
				// true for it.
				MPT3HartCmd.MPT3Device device = new MPT3HartCmd.MPT3Device();

				// The list is cleared before scanning, so after an abort it holds only the devices
				// found in this run.
				HartMasterService.DeviceList.Clear();

				// The progress range 0 to 16 matches the sixteen polled addresses, and StepTo(i)
				// moves the bar to the current address.
				progressWindow.Begin(0, 16);

				for(int i = 0; i < 16; i++) {
					if(progressWindow.IsAborting)
						break;
					string message = string.Format("Scanning address {0}", i);
					// Example: at address 5 with two devices already found, the text is "Scanning
					// address 5", a blank line, then "2 device(s) found".
					if(HartMasterService.DeviceList.Count > 0)
						message += string.Format("\r\n\r\n{0} device(s) found", HartMasterService.DeviceList.Count);
					progressWindow.SetText(message);
					progressWindow.StepTo(i);
					for(int retry = 0; retry < 3; retry++) {
						if(progressWindow.IsAborting)
							break;
						try {
                            // The address is passed as a byte. The service's serial port must also
                            // work as the modem driver interface that Command0 expects.
                            if(device.Command0((C.IHartModemDriver)HartMasterService.SerialPort, (byte)i)) {
								// The found object is added to the list as it is. A fresh device
								// object is created before scanning the next address, so list
								// entries are never shared. SelectedDevice always points to the
								// first device found.
								HartMasterService.DeviceList.Add(device);
								HartMasterService.SelectedDevice = 0;
								result = true;
								// Returning here still runs the finally block, so e.Result is set
								// to true and the progress window is ended.
								if(i == 0) { //stop scanning as soon as first device is found
									result = true;
									if(!progressWindow.IsAborting)
										progressWindow.StepTo(16);
									return;
								} else {
									device = new MPT3HartCmd.MPT3Device();
									break;
								}
							}
						} catch(SerialInterface.SerialPortException exc) {
							// An exception raised while the user is aborting ends the search at
							// once, and the finally block reports whatever result was reached.
							if(progressWindow.IsAborting)
								return;
							// With HideSingleSerialPortExceptions set, the exception is swallowed
							// and the retry loop simply goes on, so an address gets at most three
							// silent attempts.
							if(!view.HideSingleSerialPortExceptions) {
								DialogResult dlgResult = view.DisplayMessageBox(exc.Message, "Exception", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2);
								// Setting retry to 0 restarts the count, but the loop increment
								// then makes it 1, which leaves two more attempts. Ignore moves on
								// to the next address and Abort ends the search.
								if(dlgResult == DialogResult.Retry)
									retry = 0;
								else
									if(dlgResult == DialogResult.Ignore)
									break;
								else
									return;
							}
						} catch(Exception exc) {
							if(progressWindow.IsAborting)
								return;
							// Other exceptions always prompt, whatever
							// HideSingleSerialPortExceptions says. The answers work as described
							// for serial port exceptions.
							DialogResult dlgResult = view.DisplayMessageBox(exc.Message, "Exception", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2);
							if(dlgResult == DialogResult.Retry)
								retry = 0;
							else
								if(dlgResult == DialogResult.Ignore)
								break;
							else
								return;
						}
					}
				}

				// An abort seen by the IsAborting checks at the top of either loop also reaches
				// this line, so the message can show after a cancelled scan that found nothing.
				if(!result)
					view.DisplayMessage("No devices found", "Search");
			}
            finally {
                e.Result = result;
				// progressWindow is checked here because the finally block runs even if an early
				// step threw.
				if(progressWindow != null)
					progressWindow.End();
			}
		}

        [CommandHandler("OpenCom")]
        public void OpenPort(object sender, EventArgs args) {
            try {
                // When a menu item calls this handler, args is not an OpenPortEventArgs. The port
                // name then comes from the item's text and flow control from the settings. A
                // sender that is not a ToolStripItem makes the cast throw, and the catch below
                // shows that exception.
                OpenPortEventArgs openPortArgs = args as OpenPortEventArgs ?? new OpenPortEventArgs(((ToolStripItem)sender).Text, MPT3Configurator.Properties.Settings.Default.SoftwareFlowControl);
                if(openPortArgs != null) {
                    // An open port is closed before the new one is opened. If the new port fails
                    // to open, the old one stays closed.
                    if(HartMasterService.PortIsOpen)
                        HartMasterService.ClosePort();
            	    HartMasterService.OpenPort(openPortArgs.PortName, openPortArgs.SoftwareFlowControl);
                    // The view's port fields change only after OpenPort returns without an
                    // exception.
                    view.SerialPort = openPortArgs.PortName;
                    view.SerialPortSoftwareFlowControl = openPortArgs.SoftwareFlowControl;
                }
			} catch(Exception exc) {
				view.ShowException(exc.Message, exc.Source);
			}
            // Runs even after a failure, so the menu states match the port's actual state.
            SetCommandsVisibility();
        }
        [CommandHandler("CloseCom")]
        public void ClosePort(Object sender, EventArgs args) {
			try {
				HartMasterService.ClosePort();
                // The view's port text is cleared only if ClosePort did not throw.
                view.SerialPort = "";
			} catch(Exception exc) {
				view.ShowException(exc.Message, exc.Source);
			}
			SetCommandsVisibility();
		}

		/// <summary>
		/// Holds the path of the last opened or saved config file. The empty string means no file
		/// yet, which makes Save fall through to Save As.
		/// </summary>
		private string configFileName = string.Empty;
        [CommandHandler("Open file")]
        public void OpenConfigFile(Object sender, EventArgs args) {
			try {
                OpenFileDialog openDlg = new OpenFileDialog();
                openDlg.DefaultExt = "mpt3";
                openDlg.Filter = "MPT3 Config files (*.mpt3)|*.mpt3|All files (*.*)|*.*";
                openDlg.FilterIndex = 1;
                if(openDlg.ShowDialog() == DialogResult.OK) {
                    configFileName = openDlg.FileName;
                    // ConfigReader is given the view, so a loaded file fills view fields and sends
                    // nothing to the device.
                    ConfigReader reader = new ConfigReader(view);
                    reader.Read(configFileName);
                }
            } catch(Exception exc) {
				view.ShowException(exc.Message, exc.Source);
                // Any failure, including one inside Read, clears the path, so the next Save asks
                // for a new file instead of writing to the failed one.
                configFileName = string.Empty;
            }
			SetCommandsVisibility();
		}
        [CommandHandler("Save file")]
        public void SaveConfigFile(Object sender, EventArgs args) {
            try {            	
                if(configFileName != string.Empty) {
                    SetDeviceState();
                    // ConfigWriter is given the view, so the file holds the values shown in the
                    // view, not values read freshly from the device.
                    ConfigWriter writer = new ConfigWriter(view); 
                    writer.Write(configFileName);
                } else {
                   	// With no path yet, Save As shows the dialog. If the user picks a file, Save
                   	// As stores the path and calls this method again, which then takes the write
                   	// branch.
                   	SaveAsConfigFile(sender, args);
                }
			} catch(Exception exc) {
				view.ShowException(exc.Message, exc.Source);
			}
			SetCommandsVisibility();
		}
        [CommandHandler("Save As")]
        public void SaveAsConfigFile(Object sender, EventArgs args) {
            try {            	
                SaveFileDialog saveDlg = new SaveFileDialog();
                saveDlg.DefaultExt = "mpt3";
                saveDlg.Filter = "MPT3 Config files (*.mpt3)|*.mpt3|All files (*.*)|*.*";
                saveDlg.FilterIndex = 1;
                // Cancelling the dialog leaves configFileName as it was.
                if(saveDlg.ShowDialog() == DialogResult.OK) {
                	// configFileName is set before SaveConfigFile is called, so that call writes
                	// the file instead of showing this dialog again.
                	if(saveDlg.FileName != string.Empty) {
                	    configFileName = saveDlg.FileName;
                    	SaveConfigFile(sender, args);
                	}
                }
			} catch(Exception exc) {
				view.ShowException(exc.Message, exc.Source);
			}
			SetCommandsVisibility();
		}

        [CommandHandler("Change device")]
		public void ChangeDevice(Object sender, EventArgs args) {
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if(menuItem != null) {
				// The menu item Tag holds the index into DeviceList. Indexes out of range are
				// ignored.
				int newDevice = (int)menuItem.Tag;
				if((newDevice >= 0) && (newDevice < HartMasterService.DeviceList.Count)) {
					SetDeviceState();
					// The chosen device replaces HartMasterService.Device before
					// DisplayDeviceState runs, so every SetView call reads the new device's cached
					// values. The device name and the menu states are updated last.
					HartMasterService.Device = HartMasterService.DeviceList[newDevice];
					DisplayDeviceState();
					view.SelectedDevice = HartMasterService.Device.ToString();
					SetCommandsVisibility();
				}
			}
		}

		private void SetDeviceState() {
		}

        /// <summary>
        /// Text that cannot be parsed gives 0 without an error. Parsing uses the current culture's
        /// number format.
        /// </summary>
        private static float String2Float(string value) {
            float result;
            // Example: "abc" gives 0. Under a culture whose decimal separator is a comma, "3,5"
            // gives 3.5.
            float.TryParse(value, out result);
            return result;
        }
        /// <summary>
        /// Text that cannot be parsed or does not fit in an int gives 0.
        /// </summary>
        private static int String2Int(string value) {
            int result;
            // Example: "12" gives 12, while "12.5" and "3000000000" both give 0.
            int.TryParse(value, out result);
            return result;
        }
        /// <summary>
        /// For each listed id, calls that command's SetViewMethod only if the command is marked
        /// read and a method is set.
        /// </summary>
        private void SetView(int[] commands) {
			foreach(int commandId in commands)
                if(hartCommandManager.Commands[commandId].Readed && hartCommandManager.Commands[commandId].SetViewMethod != null)
				    hartCommandManager.Commands[commandId].SetViewMethod();
        }

		/// <summary>
		/// Copies every cached group to the view without checking Readed, so groups never read for
		/// this device show whatever the device object holds. ChangeDevice uses it to redraw after
		/// switching devices.
		/// </summary>
		private void DisplayDeviceState() {
            SetView0();
            SetView139();
            SetView143();
            SetView145();
            SetView150();
            SetView151();
            SetView152();
            SetView208();
            SetView209();
            SetView211();
            SetView212();
            SetView214();
            SetView244();
            SetView1();
            SetView2();
            SetView3();
            SetView12();
            SetView13();
            SetView14();
            SetView15();
            SetView16();
            SetView48();
            SetView133();
        }
        #endregion
        #region Logger

        private string pathPV = @"c:\temp\pv_out.txt";
        private void SavePVToFile() {
            // Both log files are written only under full registration, to fixed paths. The header
            // line is written once, when the file is first created.
            if(Registration.TheInstance.Registered) {
                if(!System.IO.File.Exists(pathPV)) {
                    using(System.IO.StreamWriter sw = System.IO.File.CreateText(pathPV))
                        sw.WriteLine("PV\tds33status");
                }

                using(System.IO.StreamWriter sw = System.IO.File.AppendText(pathPV)) {
                    StringBuilder log = new StringBuilder();
                    // Each call appends one line with the PV and its status separated by a tab, in
                    // the same order as the header.
                    log.AppendFormat("{0}\t{1}", HartMasterService.Device.PrimaryVariable, HartMasterService.Device.PVds33Status);
                    sw.WriteLine(log);
                }
            }
        }

        private string pathCompensation = @"C:\temp\com_out.txt";
        private void SaveCompensationResultsToFile() {
            if(Registration.TheInstance.Registered) {
                if(!System.IO.File.Exists(pathCompensation)) {
                    using(System.IO.StreamWriter sw = System.IO.File.CreateText(pathCompensation))
                        sw.WriteLine("Data\tTemperatura ADC\tPrzed kompensacją\tds33status\tPo komensacji\tds33Status");
                }

                using(System.IO.StreamWriter sw = System.IO.File.AppendText(pathCompensation)) {
                    StringBuilder log = new StringBuilder();
                    // The six tab-separated fields are the local time, the ADC temperature, and
                    // the value and status of AIN1 before and after compensation, in the same
                    // order as the six header columns.
                    log.AppendFormat("{0}\t{1}\t{2}\t{3}\t{4}\t{5}", System.DateTime.Now.ToString(), HartMasterService.Device.TempADC.ToString(), HartMasterService.Device.AIN1.Value.ToString(), HartMasterService.Device.AIN1.Status.ToString(), HartMasterService.Device.AIN1_Comp.Value.ToString(), HartMasterService.Device.AIN1_Comp.Status.ToString());
                    sw.WriteLine(log);
                }
            }
        }
        #endregion

        /// <summary>
        /// Looks up each id in the manager and passes the registered objects, so the argument
        /// objects already filled by ReadView methods or handlers travel with them. The commands
        /// run in the order the ids are given.
        /// </summary>
        private bool DoCommands(params int[] commands) {
            HartCommand[] commandsToDo = new HartCommand[commands.Length];
            int i = 0;
            foreach(int nbr in commands)
                commandsToDo[i++] = hartCommandManager.Commands[nbr];
            return DoCommands(commandsToDo);
        }

        /// <summary>
        /// Same lookup as DoCommands, but the list is handed to the non-blocking runner, whose
        /// completion handler may restart it.
        /// </summary>
        private bool DoCommandsInBackground(params int[] commands) {
            HartCommand[] commandsToDo = new HartCommand[commands.Length];
            int i = 0;
            foreach(int nbr in commands)
                commandsToDo[i++] = hartCommandManager.Commands[nbr];
            return DoCommandsInBackground(commandsToDo);
        }

        /// <summary>
        /// Counts every attempt, retries included. The three counters add up across runs until
        /// Reset Statistics, and the completion handlers copy them to the view.
        /// </summary>
        private int sendedFramesCounter = 0;
        private int receivingErrorsCounter = 0;
        private int sendingErrorsCounter = 0;
		/// <summary>
		/// Runs the commands on a BackgroundWorker while a modal progress window blocks the UI
		/// thread. The result is read only after the window closes, which happens when the executor
		/// calls End.
		/// </summary>
		private bool DoCommands(params HartCommand[] commands) {
            BackgroundWorker background = new BackgroundWorker();
            background.DoWork += new DoWorkEventHandler(CommandsExecutor);
            // CommandsCompleted runs after the worker ends. It reports status, updates the
            // counters and recomputes the menu states before ShowDialog returns control here.
            background.RunWorkerCompleted += new RunWorkerCompletedEventHandler(CommandsCompleted);
            ProgressWindow pWindow = new ProgressWindow();
            pWindow.Text = "Communication";
            CommandInvokerParams param = new CommandInvokerParams();
            param.progressWindow = pWindow;
            param.commandsToDo = commands;
            background.RunWorkerAsync(param);
            pWindow.ShowDialog();
            // param is the same object the worker filled, so Result holds the executor's final
            // value.
            return param.Result;
		}
        /// <summary>
        /// No dialog is shown here, and the call returns at once. The returned value is read before
        /// the worker has run, so callers must not rely on it. Results arrive in
        /// CommandsInBackgroundCompleted.
        /// </summary>
        private bool DoCommandsInBackground(params HartCommand[] commands) {
            BackgroundWorker background = new BackgroundWorker();
            background.DoWork += new DoWorkEventHandler(CommandsExecutor);
            background.RunWorkerCompleted += new RunWorkerCompletedEventHandler(CommandsInBackgroundCompleted);
            CommandInvokerParams param = new CommandInvokerParams();
            // The view's own progress bar replaces a modal window, so the UI stays usable while
            // the run goes on.
            param.progressWindow = view.ProgressBar;
            param.commandsToDo = commands;
            background.RunWorkerAsync(param);
            return param.Result;
        }

        [CommandHandler("Reset Statistics")]
        public void ResetStatisticsCounters(Object sender, EventArgs args) {
            // Zeroes the frame and error counters and shows the zeros at once. The next completed
            // run continues counting from zero.
            sendedFramesCounter = 0;
            receivingErrorsCounter = 0;
            sendingErrorsCounter = 0;
            view.FrameSendedCounter = sendedFramesCounter;
            view.ReceivingErrorsCounter = receivingErrorsCounter;
            view.SendingErrorsCounter = sendingErrorsCounter;
        }
        /// <summary>
        /// Runs a list of commands in order on the worker thread. A command moves on only after a
        /// success, an Ignore, or a device status without communication errors. Failures and
        /// retries send the same command again. The outcome is returned in param.Result, which the
        /// finally block stores in e.Result.
        /// </summary>
        private void CommandsExecutor(object sender, DoWorkEventArgs e) {
            CommandInvokerParams param = (CommandInvokerParams)e.Argument;
            HartCommand[] commandsToDo = param.commandsToDo;
            // This is either a modal ProgressWindow or the view's progress bar. The executor uses
            // only Begin, SetText, Increment, IsAborting and End, so both kinds of progress sink
            // behave the same here.
            IProgressCallback progressWindow = param.progressWindow;

            try {
                // Result starts as true, so an empty list returns right away as a success.
                // Command148Read relies on this when the table has no records.
                param.Result = true;
                // The range is the number of commands. Increment is called only when the iterator
                // moves on, so retries do not move the bar.
                progressWindow.Begin(0, commandsToDo.Length);
                // A plain enumerator lets the loop stay on the current command (continue without
                // MoveNext) for retries and move on only after a success or an Ignore.
                System.Collections.IEnumerator iter = commandsToDo.GetEnumerator();
                if(!iter.MoveNext())
                    return; //end of the method;


                // Neither counter is reset by a success. Failures spread over all commands of one
                // run therefore add up toward MAX_TIMEOUT_ERRORS and MAX_SERIAL_PORT_EXCEPTIONS.
                int noResponseErrCnt = 0, exceptianErrCnt = 0;
                // The loop ends through break, return, or an abort request seen at the top. An
                // abort keeps whatever Result the last attempt left.
                while(!progressWindow.IsAborting) {
                    HartCommand cmd = (HartCommand)iter.Current;
                    progressWindow.SetText(cmd.Description);

                    try {
                        // The frame is counted before the attempt, so every retry and every
                        // failure also counts as a sent frame.
                        sendedFramesCounter++;
                        // A true return marks the command read. A false return is counted as a
                        // receiving error and goes through the no-answer path below.
                        if(cmd.Do())
                            cmd.Readed = true;
                        else {
                            cmd.Readed = false;
                            param.Result = false;
                            receivingErrorsCounter++;
                            // After a command gets no answer it is sent again without asking, up
                            // to 9 times. On the 10th failure the counter is cleared and an
                            // exception is thrown, which the general catch below turns into an
                            // Abort/Retry/Ignore prompt.
                            if(++noResponseErrCnt < MAX_TIMEOUT_ERRORS)
                                continue;
                            noResponseErrCnt = 0;
                            throw new Exception("Device not responding");
                        }
                    } catch(SerialInterface.SerialPortException exc) {
                        // A serial port exception counts as both a sending and a receiving error.
                        sendingErrorsCounter++;
                        receivingErrorsCounter++;
                        cmd.Readed = false;
                        if(progressWindow.IsAborting)
                            break;
                        // While HideSingleSerialPortExceptions is set, serial port exceptions
                        // retry the same command silently until 10 of them have occurred in this
                        // run. Only then does the user see a prompt. With the option off, every
                        // exception prompts.
                        if(++exceptianErrCnt < MAX_SERIAL_PORT_EXCEPTIONS && view.HideSingleSerialPortExceptions)
                            continue;
                        exceptianErrCnt = 0;
                        DialogResult dlgResult = view.DisplayMessageBox(exc.Message, cmd.Description + " - Exception", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2);
                        // Retry sends the same command again. Ignore counts it as done and moves
                        // to the next one. Any other answer turns off automatic PV reading and
                        // ends the run.
                        if(dlgResult == DialogResult.Retry)
                            continue;
                        else
                        if(dlgResult == DialogResult.Ignore) {
                            // After Ignore, Result keeps any false set by a failed attempt until a
                            // later command completes and sets it back to true.
                            progressWindow.Increment(1);
                            if(!iter.MoveNext())
                                break;
                            else
                                continue;
                        } else {
                            view.AutoReadPVEnabled = false;
                            break;
                        }
                    } catch(Exception exc) {
                        // The "Device not responding" exception thrown above lands here with
                        // Result already false, so an Abort at that prompt leaves the run
                        // reporting failure.
                        cmd.Readed = false;
                        sendingErrorsCounter++;
                        if(progressWindow.IsAborting)
                            break;
                        DialogResult dlgResult = view.DisplayMessageBox(exc.Message, cmd.Description + " - Exception", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2);
                        if(dlgResult == DialogResult.Retry)
                            continue;
                        else
                        if(dlgResult == DialogResult.Ignore) {
                            progressWindow.Increment(1);
                            if(!iter.MoveNext())
                                break;
                            else
                                continue;
                        } else {
                            view.AutoReadPVEnabled = false;
                            break;
                        }
                    }
                    // Only a command that completed gets here, and it sets Result back to true.
                    // Result therefore reports the last command that was executed, not whether
                    // every command succeeded.
                    param.Result = true;

                    // When the device status holds a communication error, the iterator is not
                    // advanced. The same command is sent again until the status is clear or the
                    // user aborts.
                    if(HartMasterService.Device.Status.CommunicationsError != CommunicationsErrorSummaryFlags.None) {
                        sendingErrorsCounter++;
                    } else {
                        // Warnings and device errors are shown but do not stop the run. The
                        // command still counts as done and the list moves on.
                        if(HartMasterService.Device.Status.IsWarning)
                            view.DisplayMessage(HartMasterService.Device.Status.ToString(), cmd.Description); //Note

                        if(HartMasterService.Device.Status.IsError)
                            view.DisplayMessage(HartMasterService.Device.Status.ToString(), cmd.Description); //Error

                        // When the device reports command response 7, the run stops at once with
                        // Result true and the rest of the list is not sent.
                        if(HartMasterService.Device.Status.CommandResponse == 7)
                            return; //end of the method
                        if(progressWindow.IsAborting)
                            break;
                        // Example: for ids 1, 2 and 3 that all answer with a clear status, the bar
                        // moves to 1, 2 and 3, then MoveNext fails and the loop breaks with Result
                        // true.
                        progressWindow.Increment(1);
                        if(!iter.MoveNext())
                            break;
                    }
                }
            }
            finally {
                if(progressWindow != null)
                    progressWindow.End();
                // The finally block always switches the view timer back on, including after an
                // abort or an exception.
                view.TimerEnabled = true;
                // The params object, not a bool, is stored as the worker result. The completion
                // handlers cast e.Result back to CommandInvokerParams.
                e.Result = param;
            }
        }
        /// <summary>
        /// Runs on the UI thread once the worker has finished. It reports the outcome, then copies
        /// the status and counters to the view.
        /// </summary>
        private void CommandsCompleted(object sender, RunWorkerCompletedEventArgs e) {
            CommandInvokerParams param = (CommandInvokerParams)e.Result;
            bool result = param.Result;
            // "No response" is shown only when the run failed while the device status shows
            // neither a communication error nor another error, so a failure the status already
            // explains is not reported twice.
            if(!result && HartMasterService.Device.Status.CommunicationsError == CommunicationsErrorSummaryFlags.None && HartMasterService.Device.Status.NoError)
                view.DisplayMessage("No response", "Error"); //Error
            if(HartMasterService.Device.Status.CommunicationsError != CommunicationsErrorSummaryFlags.None) {
                view.DisplayMessage(HartMasterService.Device.Status.CommunicationsError.ToString(), "Communication error");
            }
            view.CommandStatus = HartMasterService.Device.Status;
            view.FrameSendedCounter = sendedFramesCounter;
            view.ReceivingErrorsCounter = receivingErrorsCounter;
            view.SendingErrorsCounter = sendingErrorsCounter;
            SetCommandsVisibility();
        }
        private void CommandsInBackgroundCompleted(object sender, RunWorkerCompletedEventArgs e) {
            CommandInvokerParams param = (CommandInvokerParams)e.Result;
            bool result = param.Result;
            // On success only the values read by 1, 2, 3 and 48 are refreshed, which is the list
            // Command1and2 starts.
            if(result) {
                SetView1();
                SetView2();
                SetView3();
                SetView48();
            } else {
                if(HartMasterService.Device.Status.CommunicationsError == CommunicationsErrorSummaryFlags.None && HartMasterService.Device.Status.NoError)
                    view.DisplayMessage("No response", "Error"); //Error
            }
            if(HartMasterService.Device.Status.CommunicationsError != CommunicationsErrorSummaryFlags.None) {
                view.DisplayMessage(HartMasterService.Device.Status.CommunicationsError.ToString(), "Communication error");
            }
            view.CommandStatus = HartMasterService.Device.Status;
            view.FrameSendedCounter = sendedFramesCounter;
            view.ReceivingErrorsCounter = receivingErrorsCounter;
            view.SendingErrorsCounter = sendingErrorsCounter;
            SetCommandsVisibility();
            // The automatic PV refresh is a loop. Each completed background run starts the same
            // command list again while AutoReadPVEnabled stays on, and an Abort in the executor
            // turns that flag off.
            if(view.AutoReadPVEnabled)
                DoCommandsInBackground(param.commandsToDo);
        }
        /// <summary>
        /// Expects e.Result to be a bool. On success it refreshes PV, current, percent of range,
        /// the dynamic variables and all statuses, updates the counters and appends a line to the
        /// PV log.
        /// </summary>
        private void ReadPVandCurrentandPercentOfRange_Completed(object sender, RunWorkerCompletedEventArgs e) {
            MPT2Device device = HartMasterService.Device;
            bool result = (bool)e.Result;
            if(result) {
                view.PrimaryVariable = device.PrimaryVariable;
                view.PVUnit = device.PVUnitsCode;
                view.PrimaryVariableOK = device.PVds33Status == ds33Status.Ok;
                view.PercentOfRange = device.PercentOfRange.ToString("0.00");
                view.PercentOfRangeOK = device.PVds33Status == ds33Status.Ok;
                view.Current = device.Current.ToString("0.00");
                view.CurrentOK = device.Ids33Status == ds33Status.Ok;
                view.SVUnit = device.SVUnitsCode;
                view.SecondVariable = device.SecondVariable;
                view.SecondVariableOK = device.SV1ds33Status == ds33Status.Ok;
                view.TVUnit = device.TVUnitsCode;
                view.ThirdVariable = device.ThirdVariable;
                view.ThirdVariableOK = device.SV2ds33Status == ds33Status.Ok;
                view.FVUnit = device.FVUnitsCode;
                view.FourthVariable = device.FourthVariable;
                view.SSMod = (ushort)(device.SSMod);
                view.GenFlags = (ushort)device.GenFlags;

                view.PVds33Status = device.PVds33Status.ToString();
                view.SV1ds33Status = device.SV1ds33Status.ToString();
                view.SV2ds33Status = device.SV2ds33Status.ToString();
                view.Ids33Status = device.Ids33Status.ToString();
                view.CompensationBlockCh1ds33Status = device.CompensationBlockCh1ds33Status.ToString();
                view.CompensationBlockCh2ds33Status = device.CompensationBlockCh2ds33Status.ToString();
                view.InputBlockCh1ds33Status = device.InputBlockCh1ds33Status.ToString();
                view.InputBlockCh2ds33Status = device.InputBlockCh2ds33Status.ToString();
                view.InputBlockCJds33Status = device.InputBlockCJds33Status.ToString();
                view.CJCompensationBlockCh1ds33Status = device.CJCompensationBlockCh1ds33Status.ToString();
                view.CJCompensationBlockCh2ds33Status = device.CJCompensationBlockCh2ds33Status.ToString();

                view.FrameSendedCounter = sendedFramesCounter;
                view.ReceivingErrorsCounter = receivingErrorsCounter;
                view.SendingErrorsCounter = sendingErrorsCounter;
                SavePVToFile();
            } else {
                if(device.Status.CommunicationsError == CommunicationsErrorSummaryFlags.None && device.Status.NoError)
                    view.DisplayMessage("No response", "Error"); //Error
            }
            if(device.Status.CommunicationsError != CommunicationsErrorSummaryFlags.None) {
                view.DisplayMessage(device.Status.CommunicationsError.ToString(), "Communication error");
            }
            view.CommandStatus = device.Status;
            SetCommandsVisibility();
        }
        /// <summary>
        /// Expects e.Result to be a bool. On success it shows the compensation block values and
        /// appends a line to the compensation log file.
        /// </summary>
        private void ReadCompensationBlock_Completed(object sender, RunWorkerCompletedEventArgs e) {
            MPT2Device device = HartMasterService.Device;
            bool result = (bool)e.Result;
            if(result) {
                view.TemperatureADC = device.TempADC.ToString();
                view.AIN1 = device.AIN1;
                view.AIN2 = device.AIN2;
                view.AIN1_Comp = device.AIN1_Comp;
                view.AIN2_Comp = device.AIN2_Comp;
                SaveCompensationResultsToFile();
            } else {
                if(device.Status.CommunicationsError == CommunicationsErrorSummaryFlags.None && device.Status.NoError)
                    view.DisplayMessage("No response", "Error"); //Error
            }
            if(device.Status.CommunicationsError != CommunicationsErrorSummaryFlags.None) {
                view.DisplayMessage(device.Status.CommunicationsError.ToString(), "Communication error");
            }
            view.CommandStatus = device.Status;
            SetCommandsVisibility();
        }

        [CommandHandler("Search for device")]
        public void Search(object sender, EventArgs args) {
            BackgroundWorker background = new BackgroundWorker();

            ProgressWindow progressWindow = new ProgressWindow();
            progressWindow.Text = "Search for devices";
            // The marks are cleared on the UI thread before the worker starts, so no value from
            // the previous device counts as read.
            ClearReadedMark();
            background.DoWork += (s, e) =>
            {
                SearchDevice(progressWindow, e);
            };
            background.RunWorkerCompleted += (s, e) =>
            {
                // When SearchDevice throws out of the worker, the exception arrives as e.Error.
                // Reading e.Result in that case would throw, so this branch leaves it alone.
                if(e.Error != null) {
                    view.DisplayMessage(e.Error.Message, e.Error.Source);
                } else {
                    MPT2Device device = HartMasterService.Device;
                    bool result = (bool)e.Result;
                    // On success the device names and the current selection go to the view before
                    // SetView0 shows the identity data.
                    if(result) {
                        view.DeviceList = HartMasterService.DeviceNameList;
                        view.SelectedDevice = device.ToString();
                        SetView0();
                    }

                    view.CommandStatus = device.Status;
                    SetCommandsVisibility();
                }
            };
            background.RunWorkerAsync();
            // The worker is started first, then the modal window blocks this handler until
            // SearchDevice calls End in its finally block.
            progressWindow.ShowDialog();
        }
        [CommandHandler("Read Conf")]
        public void ReadConfiguration(object sender, EventArgs args) {
            // 148 is always in the list. 149 is added only for MPT2. The filter, MPT3,
            // full-registration and any-registration sets are added on top.
            List<int> commands = new List<int>(new int[] { 1, 2, 3, 12, 13, 14, 15, 16, 48, 139, 143, 145, 150, 148 });
            if(IsMPT2)
                commands.Add(149);
            if(FiltersImplemented)
                commands.AddRange(new int[] { 212, 214 });
            // Example: on an MPT3 device with no registration, the list is 1, 2, 3, 12, 13, 14,
            // 15, 16, 48, 139, 143, 145, 150, 148, then 133, 152, 243. FiltersImplemented needs
            // IsMPT2, so 212 and 214 are never added for MPT3.
            if(IsMPT3)
                commands.AddRange(new int[] { 133, 152, 243 });
            if(Registered_Full)
                commands.AddRange(new int[] { 151, 208, 209, 211 });
            if(Registered_Full || Registered_Level_1)
                commands.Add(244);
            // The result reports only the last completed command, which is why each group below is
            // also checked with its own Readed flag.
            bool result = DoCommands(commands.ToArray());
            // Each view is refreshed only for commands marked as read. A partly failed run then
            // leaves earlier values in place instead of showing fields that were never filled.
            if(result) {
                // Commands that were not in this run keep their Readed flag from earlier runs. A
                // group read before is then redrawn from the same cached data.
                if(hartCommandManager.Commands[133].Readed)
                    SetView133();
                if(hartCommandManager.Commands[243].Readed)
                    SetView243();
                if(hartCommandManager.Commands[139].Readed)
                    SetView139();
                if(hartCommandManager.Commands[143].Readed)
                    SetView143();
                if(hartCommandManager.Commands[145].Readed)
                    SetView145();
                if(hartCommandManager.Commands[150].Readed)
                    SetView150();
                if(hartCommandManager.Commands[151].Readed)
                    SetView151();
                if(hartCommandManager.Commands[152].Readed)
                    SetView152();
                if(hartCommandManager.Commands[208].Readed)
                    SetView208();
                if(hartCommandManager.Commands[209].Readed)
                    SetView209();
                if(hartCommandManager.Commands[211].Readed)
                    SetView211();
                // The filter groups are redrawn only where filters exist, matching the condition
                // that added 212 and 214 to the list.
                if(FiltersImplemented) {
                    if(hartCommandManager.Commands[212].Readed)
                        SetView212();
                    if(hartCommandManager.Commands[214].Readed)
                        SetView214();
                }
                if(hartCommandManager.Commands[244].Readed)
                    SetView244();
                if(hartCommandManager.Commands[1].Readed)
                    SetView1();
                if(hartCommandManager.Commands[2].Readed)
                    SetView2();
                if(hartCommandManager.Commands[3].Readed)
                    SetView3();
                if(hartCommandManager.Commands[12].Readed)
                    SetView12();
                if(hartCommandManager.Commands[13].Readed)
                    SetView13();
                if(hartCommandManager.Commands[14].Readed)
                    SetView14();
                if(hartCommandManager.Commands[15].Readed)
                    SetView15();
                if(hartCommandManager.Commands[16].Readed)
                    SetView16();
                if(hartCommandManager.Commands[48].Readed)
                    SetView48();
            }
        }
        [CommandHandler("Write Conf")]
        public void WriteConfiguration(object sender, EventArgs args) {
            List<int> commands = new List<int>();
            // Every argument object is filled from the view before any Diff check, because Diff
            // compares these filled arguments with the cached device.
            try {
                ReadView6();
            } catch(Exception exc) {
                view.ShowException(exc.Message, exc.Source);
                return;
            }
            ReadView17();
            ReadView18();
            ReadView19();
            ReadView34();
            ReadView35();
            ReadView44();
            ReadView47();
            // The argument for 49 is filled under the same condition that later decides whether 49
            // may be queued at all.
            if(IsMPT2 || Registered_Full || Registered_Level_1) {
                ReadView49();
            }
            ReadView59();
            if(IsMPT3) {
                ReadView132();
                ReadView240();
                ReadView242();
            }
            ReadView140();
            ReadView144();
            ReadView146();
            // The argument for entry 198 is filled from the view here, but it is replaced with the
            // cached mode below when a restore is queued. In this method 198 is therefore never
            // sent with this view value.
            ReadView198();
            // Filter arguments are filled on every device, but they are queued only when
            // FiltersImplemented holds.
            ReadView213();
            ReadView215();

            // The parentheses follow C# precedence, where && binds tighter than ||. A write is
            // queued when none of the related reads or writes has succeeded yet, so there is no
            // baseline to compare against, or when the values taken from the view differ from the
            // cached device state. Most of the checks below use the same rule.
            if(!hartCommandManager.Commands[1].Readed && !hartCommandManager.Commands[3].Readed && !hartCommandManager.Commands[15].Readed && !hartCommandManager.Commands[44].Readed || hartCommandManager.Commands[44].CommandArgs.Diff(HartMasterService.Device))
                commands.Add(44);
            if(IsMPT2 || Registered_Full || Registered_Level_1) {
                // Example: right after a search, 145 and 146 are both unread, so 146 and 14 are
                // queued. After Read Conf has read 145, they are queued only if Diff reports a
                // change.
                if(!hartCommandManager.Commands[145].Readed && !hartCommandManager.Commands[146].Readed || hartCommandManager.Commands[146].CommandArgs.Diff(HartMasterService.Device)) {
                    commands.Add(146);
                    // Command 14 is queued right after 146, so the sensor information is read
                    // again after the sensor configuration changes. The result is shown at the end
                    // of this method.
                    commands.Add(14);
                }
            }
            if(IsMPT2 || Registered_Full || Registered_Level_1) {
                if(!hartCommandManager.Commands[144].Readed && !hartCommandManager.Commands[143].Readed || hartCommandManager.Commands[144].CommandArgs.Diff(HartMasterService.Device))
                    commands.Add(144);
            }
            if(IsMPT3) {
                if(Registered_Full || Registered_Level_1) {
                    if(!hartCommandManager.Commands[152].Readed && !hartCommandManager.Commands[240].Readed || hartCommandManager.Commands[240].CommandArgs.Diff(HartMasterService.Device))
                        commands.Add(240);
                }
            }
            // The polling address and the number of preambles are written only when they differ
            // from the cached device. The read and write state of those commands is not checked.
            if(hartCommandManager.Commands[6].CommandArgs.Diff(HartMasterService.Device))
                commands.Add(6);
            if(!hartCommandManager.Commands[12].Readed && !hartCommandManager.Commands[17].Readed || hartCommandManager.Commands[17].CommandArgs.Diff(HartMasterService.Device))
                commands.Add(17);
            if(!hartCommandManager.Commands[13].Readed && !hartCommandManager.Commands[18].Readed || hartCommandManager.Commands[18].CommandArgs.Diff(HartMasterService.Device))
                commands.Add(18);
            if(!hartCommandManager.Commands[16].Readed && !hartCommandManager.Commands[19].Readed || hartCommandManager.Commands[19].CommandArgs.Diff(HartMasterService.Device))
                commands.Add(19);
            if(!hartCommandManager.Commands[15].Readed && !hartCommandManager.Commands[34].Readed || hartCommandManager.Commands[34].CommandArgs.Diff(HartMasterService.Device))
                commands.Add(34);
            if(!hartCommandManager.Commands[15].Readed && !hartCommandManager.Commands[35].Readed || hartCommandManager.Commands[35].CommandArgs.Diff(HartMasterService.Device))
                commands.Add(35);
            if(!hartCommandManager.Commands[15].Readed && !hartCommandManager.Commands[47].Readed || hartCommandManager.Commands[47].CommandArgs.Diff(HartMasterService.Device))
                commands.Add(47);
            if(IsMPT2 || Registered_Full || Registered_Level_1) {
                // This rule differs from the others. 49 is queued whenever 14 has not been read,
                // even if 49 itself was sent earlier.
                if(!hartCommandManager.Commands[14].Readed || hartCommandManager.Commands[49].CommandArgs.Diff(HartMasterService.Device))
                    commands.Add(49);
            }
            if(hartCommandManager.Commands[59].CommandArgs.Diff(HartMasterService.Device))
                commands.Add(59);
            if(IsMPT3) {
                // The LCD settings on MPT3 are sent only when Diff finds a change, whatever the
                // read state.
                if(hartCommandManager.Commands[132].CommandArgs.Diff(HartMasterService.Device)) {
                    commands.Add(132);
                }
            }
            if(!hartCommandManager.Commands[139].Readed && !hartCommandManager.Commands[140].Readed || hartCommandManager.Commands[140].CommandArgs.Diff(HartMasterService.Device))
                commands.Add(140);

            if(FiltersImplemented) {
                if(!hartCommandManager.Commands[212].Readed && !hartCommandManager.Commands[213].Readed || hartCommandManager.Commands[213].CommandArgs.Diff(HartMasterService.Device))
                    commands.Add(213);
                if(!hartCommandManager.Commands[214].Readed && !hartCommandManager.Commands[215].Readed || hartCommandManager.Commands[215].CommandArgs.Diff(HartMasterService.Device))
                    commands.Add(215);
            }
            if(IsMPT3 && hartCommandManager.Commands[242].CommandArgs.Diff(HartMasterService.Device))
                commands.Add(242);

            // On MPT3 with registration, a device in ModPrzetwornika 0 is switched to 1 before
            // writes 49, 144 or 146. 1981 is inserted at the front so the switch runs first, and
            // 198 restores the cached mode after them.
            if(IsMPT3) {
                if(Registered_Full || Registered_Level_1) {
                    if(HartMasterService.Device.ModPrzetwornika == 0) {
                        if(commands.Contains(49) || commands.Contains(144) || commands.Contains(146)) {
                            (hartCommandManager.Commands[1981].CommandArgs as HartMasterService.HartCommand198Args).ModPrzetwornika = 1;
                            // Example: MPT3 with level 1, the device in mode 0, and the queue
                            // [146, 14, 17] becomes [1981, 146, 14, 17, 198].
                            commands.Insert(0, 1981);

                            (hartCommandManager.Commands[198].CommandArgs as HartMasterService.HartCommand198Args).ModPrzetwornika = HartMasterService.Device.ModPrzetwornika;
                            commands.Add(198);
                        }
                    }
                }
            }

            // Commands 38 and 210 are added after the 198 restore, so they run once the original
            // mode is back.
            if(commands.Count > 0 && view.AlwaysClearConfigurationChangedFlagAfterWrite)
                commands.Add(38);

            if(commands.Count > 0 && view.SetCurrentConfigAsDefaultAfterWrite) {
                if(Registered_Full || Registered_Level_1)
                    commands.Add(210);
            }
            // The sensor view is refreshed only when 14 was queued, the run ended with Result
            // true, and 14 itself completed.
            if(commands.Count > 0 && DoCommands(commands.ToArray()) && commands.Contains(14) && hartCommandManager.Commands[14].Readed) {
                SetView14(); //SensorMeasType could be changed
            }
        }
        [CommandHandler("Command0")]
        public void Command0(object sender, EventArgs args) {
            // SetView0 runs only after a successful run, so a failed read leaves the fields as
            // they were.
            if(DoCommands(0))
                SetView0();
        }
        [CommandHandler("Command1")]
        public void Command1(object sender, EventArgs args) {
            if(DoCommands(1))
                SetView1();
        }
        [CommandHandler("Command2")]
        public void Command2(object sender, EventArgs args) {
            if(DoCommands(2))
                SetView2();
        }
        [CommandHandler("Command1 and 2")]
        public void Command1and2(object sender, EventArgs args) {
            // Starts the background loop. CommandsInBackgroundCompleted repeats it while
            // AutoReadPVEnabled is set, and SetCommandsVisibility disables this command as long as
            // that flag is on.
            DoCommandsInBackground(new int[] { 1, 2, 3, 48 });
        }
        [CommandHandler("Command3")]
        public void Command3(object sender, EventArgs args) {
            // Command 48 is read in the same run, so the variables and their statuses are shown
            // together.
            if(DoCommands(new int[] { 3, 48 })) {
                SetView3();
                SetView48();
            }
        }
        [CommandHandler("Command6")]
        public void Command6(object sender, EventArgs args) {
            // Text that is not a byte stops this handler here, before anything is sent.
            ReadView6();
            DoCommands(6);
        }
        [CommandHandler("Command12 - Read message")]
        public void Command12(object sender, EventArgs args) {
            if(DoCommands(12))
                SetView12();
        }
        [CommandHandler("Command13 - Read tag, descriptor, date")]
        public void Command13(object sender, EventArgs args) {
            if(DoCommands(13))
                SetView13();
        }
        [CommandHandler("Command14")]
        public void Command14(object sender, EventArgs args) {
            if(DoCommands(14))
                SetView14();
        }
        [CommandHandler("Command15")]
        public void Command15(object sender, EventArgs args) {
            if(DoCommands(15))
                SetView15();
        }
        [CommandHandler("Command16 - Read final assembly number")]
        public void Command16(object sender, EventArgs args) {
            if(DoCommands(16))
                SetView16();
        }
        [CommandHandler("Command17 - Write message")]
        public void Command17(object sender, EventArgs args) {
            // The write handlers fill the shared argument object from the view and then send. They
            // do not read back or redraw the view afterwards.
            ReadView17();
            DoCommands(17);
        }
        [CommandHandler("Command18 - Write tag, descriptor, date")]
        public void Command18(object sender, EventArgs args) {
            ReadView18();
            DoCommands(18);
        }
        [CommandHandler("Command19 - Write final assembly number")]
        public void Command19(object sender, EventArgs args) {
            ReadView19();
            DoCommands(19);
        }
        [CommandHandler("Command34")]
        public void Command34(object sender, EventArgs args) {
            ReadView34();
            DoCommands(34);
        }
        [CommandHandler("Command35")]
        public void Command35(object sender, EventArgs args) {
            ReadView35();
            DoCommands(35);
        }
        [CommandHandler("Command36 - Span Button")]
        public void Command36(object sender, EventArgs args) {
            // After the span push, 15 is read in the same run, so the new range values show. The
            // run result reflects 15, the last command.
            if(DoCommands(36, 15))
                SetView15();
        }
        [CommandHandler("Command37 - Zero Button")]
        public void Command37(object sender, EventArgs args) {
            if(DoCommands(37, 15))
                SetView15();
        }
        [CommandHandler("Command38 - Reset Configuration Changed")]
        public void Command38(object sender, EventArgs args) {
            // Sent without arguments. The menu enables it only while the cached status has
            // ConfigurationChanged set.
            DoCommands(38);
        }
        [CommandHandler("Command40 - Fixed mode")]
        public void Command40(object sender, EventArgs args) {
            float fixedCurrent = String2Float(view.FixedCurrent);
            // Only a non-zero current asks for confirmation. A zero value is sent without asking.
            if(fixedCurrent != 0)
                if(MessageBox.Show("Loop should be removed from automatic control!", "WARNING", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                    return;
            HartMasterService.HartCommand40Args args1 = hartCommandManager.Commands[40].CommandArgs as HartMasterService.HartCommand40Args;
            args1.Current = String2Float(view.FixedCurrent);
            DoCommands(40);
        }
        [CommandHandler("Command42 - Reset")]
        public void Command42(object sender, EventArgs args) {
            DoCommands(42);
        }
        [CommandHandler("Command44 - Write PV Units")]
        public void Command44(object sender, EventArgs args) {
            ReadView44();
            DoCommands(44);
        }
        [CommandHandler("Command45 - Trim DAC Zero")]
        public void Command45(object sender, EventArgs args) {
            HartMasterService.TrimDACArgs args1 = hartCommandManager.Commands[45].CommandArgs as HartMasterService.TrimDACArgs;
            // The measured current from the view is sent as it is, and text that does not parse
            // becomes 0.
            args1.Current = String2Float(view.MeasuredCurrent);
            DoCommands(45);
        }
        [CommandHandler("Command46 - Trim DAC Gain")]
        public void Command46(object sender, EventArgs args) {
            HartMasterService.TrimDACArgs args1 = hartCommandManager.Commands[46].CommandArgs as HartMasterService.TrimDACArgs;
            args1.Current = String2Float(view.MeasuredCurrent);
            DoCommands(46);
        }
        [CommandHandler("Command47 - Write Transfer Fun")]
        public void Command47(object sender, EventArgs args) {
            ReadView47();
            DoCommands(47);
        }
        [CommandHandler("Command48 - Read additional status")]
        public void Command48(object sender, EventArgs args) {
            if(DoCommands(48))
                SetView48();
        }
        [CommandHandler("Command49 - Write PV sensor serial")]
        public void Command49(object sender, EventArgs args) {
            ReadView49();
            DoCommands(49);
        }
        [CommandHandler("Command59 - Set no of preambles")]
        public void Command59(object sender, EventArgs args) {
            ReadView59();
            DoCommands(59);
        }
        [CommandHandler("Command138 - Undo")]
        public void Command138(object sender, EventArgs args) {
            HartMasterService.HartCommand138Args undoArgs = hartCommandManager.Commands[138].CommandArgs as HartMasterService.HartCommand138Args;
            // The view's selection is cast directly to UndoType, so its numeric values must line
            // up with that enum.
            undoArgs.Undo = (MPT2Device.UndoType)view.ReturnToFactoryType;
            DoCommands(138);
        }
        [CommandHandler("Command139 - Read Imode")]
        public void Command139(object sender, EventArgs args) {
            if(DoCommands(139))
                SetView139();
        }
        [CommandHandler("Command140 - Write Imode")]
        public void Command140(object sender, EventArgs args) {
            ReadView140();
            DoCommands(140);
        }
        [CommandHandler("Command143")]
        public void Command143(object sender, EventArgs args) {
            // Readed is checked as well as the run result, so the view changes only when 143
            // itself answered.
            if(DoCommands(143) && hartCommandManager.Commands[143].Readed)
                SetView143();
        }
        [CommandHandler("Command144")]
        public void Command144(object sender, EventArgs args) {
            ReadView144();
            DoCommands(144);
        }
        [CommandHandler("Command145")]
        public void Command145(object sender, EventArgs args) {
            if(DoCommands(145) && hartCommandManager.Commands[145].Readed)
                SetView145();
        }
        [CommandHandler("Command146")]
        public void Command146(object sender, EventArgs args) {
            ReadView146();
            // 146 is followed by 14, and only a completed 14 redraws the sensor fields.
            if(DoCommands(146, 14) && hartCommandManager.Commands[14].Readed)
                SetView14();
        }
        [CommandHandler("Command153 - Read Head Sensor Limits")]
        public void Command153(object sender, EventArgs args) {
            if(DoCommands(153) && hartCommandManager.Commands[153].Readed)
                SetView153();
        }
        [CommandHandler("Command154 - Write Head Sensor Limits")]
        public void Command154(object sender, EventArgs args) {
            if(MessageBox.Show("Are you sure?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                List<int> commands = new List<int>();
                ReadView154();
                commands.Add(154);
                // Head sensor limits are written in ModPrzetwornika 1. With a registration (where
                // 1981 exists), when the device is in another mode, 1981 is inserted first and
                // 198 restores the cached mode afterwards. Command 14 is read again at the end so the new limits show.
                if((Registered_Full || Registered_Level_1) && HartMasterService.Device.ModPrzetwornika != 1) {
                    (hartCommandManager.Commands[1981].CommandArgs as HartMasterService.HartCommand198Args).ModPrzetwornika = 1;
                    commands.Insert(0, 1981);

                    (hartCommandManager.Commands[198].CommandArgs as HartMasterService.HartCommand198Args).ModPrzetwornika = HartMasterService.Device.ModPrzetwornika;
                    commands.Add(198);
                }
                commands.Add(14);
                // The run result reflects its last command, 14, so the view is redrawn only when
                // those limits were read back.
                if(DoCommands(commands.ToArray()))
                    SetView14();
            }
        }
        /// <summary>
        /// Turns the stored table format into the one the editor shows: X is multiplied by 100 and
        /// Y is mapped from the 0..1 range to 4..20. Example: (0.5, 0.25) becomes (50, 8). A null
        /// table stays null. Point is a value type, so the new array's elements can be assigned
        /// field by field.
        /// </summary>
        private MPT2HartCmd2.Point[] Convert01To420(MPT2HartCmd2.Point[] table) {
            if(table != null) {
                MPT2HartCmd2.Point[] newTable = new MPT2HartCmd2.Point[table.Length];
                for(int i = 0; i < newTable.Length; i++) {
                    newTable[i].X = table[i].X * 100;
                    // Y of 0 gives 4 and Y of 1 gives 20.
                    newTable[i].Y = 4.0f + 16.0f * table[i].Y;
                }
                return newTable;
            }
            return null;
        }

        /// <summary>
        /// The inverse of Convert01To420. Example: (50, 8) becomes (0.5, 0.25). The edited table
        /// goes through this conversion before it is compared or written.
        /// </summary>
        private MPT2HartCmd2.Point[] Convert420To01(MPT2HartCmd2.Point[] table) {
            if(table != null) {
                MPT2HartCmd2.Point[] newTable = new MPT2HartCmd2.Point[table.Length];
                for(int i = 0; i < newTable.Length; i++) {
                    // X of 100 gives 1, Y of 4 gives 0 and Y of 20 gives 1.
                    newTable[i].X = table[i].X / 100;
                    newTable[i].Y = (table[i].Y - 4.0f) / 16.0f;
                }
                return newTable;
            }
            return null;
        }
        [CommandHandler("Edit Output Table")]
        public void EditOutputTable(object sender, EventArgs args) {
            MPT2Device device = HartMasterService.Device;

            // A fresh editor is stored on the view, so Command148Read and Command148Write can
            // reach it through view.TableEditor.
            view.TableEditor = new UserOutTableEditor();

            // The editor is filled only if the point read succeeds. Otherwise it opens without the
            // device's points.
            Command148Read(sender, args);

            if(view.TableEditor.ShowDialog() == DialogResult.OK) {
                MPT2HartCmd2.Point[] user_table = Convert420To01(view.TableEditor.Points);

                // The table is written only if the number of points changed or any point differs
                // from the cached OutTable by exact Equals. A table that matches the device
                // exactly sends nothing.
                bool writeUserTable = !(device.OutTableInfo.NoOfRecords == user_table.Length);
                if(!writeUserTable) {
                    int noOfSamples = user_table.Length;
                    for(int i = 0; i < noOfSamples; i++) {
                        if(!device.OutTable[i].Equals(user_table[i])) {
                            writeUserTable = true;
                            break;
                        }
                    }
                }

                if(writeUserTable)
                    Command148Write(sender, args);
            }

            // The editor is closed and cleared in every case, so later read and add commands find
            // no editor and skip their editor updates.
            view.TableEditor.Close();
            view.TableEditor = null;

        }

        [CommandHandler("Command148 Read")]
        public void Command148Read(object sender, EventArgs args) {
            MPT2Device device = HartMasterService.Device;
            HartCommand[] cmds;

            UserTableInfo info = device.OutTableInfo;
            // The number of reads comes from the cached OutTableInfo. A table with no records
            // sends nothing and still counts as a success.
            cmds = new HartCommand[info.NoOfRecords];
            for(int i = 0; i < cmds.Length; i++) {
                HartMasterService.UserTablesCommandsArgs tableArgs = new HartMasterService.UserTablesCommandsArgs();
                tableArgs.SubCmd = 1;
                // Entry is a byte, so point indexes from 256 on would wrap. Subcommand 1 asks for
                // the point at that entry.
                tableArgs.Entry = (byte)i;
                // Fresh HartCommand objects are used rather than entry 148, so each point carries
                // its own arguments and the registered entry's Readed flag is not changed.
                cmds[i] = new HartCommand(148, new CommandInvoker(HartMasterService.Command148));
                cmds[i].Description = string.Format("Read User Output Linearyzation Table point {0} of {1}", i + 1, cmds.Length);
                cmds[i].CommandArgs = tableArgs;
            }

            if(DoCommands(cmds)) {
                if(view.TableEditor != null) {
                    // Points are converted to the editor's 4..20 form, and the info and status are
                    // copied from the cache.
                    view.TableEditor.Points = Convert01To420(device.OutTable);
                    view.TableEditor.TableInfo = device.OutTableInfo;
                    view.TableEditor.TableStatus = device.OutTableStatus.ToString();
                }

                UserTableInfo ut = device.OutTableInfo;
                // A table status other than OK is shown to the user after a successful read.
                if(ut.Status != UserTableInfoStatusFlags.OK)
                    view.DisplayMessage(device.OutTableInfo.Status.ToString(), "User Table Status");
            }
        }

        /// <summary>
        /// Fills the command list for writing the user output table: an optional switch of the
        /// transfer function to Linear, a reset of the table (subcommand 5), one write per point
        /// (subcommand 3), and an optional restore. The array is sized for all of these, noOfPoints
        /// + 3, and noOfCmds reports how many slots are used.
        /// </summary>
        private void GetCommandsToWriteOutTable(MPT2HartCmd2.Point[] points, int noOfPoints, out HartCommand[] commands, out int noOfCmds) {
            MPT2Device device = HartMasterService.Device;

            // Example: 5 points with the switch gives 47 (Linear), the reset, 5 writes and 47
            // restore, so all 8 slots are used. Without the switch only 6 of the 8 are used.
            commands = new HartCommand[noOfPoints + 3];
            noOfCmds = 0;

            // When neither 15 nor 47 has been read, the current transfer function is unknown, so
            // the switch and restore are always added. Otherwise they are added only when the
            // device is currently Special.
            bool changeTransferFun = true;
            if(hartCommandManager.Commands[15].Readed || hartCommandManager.Commands[47].Readed)
                changeTransferFun = device.TransferFunctionCode == TransferFunctionCodes.Special;

            if(changeTransferFun) {
                // A separate argument object keeps the registered 47 argument free for the restore
                // step at the end.
                HartMasterService.HartCommand47Args args1 = new HartMasterService.HartCommand47Args();
                args1.TransferFunction = TransferFunctionCodes.Linear;
                HartCommand cmd1 = new HartCommand(47, new CommandInvoker(HartMasterService.Command47));
                cmd1.CommandArgs = args1;
                cmd1.Description = hartCommandManager.Commands[47].Description;
                commands[noOfCmds++] = cmd1;
            }

            HartMasterService.UserTablesCommandsArgs userTableResetArgs = new HartMasterService.UserTablesCommandsArgs();
            // Subcommand 5 with entry 0 resets the table before the points are written.
            userTableResetArgs.SubCmd = 5;
            userTableResetArgs.Entry = 0;
            HartCommand resetUserTableCmd = new HartCommand(148, new CommandInvoker(HartMasterService.Command148));
            resetUserTableCmd.CommandArgs = userTableResetArgs;
            resetUserTableCmd.Description = string.Format("Reset user output table");
            commands[noOfCmds++] = resetUserTableCmd;

            for(int i = 0; i < noOfPoints; i++) {
                HartMasterService.UserTablesCommandsArgs uargs = new HartMasterService.UserTablesCommandsArgs();
                // Subcommand 3 writes point i. X and Y are already in the stored 0..1 form from
                // Convert420To01.
                uargs.SubCmd = 3;
                uargs.Entry = (byte)i;
                uargs.X = points[i].X;
                uargs.Y = points[i].Y;
                HartCommand wtcmd = new HartCommand(148, new CommandInvoker(HartMasterService.Command148));
                wtcmd.CommandArgs = uargs;
                wtcmd.Description = string.Format("Write user output table point {0} of {1}", i+1, noOfPoints);
                commands[noOfCmds++] = wtcmd;
            }

            if(changeTransferFun) {
                // The restore writes whatever transfer function the view holds now, using the
                // shared command 47 entry, not necessarily the value the device had before.
                ReadView47();
                commands[noOfCmds++] = hartCommandManager.Commands[47];
            }
        }
        [CommandHandler("Command148 Add")]
        public void Command148Write(object sender, EventArgs args) {
            if(view.TableEditor != null) {
                MPT2Device device = HartMasterService.Device;

                MPT2HartCmd2.Point[] points = Convert420To01(view.TableEditor.Points);
                int noOfPoints = points.Length;

                HartCommand[] allCommands;
                int noOfAllCommands;
                GetCommandsToWriteOutTable(points, noOfPoints, out allCommands, out noOfAllCommands);
                HartCommand[] commands = new HartCommand[noOfAllCommands];
                // Only the used slots are copied, because trailing null entries would break the
                // executor.
                Array.Copy(allCommands, commands, noOfAllCommands);

                bool result = DoCommands(commands);

                // Only the table info and status are refreshed. The points stay as the user edited
                // them.
                if(result) {
                    view.TableEditor.TableInfo = device.OutTableInfo;
                    view.TableEditor.TableStatus = device.OutTableStatus.ToString();
                }
            }
        }
        [CommandHandler("Edit Sensor Linearyzation Table")]
        public void EditLinearyzationTable(object sender, EventArgs args) {
            // Other users can open and view the table, but Command149Write is called only when
            // this flag is set.
            bool edit = (HartMasterService.Device.ManufacturerDeviceTypeCode == 122) || Registration.TheInstance.Registered; //Allow full edition for MPT-3 only for registered users.
            MPT2Device device = HartMasterService.Device;

            string inTableUnit;
            // Both 128 mV input ranges label the table input in ohms, and every other range in mV.
            // The output label follows the PV unit, with degC as the fallback.
            if(view.InputRange == InputRanges._400_Ohm || view.InputRange == InputRanges._2200_Ohm)
                inTableUnit = "Ω";
            else
                inTableUnit = "mV";

            string inTableOutUnit;
            // Volt also maps to "mV" and kOhm to "Ω", so the label names the base unit rather than
            // the exact PV unit.
            if(view.PVUnitsCode == UnitsCodes.mV || view.PVUnitsCode == UnitsCodes.Volt)
                inTableOutUnit = "mV";
            else
                if(view.PVUnitsCode == UnitsCodes.Ohm || view.PVUnitsCode == UnitsCodes.kOhm)
                inTableOutUnit = "Ω";
            else
                inTableOutUnit = CommonHartCmd.Enum.GetDescription(UnitsCodes.Celsius);

            view.TableEditor = new UserSensorTableEditor(inTableUnit, inTableOutUnit);

            Command149Read(sender, args);

            // The info and status are set again from the cache, so the editor shows them even when
            // the point read failed.
            view.TableEditor.TableInfo = device.LinTableInfo;
            view.TableEditor.TableStatus = device.LinTableStatus.ToString();

            if(view.TableEditor.ShowDialog() == DialogResult.OK) {
                // Unlike the output table, the sensor table points are compared and written
                // without any conversion.
                MPT2HartCmd2.Point[] user_table = view.TableEditor.Points;

                bool writeUserTable = !(device.LinTableInfo.NoOfRecords == user_table.Length);
                if(!writeUserTable) {
                    int noOfSamples = user_table.Length;
                    for(int i = 0; i < noOfSamples; i++) {
                        if(!device.LinTable[i].Equals(user_table[i])) {
                            writeUserTable = true;
                            break;
                        }
                    }
                }

                if(writeUserTable) {
                    if(edit)
                        Command149Write(sender, args);
                }
            }

            view.TableEditor.Close();
            view.TableEditor = null;
        }
        [CommandHandler("Command149 Read")]
        public void Command149Read(object sender, EventArgs args) {
            MPT2Device device = HartMasterService.Device;

            HartCommand[] cmds;

            UserTableInfo info = device.LinTableInfo;
            // The number of reads comes from the cached LinTableInfo, so it reflects the last time
            // the table info was read.
            cmds = new HartCommand[info.NoOfRecords];
            for(int i = 0; i < cmds.Length; i++) {
                HartMasterService.UserTablesCommandsArgs tableArgs = new HartMasterService.UserTablesCommandsArgs();
                tableArgs.SubCmd = 1;
                // Same point-by-point scheme as Command148Read, on command 149. Points go to the
                // editor without conversion.
                tableArgs.Entry = (byte)i;
                cmds[i] = new HartCommand(149, new CommandInvoker(HartMasterService.Command149));
                cmds[i].Description = string.Format("Read user sensor linearyzation table point {0} of {1}", i + 1, cmds.Length);
                cmds[i].CommandArgs = tableArgs;
            }

            if(DoCommands(cmds)) {
                if(view.TableEditor != null) {
                    view.TableEditor.Points = device.LinTable;
                    view.TableEditor.TableInfo = device.LinTableInfo;
                    view.TableEditor.TableStatus = device.LinTableStatus.ToString();
                }

                UserTableInfo ut = device.LinTableInfo;
                if(ut.Status != UserTableInfoStatusFlags.OK)
                    view.DisplayMessage(device.LinTableInfo.Status.ToString(), "User Table Status");
            }
        }

        /// <summary>
        /// Same layout as the output table: optionally switch the sensor type from UserTable to
        /// None, reset the table, write each point, then write the sensor type from the view. The
        /// array is sized noOfPoints + 3.
        /// </summary>
        private void GetCommandsToWriteLinearyzationTable(MPT2HartCmd2.Point[] points, int noOfPoints, out HartCommand[] commands, out int noOfCmds) {
            MPT2Device device = HartMasterService.Device;

            commands = new HartCommand[noOfPoints + 3];
            noOfCmds = 0;

            bool changeSensorType = true;
            // When neither 145 nor 146 has been read, the sensor type is unknown, so the switch is
            // always made.
            if(hartCommandManager.Commands[145].Readed || hartCommandManager.Commands[146].Readed)
                changeSensorType = device.SensorType == SensorTypes.UserTable;

            if(changeSensorType) {
                // The switch sends the view's range, connection, RJ type and measure type with
                // SensorType set to None.
                HartMasterService.HartCommand146Args args1 = new HartMasterService.HartCommand146Args();
                args1.InputRange = view.InputRange;
                args1.SensorConnection = view.SensorConnection;
                args1.RJType = view.RJType;
                args1.SensorType = SensorTypes.None;
                args1.MeasureType = view.SensorMeasType;
                HartCommand cmd1 = new HartCommand(146, new CommandInvoker(HartMasterService.Command146));
                cmd1.CommandArgs = args1;
                cmd1.Description = hartCommandManager.Commands[146].Description;
                commands[noOfCmds++] = cmd1;
            }

            HartMasterService.UserTablesCommandsArgs userTableResetArgs = new HartMasterService.UserTablesCommandsArgs();
            userTableResetArgs.SubCmd = 5;
            userTableResetArgs.Entry = 0;
            HartCommand resetUserTableCmd = new HartCommand(149, new CommandInvoker(HartMasterService.Command149));
            resetUserTableCmd.CommandArgs = userTableResetArgs;
            resetUserTableCmd.Description = string.Format("Reset user sensor linearyzation table");
            commands[noOfCmds++] = resetUserTableCmd;

            for(int i = 0; i < noOfPoints; i++) {
                HartMasterService.UserTablesCommandsArgs uargs = new HartMasterService.UserTablesCommandsArgs();
                uargs.SubCmd = 3;
                uargs.Entry = (byte)i;
                uargs.X = points[i].X;
                uargs.Y = points[i].Y;
                HartCommand wtcmd = new HartCommand(149, new CommandInvoker(HartMasterService.Command149));
                wtcmd.CommandArgs = uargs;
                wtcmd.Description = string.Format("Write user sensor linearyzation table point {0} of {1}", i + 1, noOfPoints);
                commands[noOfCmds++] = wtcmd;
            }

            if(changeSensorType) {
                HartMasterService.HartCommand146Args args1 = new HartMasterService.HartCommand146Args();
                args1.InputRange = view.InputRange;
                args1.SensorConnection = view.SensorConnection;
                args1.RJType = view.RJType;
                // The restore sends the view's sensor type, which is UserTable whenever the Edit
                // Sensor Linearyzation Table command is visible.
                args1.SensorType = view.SensorType;
                args1.MeasureType = view.SensorMeasType;
                HartCommand cmd1 = new HartCommand(146, new CommandInvoker(HartMasterService.Command146));
                cmd1.CommandArgs = args1;
                cmd1.Description = hartCommandManager.Commands[146].Description;
                commands[noOfCmds++] = cmd1;
            }
        }

        [CommandHandler("Command149 Add")]
        public void Command149Write(object sender, EventArgs args) {
            if(view.TableEditor != null) {
                MPT2Device device = HartMasterService.Device;

                MPT2HartCmd2.Point[] points = view.TableEditor.Points;
                int noOfPoints = view.TableEditor.Points.Length;

                HartCommand[] allCommands;
                int noOfAllCommands;
                GetCommandsToWriteLinearyzationTable(points, noOfPoints, out allCommands, out noOfAllCommands);
                if(noOfAllCommands == 0)
                    return;
                // The list is trimmed to the used slots because the array keeps unused null
                // entries at its end.
                List<HartCommand> query = new List<HartCommand>(allCommands);
                if(query.Count > noOfAllCommands)
                    query.RemoveRange(noOfAllCommands, query.Count - noOfAllCommands);

                // Only a device with type code 121 (IsMPT3) and a full registration gets the extra
                // sequence. It switches ModPrzetwornika to 1 if needed, sets it to 254 after the
                // table writes, waits, syncs and verifies bank 7, then restores the cached mode
                // with 198.
                bool tableExtensionsEnabled = HartMasterService.Device.ManufacturerDeviceTypeCode == 121 && Registration.TheInstance.Registered;

                if(tableExtensionsEnabled) {
                    if(HartMasterService.Device.ModPrzetwornika != 1) {
                        (hartCommandManager.Commands[1981].CommandArgs as HartMasterService.HartCommand198Args).ModPrzetwornika = 1;
                        // 1981 goes in front of everything, including the sensor-type switch, so
                        // the mode change is the first frame sent.
                        query.Insert(0, hartCommandManager.Commands[1981]);
                    }

                    (hartCommandManager.Commands[1982].CommandArgs as HartMasterService.HartCommand198Args).ModPrzetwornika = 254;
                    query.Add(hartCommandManager.Commands[1982]);
                    query.Add(hartCommandManager.Commands[-1]);

                    HartMasterService.HartCommand241Args headSyncArgs = (hartCommandManager.Commands[241].CommandArgs as HartMasterService.HartCommand241Args);
                    // The bank is set to 7 on the shared 241 and 239 arguments. A later Command241
                    // or Command239 sets them again from HeadSyncBank.
                    headSyncArgs.Bank = 7;
                    query.Add(hartCommandManager.Commands[241]);

                    HartMasterService.HartCommand239Args verifyArgs = (hartCommandManager.Commands[239].CommandArgs as HartMasterService.HartCommand239Args);
                    verifyArgs.Bank = 7;
                    query.Add(hartCommandManager.Commands[239]);

                    (hartCommandManager.Commands[198].CommandArgs as HartMasterService.HartCommand198Args).ModPrzetwornika = HartMasterService.Device.ModPrzetwornika;
                    query.Add(hartCommandManager.Commands[198]);
                }

                // Example: on MPT3 with full registration, mode 0, 3 points and a known type other
                // than UserTable, the order is 1981, reset, 3 writes, 1982, -1, 241, 239, 198.
                bool result = DoCommands(query.ToArray());

                // As with the output table, only the table info and status are refreshed after a
                // successful run.
                if(result) {
                    view.TableEditor.TableInfo = device.LinTableInfo;
                    view.TableEditor.TableStatus = device.LinTableStatus.ToString();
                }
            }
        }

        [CommandHandler("Command150 - Read temp ranges")]
        public void Command150(object sender, EventArgs args) {
            if(DoCommands(150) && hartCommandManager.Commands[150].Readed)
                SetView150();
        }
        [CommandHandler("Command151 - Read Mod Przetw")]
        public void Command151(object sender, EventArgs args) {
            if(DoCommands(151) && hartCommandManager.Commands[151].Readed)
                SetView151();
        }
        [CommandHandler("Command198 - Write Mod Przetw")]
        public void Command198(object sender, EventArgs args) {
            // The hex text from the view is parsed into the argument for entry 198 and then sent.
            ReadView198();
            DoCommands(198);
        }
        [CommandHandler("Command199 - Write DeviceID")]
        public void Command199(object sender, EventArgs args) {
            ReadView199();
            // Writing the device ID is always followed by 210 in the same run.
            DoCommands(199, 210);
        }
        [CommandHandler("Compensation start")]
        public void CompensationStart(object sender, EventArgs args) {
            if(MessageBox.Show("Are you sure?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                HartMasterService.HartCommand201Args startArgs = hartCommandManager.Commands[201].CommandArgs as HartMasterService.HartCommand201Args;
                // double.Parse throws on invalid text before any command is sent. Subcommand 0 on
                // 201 is followed by a status read with subcommand 2 on 2012 in the same run.
                startArgs.Delta = double.Parse(view.CompensationGrowth);
                // Subcommand 0 is the start request. Delta comes from the parsed growth value.
                startArgs.SubCmd = 0x00;
                HartMasterService.HartCommand201Args statusArgs = hartCommandManager.Commands[2012].CommandArgs as HartMasterService.HartCommand201Args;
                statusArgs.SubCmd = 0x02;
                if(DoCommands(201, 2012))
                    SetView201();
            }
        }
        [CommandHandler("Compensation stop")]
        public void CompensationStop(object sender, EventArgs args) {
            if(MessageBox.Show("Are you sure?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                HartMasterService.HartCommand201Args args1 = hartCommandManager.Commands[201].CommandArgs as HartMasterService.HartCommand201Args;
                args1.Delta = 0;
                // Subcommand 1 with a Delta of 0 is sent on entry 201, and the view is redrawn if
                // the run succeeds.
                args1.SubCmd = 0x01;
                if(DoCommands(201))
                    SetView201();
            }
        }
        [CommandHandler("Compensation status")]
        public void CompensationStatus(object sender, EventArgs args) {
            // Status uses entry 2012, so it does not overwrite the subcommand and Delta stored on
            // entry 201.
            HartMasterService.HartCommand201Args args1 = hartCommandManager.Commands[2012].CommandArgs as HartMasterService.HartCommand201Args;
            args1.Delta = 0;
            args1.SubCmd = 0x02;
            if(DoCommands(2012))
                SetView201();
        }

        [CommandHandler("Compensation Test Start")]
        public void CompensationTestStart(object sender, EventArgs args) {
            if(MessageBox.Show("Are you sure?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                HartMasterService.HartCommand201Args args1 = hartCommandManager.Commands[201].CommandArgs as HartMasterService.HartCommand201Args;
                args1.Delta = 0;
                // Subcommand 0x10 starts the test. The view is not redrawn, and Compensation Test
                // Status reads the results later.
                args1.SubCmd = 0x10;
                DoCommands(201);
            }
        }

        [CommandHandler("Compensation Test Status")]
        public void CompensationTestStatus(object sender, EventArgs args) {
            HartMasterService.HartCommand201Args args1 = hartCommandManager.Commands[2012].CommandArgs as HartMasterService.HartCommand201Args;
            args1.Delta = 0;
            // Subcommand 0x12 on entry 2012 reads the test status, and SetView201 shows it.
            args1.SubCmd = 0x12;
            if(DoCommands(2012))
                SetView201();
        }

        [CommandHandler("DCO Setup")]
        public void DCOSetup(object sender, EventArgs args) {
            // Runs 245 and, on success, shows the DCO configuration and error from the cache.
            if(DoCommands(245))
                SetView245();
        }
        [CommandHandler("Command202 - CalZero")]
        public void Command202(object sender, EventArgs args) {
            if(MessageBox.Show("Are you sure?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                ReadView202();
                // Same condition as Command149Write: type code 121 with full registration.
                // WriteConfiguration also accepts level 1.
                bool tableExtensionsEnabled = HartMasterService.Device.ManufacturerDeviceTypeCode == 121 && Registration.TheInstance.Registered;
                List<int> commands = new List<int>();
                commands.Add(202);

                if(tableExtensionsEnabled) {
                    // Unlike Command154, the switch to 1 is made only when the device is in mode
                    // 0. Any other mode runs the calibration as it is.
                    if(HartMasterService.Device.ModPrzetwornika == 0) {
                        (hartCommandManager.Commands[1981].CommandArgs as HartMasterService.HartCommand198Args).ModPrzetwornika = 1;
                        commands.Insert(0, 1981);

                        (hartCommandManager.Commands[198].CommandArgs as HartMasterService.HartCommand198Args).ModPrzetwornika = HartMasterService.Device.ModPrzetwornika;
                        commands.Add(198);
                    }
                }
                DoCommands(commands.ToArray());
            }
        }

        [CommandHandler("Command203 - CalGain")]
        public void Command203(object sender, EventArgs args) {
            if(MessageBox.Show("Are you sure?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                ReadView203();
                bool tableExtensionsEnabled = HartMasterService.Device.ManufacturerDeviceTypeCode == 121 && Registration.TheInstance.Registered;
                List<int> commands = new List<int>();
                commands.Add(203);

                // Same mode framing as Command202, for the gain step.
                if(tableExtensionsEnabled) {
                    if(HartMasterService.Device.ModPrzetwornika == 0) {
                        (hartCommandManager.Commands[1981].CommandArgs as HartMasterService.HartCommand198Args).ModPrzetwornika = 1;
                        commands.Insert(0, 1981);

                        (hartCommandManager.Commands[198].CommandArgs as HartMasterService.HartCommand198Args).ModPrzetwornika = HartMasterService.Device.ModPrzetwornika;
                        commands.Add(198);
                    }
                }
                DoCommands(commands.ToArray());
            }
        }

        [CommandHandler("Command216 - SetSVCal")]
        public void Command216(object sender, EventArgs args) {
            if(MessageBox.Show("Are you sure?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                ReadView216();
                // Both SV tables are read from the view and sent in one run, SV1 then SV2.
                ReadView217();
                DoCommands(216, 217);
            }
        }

        [CommandHandler("Command218 - ReadSVCal")]
        public void Command218(object sender, EventArgs args) {
            if(MessageBox.Show("Are you sure?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                // Both views are redrawn only when the run succeeds, and the result reflects the
                // last command, 219.
                if(DoCommands(218, 219)) {
                    SetView218();
                    SetView219();
                }
            }
        }

        [CommandHandler("Command220 - CalZero")]
        public void Command220(object sender, EventArgs args) {
            if(MessageBox.Show("Are you sure?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                ReadView220();
                // The SV calibration handlers send their single command without any mode framing.
                DoCommands(220);
            }
        }

        [CommandHandler("Command221 - CalGain")]
        public void Command221(object sender, EventArgs args) {
            if(MessageBox.Show("Are you sure?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                ReadView221();
                DoCommands(221);
            }
        }

        [CommandHandler("Command222 - CalZero")]
        public void Command222(object sender, EventArgs args) {
            if(MessageBox.Show("Are you sure?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                ReadView222();
                DoCommands(222);
            }
        }

        [CommandHandler("Command223 - CalGain")]
        public void Command223(object sender, EventArgs args) {
            if(MessageBox.Show("Are you sure?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                ReadView223();
                DoCommands(223);
            }
        }

        [CommandHandler("Command206")]
        public void Command206(object sender, EventArgs args) {
            // Registration is checked live here, not through the snapshot fields.
            if(Registration.TheInstance.Registered) {
                if(MessageBox.Show("Are you sure?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                    ReadView206();
                    DoCommands(206);
                }
            }
        }

        [CommandHandler("Command207 - Write temp ranges")]
        public void Command207(object sender, EventArgs args) {
            if(Registration.TheInstance.Registered) {
                if(MessageBox.Show("Are you sure?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                    ReadView207();
                    DoCommands(207);
                }
            }
        }

        [CommandHandler("Command208 - Read DAC compensation coeficients")]
        public void Command208(object sender, EventArgs args) {
            if(DoCommands(208))
                SetView208();
        }

        [CommandHandler("Command209 - Read PWM calibration coeficients")]
        public void Command209(object sender, EventArgs args) {
            if(DoCommands(209))
                SetView209();
        }
        [CommandHandler("Command210 - Set default")]
        public void Command210(object sender, EventArgs args) {
            // 210 is sent only with a registration level, using the snapshot fields.
            if(Registered_Full || Registered_Level_1)
                DoCommands(210);
        }

        [CommandHandler("Command211 - Read CPU temp coef.")]
        public void Command211(object sender, EventArgs args) {
            if(DoCommands(211) && hartCommandManager.Commands[211].Readed)
                SetView211();
        }
        //HeadSync
        [CommandHandler("Command241 - Head sync")]
        public void Command241(object sender, EventArgs args) {
            List<int> commands = new List<int>();

            HartMasterService.HartCommand241Args headSyncArgs = (hartCommandManager.Commands[241].CommandArgs as HartMasterService.HartCommand241Args);
            // The bank comes from the view. SetCommandsVisibility disables this command when that
            // bank is 0xFF.
            headSyncArgs.Bank = view.HeadSyncBank;
            commands.Add(241);

            HartMasterService.HartCommand239Args verifyArgs = (hartCommandManager.Commands[239].CommandArgs as HartMasterService.HartCommand239Args);
            verifyArgs.Bank = view.HeadSyncBank;
            commands.Add(239);

            // Head sync and its check run with ModPrzetwornika 254. When the device is in another
            // mode, the switch goes first, followed at index 1 by the wait command -1, and 198
            // restores the cached mode at the end.
            if(HartMasterService.Device.ModPrzetwornika != 254) {
                (hartCommandManager.Commands[1981].CommandArgs as HartMasterService.HartCommand198Args).ModPrzetwornika = 254;
                commands.Insert(0, 1981);
                commands.Insert(1, -1);

                (hartCommandManager.Commands[198].CommandArgs as HartMasterService.HartCommand198Args).ModPrzetwornika = HartMasterService.Device.ModPrzetwornika;
                commands.Add(198);
            }

            if(DoCommands(commands.ToArray())) {
                // A result of 0x0100 is treated as success. Any other value is shown to the user
                // as the byte where verification failed.
                ushort verificationResult = HartMasterService.Device.Command239Result;
                if(verificationResult != 0x0100) {
                    // Example: a result of 37 shows "Verification error at byte 37!".
                    string message = string.Format("Verification error at byte {0}!", verificationResult);
                    view.DisplayMessageBox(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
        }
        [CommandHandler("Command239 - Verify head sync")]
        public void Command239(object sender, EventArgs args) {
            List<int> commands = new List<int>();
            HartMasterService.HartCommand239Args args1 = (hartCommandManager.Commands[239].CommandArgs as HartMasterService.HartCommand239Args);
            args1.Bank = view.HeadSyncBank;
            commands.Add(239);

            // The same mode frame as in Command241 is used, wrapped around the check alone.
            if(HartMasterService.Device.ModPrzetwornika != 254) {
                (hartCommandManager.Commands[1981].CommandArgs as HartMasterService.HartCommand198Args).ModPrzetwornika = 254;
                commands.Insert(0, 1981);
                commands.Insert(1, -1);

                (hartCommandManager.Commands[198].CommandArgs as HartMasterService.HartCommand198Args).ModPrzetwornika = HartMasterService.Device.ModPrzetwornika;
                commands.Add(198);
            }

            // The check after the run is the same as in Command241.
            if(DoCommands(commands.ToArray())) {
                ushort verificationResult = HartMasterService.Device.Command239Result;
                if(verificationResult != 0x0100) {
                    string message = string.Format("Verification error at byte {0}!", verificationResult);
                    view.DisplayMessageBox(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
        }

        [CommandHandler("Command246 - Write Sec Code")]
        public void Command246(object sender, EventArgs args) {
            ChangeSecurityCodeDlg dlg = new ChangeSecurityCodeDlg();
            if(dlg.ShowDialog() == DialogResult.OK) {
                // Both codes must be non-empty. Any exception from building the codes or sending
                // them is shown instead of propagating.
                if(dlg.OldSecurityCode != string.Empty && dlg.NewSecurityCode != string.Empty) {
                    try {
                        HartMasterService.HartCommand246Args args1 = (hartCommandManager.Commands[246].CommandArgs as HartMasterService.HartCommand246Args);
                        args1.OldCode = new MPT2HartCmd2.CustomerSecurityCode(dlg.OldSecurityCode);
                        args1.NewCode = new MPT2HartCmd2.CustomerSecurityCode(dlg.NewSecurityCode);
                        DoCommands(246);
                    } catch(Exception exc) {
                        view.ShowException(exc.Message, exc.Source);
                    }
                } else {
                    view.ShowException("Invalid code", "Change security code");
                }
            }
        }

        [CommandHandler(" Command247 - Write Prot Code")]
        public void Command247(object sender, EventArgs args) {
            EnterSecurityCodeDlg dlg = new EnterSecurityCodeDlg();
            if(dlg.ShowDialog() == DialogResult.OK) {
                try {
                    HartMasterService.HartCommand247Args args1 = (hartCommandManager.Commands[247].CommandArgs as HartMasterService.HartCommand247Args);
                    args1.SecurityCode = new MPT2HartCmd2.CustomerSecurityCode(dlg.CustomerSecurityCode);
                    // The write protect value from the view is cast to a byte for the argument.
                    args1.WriteProtectCode = (byte)(view.WriteProtectCode);
                    DoCommands(247);
                } catch(Exception exc) {
                    view.ShowException(exc.Message, exc.Source);
                }
            }
        }
        [CommandHandler("Command249")]
        public void Command249(Object sender, EventArgs args) {
            // The timer is off while the block reads run, so a tick cannot start a second run over
            // the first. It is switched back on at the end.
            timer.Enabled = false;
            List<int> commands = new List<int>();

            // Block 255 is queued first. The read order follows the order of these checks.
            if(view.CompensationBlockReadEnabled)
                commands.Add(255);
            if(view.InputBlockReadEnabled)
                commands.Add(249);
            if(view.CalibrationBlockReadEnabled)
                commands.Add(250);
            if(view.CJCBlockReadEnabled)
                commands.Add(251);
            if(view.LinearyzationBlockReadEnabled)
                commands.Add(252);
            if(view.ArithmeticsBlockReadEnabled)
                commands.Add(253);
            if(view.OutputBlockReadEnabled)
                commands.Add(254);

            // The views are redrawn only after a successful run, for the groups whose checkboxes
            // are set at this point.
            if(commands.Count > 0 && DoCommands(commands.ToArray())) {
                if(view.CompensationBlockReadEnabled)
                    SetView255();
                if(view.InputBlockReadEnabled)
                    SetView249();
                if(view.CalibrationBlockReadEnabled)
                    SetView250();
                if(view.CJCBlockReadEnabled)
                    SetView251();
                if(view.LinearyzationBlockReadEnabled)
                    SetView252();
                if(view.ArithmeticsBlockReadEnabled)
                    SetView253();
                if(view.OutputBlockReadEnabled)
                    SetView254();
                // A log line is appended only while RefreshCmd255 is set and a log file name is
                // present.
                if(view.RefreshCmd255) {
                    if(LoggingEnagled)
                        SaveValuesToLogFile();
                }
            }
            timer.Enabled = true;
        }

        /// <summary>
        /// Any log file name other than the empty string turns logging on.
        /// </summary>
        private bool LoggingEnagled { get { return view.LogFileName != ""; } }
        /// <summary>
        /// The header is written only when the file does not exist yet, so changing the selected
        /// blocks later leaves a header that does not match the records. Only the output block
        /// group ends the line, so with that group off, header and records run on together.
        /// </summary>
        private void SaveValuesToLogFile() {
            bool newFile = !System.IO.File.Exists(view.LogFileName);
            // AppendText creates a missing file, so newFile is worked out first to know whether a
            // header is needed.
            using(System.IO.StreamWriter sw = System.IO.File.AppendText(view.LogFileName)) {
                if(newFile) {
                    sw.Write("Date Time");
                    if(view.CompensationBlockReadEnabled)
                        sw.Write(" Temp AIN1 {Status} AIN2 {Status} AIN1_Comp {Status} AIN2_Comp {Status}");
                    if(view.InputBlockReadEnabled)
                        sw.Write(" Chan0_Nk {Status} Chan1_Nk {Status} CJ_Res {Status} CJ_Temp {Status}");
                    if(view.CalibrationBlockReadEnabled)
                        sw.Write(" Chan0 {Status} Chan1 {Status}");
                    if(view.CJCBlockReadEnabled)
                        sw.Write(" Chan0_CJComp {Status} Chan1_CJComp {Status}");
                    if(view.LinearyzationBlockReadEnabled)
                        sw.Write(" Chan0_Lin {Status} Chan1_Lin {Status}");
                    if(view.ArithmeticsBlockReadEnabled)
                        sw.Write(" Primary {Status}, Secondary1 {Status}, Secondary2 {Status}");
                    if(view.OutputBlockReadEnabled)
                        sw.WriteLine(" PV {Status}, PVPR {Status}, PVI {Status}, PVI_Cal {Status}");
                }

                MPT2Device device = HartMasterService.Device;
                sw.Write(System.DateTime.Now);
                if(view.CompensationBlockReadEnabled) {
                    // The compensation group writes TempAdc255 first and then the four values,
                    // matching the "Temp AIN1 ..." header.
                    sw.Write(" {0}", device.TempAdc255);
                    sw.Write(" {0} {1} {2} {3}", device.AIN1, device.AIN2, device.AIN1_Comp, device.AIN2_Comp);
                }
                if(view.InputBlockReadEnabled)
                    sw.Write(" {0} {1} {2} {3}", device.Chan0_Nk, device.Chan1_Nk, device.CjRez, device.CJ_Temp);
                if(view.CalibrationBlockReadEnabled)
                    sw.Write(" {0} {1}", device.Chan0, device.Chan1);
                if(view.CJCBlockReadEnabled)
                    sw.Write(" {0} {1}", device.Chan0_CJComp, device.Chan1_CJComp);
                if(view.LinearyzationBlockReadEnabled)
                    sw.Write(" {0} {1}", device.Chan0_Lin, device.Chan1_Lin);
                if(view.ArithmeticsBlockReadEnabled)
                    sw.Write(" {0} {1} {2}", device.PrimaryValue_NoDamp, device.SecondaryValue1, device.SecondaryValue2);
                if(view.OutputBlockReadEnabled)
                    sw.WriteLine(" {0} {1} {2} {3}", device.PV, device.PvPr, device.PVI, device.PviCal);
            }
        }
        [CommandHandler("Command204")]
        public void Command204(object sender, EventArgs args) {
            if(Registration.TheInstance.Registered) {
                if(MessageBox.Show("Are you sure?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                    ReadView204();
                    DoCommands(204);
                }
            }
        }
        [CommandHandler("Command205")]
        public void Command205(object sender, EventArgs args) {
            if(Registration.TheInstance.Registered) {
                if(MessageBox.Show("Are you sure?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                    ReadView205();
                    DoCommands(205);
                }
            }
        }
        [CommandHandler("Output compensation")]
        public void OutputCompensationAndCalibration(object sender, EventArgs args) {
            if(Registration.TheInstance.Registered) {
                if(MessageBox.Show("Are you sure?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                    ReadView204();
                    ReadView205();
                    // Both arguments are filled before the run, and 204 is sent before 205.
                    DoCommands(new int[] { 204, 205 });
                }
            }
        }
        [CommandHandler("Read out compens coef.")]
        public void ReadOutputCompensationAndCalibrationCoef(object sender, EventArgs args) {
            // Both sets are read in one run, and the views are redrawn only on success.
            if(DoCommands(new int[] { 208, 209 })) {
                SetView208();
                SetView209();
            }
        }
        [CommandHandler("Command200 - SetTBCCR3")]
        public void Command200(object sender, EventArgs args) {
            // The value is cut to 16 bits and sent as the two bytes BitConverter gives, in the
            // machine's byte order, to RAM address 408. The view is updated only when exactly 2
            // bytes come back.
            ushort tbccr3 = (ushort)String2Int(view.TBCCR3Value);
            byte[] tbccr3Bytes = BitConverter.GetBytes(tbccr3);

            // A fresh command and argument object are built on each click instead of using a
            // registered entry.
            HartMasterService.HartCommand200Args args1 = new HartMasterService.HartCommand200Args();

            args1.SubCmd = 1;    //RAM command
            args1.Address = 408;
            args1.Data = tbccr3Bytes;
            args1.Nob = 2;
            args1.ReplyData = new byte[16];

            HartCommand command = new HartCommand(200, new CommandInvoker(HartMasterService.Command200));
            command.Description = "Write PWM";
            command.CommandArgs = args1;
            // The reply is decoded with BitConverter in the same byte order used to send. Example:
            // 1000 is sent as E8 03 on a little-endian machine.
            if(DoCommands(command) && args1.ReplyNob == 2) {
                tbccr3 = BitConverter.ToUInt16(args1.ReplyData, 0);
                view.TBCCR3Value = tbccr3.ToString();
            }
        }
        /// <summary>
        /// The values only select a case in SplitArray. The subcommand numbers are set there, not
        /// taken from these values.
        /// </summary>
        private enum MemoryType { RAM = 0, Flash = 1, EEPROM = 2 };
        /// <summary>
        /// Splits the write into chunks of at most 16 bytes, each sent as its own command 200
        /// frame. For EEPROM, a chunk is also cut at the next 32-byte row boundary, so no frame
        /// crosses a row. Example: EEPROM at address 28 with length 20 gives 4 bytes at 28..31,
        /// then 16 bytes at 32..47.
        /// </summary>
        private void SplitArray(MemoryType type, ushort address, byte[] buffer, int length, out HartCommand[] cmds) {
            string description = "Write memory";
            // This count only sizes the list at the start. EEPROM row clipping can produce more
            // chunks than length/16 rounded up, and the list then grows. Example: 20 bytes at
            // address 28 make 2 chunks, the same as the estimate, but 32 bytes at address 28 make
            // 3 chunks (4, 16 and 12) against an estimate of 2.
            int noOfCmds = length / 16;
            if(length % 16 != 0)
                noOfCmds++;
            List<HartCommand> commands = new List<HartCommand>(noOfCmds);
            for(int i = 0; i < length;) {
                // Example: RAM with 40 bytes gives chunks of 16, 16 and 8.
                byte localLength = (byte)Math.Min(16, length - i);
                if(type == MemoryType.EEPROM) {
                    // Write in 32 byte row areas

                    ushort localAddr = (ushort)(address % 32);
                    // Example: address 40 is at position 8 in its row, which leaves 24, so a
                    // 16-byte chunk fits whole.
                    ushort bytesLeftInRow = (ushort)(32 - localAddr);
                    localLength = (byte)Math.Min(localLength, bytesLeftInRow);
                }

                HartMasterService.HartCommand200Args args = new HartMasterService.HartCommand200Args();
                switch(type) {
                    case MemoryType.RAM:
                        // The write subcommands are 1 for RAM, 129 for Flash and 65 for EEPROM.
                        // MakeCmd200ListForRead uses 0 and 64 for the matching reads.
                        args.SubCmd = 1;
                        description = "Write RAM";
                        break;
                    case MemoryType.Flash:
                        args.SubCmd = 129;
                        description = "Write Flash memory";
                        break;
                    case MemoryType.EEPROM:
                        args.SubCmd = 65;
                        description = "Write head EEPROM";
                        break;
                }
                args.Address = address;
                args.Data = new byte[localLength];
                args.Nob = localLength;
                // The reply buffer has the chunk's size.
                args.ReplyData = new byte[localLength];
                // Copies only this chunk's bytes. The caller has already checked that size does
                // not exceed the source length, so the copy stays inside the buffer.
                Array.Copy(buffer, i, args.Data, 0, localLength);

                HartCommand cmd = new HartCommand(200, new CommandInvoker(HartMasterService.Command200));
                cmd.Description = description;
                cmd.CommandArgs = args;
                commands.Add(cmd);

                // The address and the source offset move forward together by the chunk actually
                // sent, so a clipped chunk is followed by one that starts exactly on the row
                // boundary. The ushort address wraps past 0xFFFF, because the addition is
                // unchecked.
                address += localLength;
                i += localLength;
            }
            cmds = commands.ToArray();
        }
        /// <summary>
        /// Builds read frames of at most 16 bytes each. The count is dataSize/16 rounded up, so 40
        /// bytes make 3 frames of 16, 16 and 8 bytes. A size of 0 makes no frames.
        /// </summary>
        private void MakeCmd200ListForRead(bool eeprom, ushort address, int dataSize, out HartCommand[] cmds) {
            int noOfCmds = dataSize / 16;
            if(dataSize % 16 != 0)
                noOfCmds++;
            cmds = new HartCommand[noOfCmds];
            for(int i = 0; i < noOfCmds; i++) {
                int offset = i * 16;
                byte nob = (byte)Math.Min(16, dataSize - offset);

                HartMasterService.HartCommand200Args args = new HartMasterService.HartCommand200Args();

                if(eeprom) {
                    //EEPROM:
                    args.SubCmd = 64;
                } else {
                    //RAM
                    args.SubCmd = 0;
                }
                // Each frame's address is the start address plus 16 times its index. The sum is
                // cast to ushort, so it wraps above 0xFFFF.
                args.Address = (ushort)(address + offset);
                args.Data = null;
                args.Nob = nob;
                // The reply buffer is always 16 bytes, the largest chunk, whatever nob asks for.
                // BuildMemory copies only ReplyNob bytes from it.
                args.ReplyData = new byte[16];

                HartCommand cmd = new HartCommand(200, new CommandInvoker(HartMasterService.Command200));
                cmd.Description = "Read memory";
                if(eeprom)
                    cmd.Description = "Read head EEPROM";
                cmd.CommandArgs = args;
                cmds[i] = cmd;
            }
        }

        /// <summary>
        /// Puts the reply of every command 200 into the buffer at its offset from the start
        /// address. Other commands in the list, such as the mode switches added for EEPROM, are
        /// skipped by the No check. ReplyNob, not the requested Nob, sets how much is copied, so a
        /// short reply fills only part of its slot.
        /// </summary>
        private void BuildMemory(HartCommand[] cmds, ushort address, byte[] buffer) {
            int offset;
            for(int i = 0; i < cmds.Length; i++) {
                if(cmds[i].No == 200) {
                    HartMasterService.HartCommand200Args args = (cmds[i].CommandArgs as HartMasterService.HartCommand200Args);
                    // Example: with a start address of 100, the frame at 116 goes to offset 16 in
                    // the buffer.
                    offset = args.Address - address;
                    // A reply that would land before the buffer start or run past its end stops
                    // the whole rebuild. Chunks already copied stay in the buffer, and later
                    // chunks are left as zeros.
                    if(offset < 0 || (offset + args.ReplyNob) > buffer.Length) {
                        view.ShowException("Data out of range", "Memory read");
                        return;
                    }
                    Array.Copy(args.ReplyData, 0, buffer, offset, args.ReplyNob);
                }
            }
        }
        [CommandHandler("Read memory with cmd 200")]
        public void ReadMemory(object sender, EventArgs args) {
            HartCommand[] memoryReadCmds;
            ushort address = view.MemoryFromAddress;
            int size = view.MemorySize;
            // view.EEPROM chooses between the two read subcommands. Any other memory type is read
            // with the RAM subcommand.
            MakeCmd200ListForRead(view.EEPROM, address, size, out memoryReadCmds);
            // EEPROM reads are framed by a mode change. 1982 sets ModPrzetwornika to 254 first,
            // and 151 then reads the mode back. 198 runs last and writes back the value cached in
            // Device at the time this list is built.
            if(view.EEPROM) {
                List<HartCommand> query = new List<HartCommand>(memoryReadCmds);
                (hartCommandManager.Commands[1982].CommandArgs as HartMasterService.HartCommand198Args).ModPrzetwornika = 254;
                query.Insert(0, hartCommandManager.Commands[1982]);
                query.Insert(1, hartCommandManager.Commands[151]);
                (hartCommandManager.Commands[198].CommandArgs as HartMasterService.HartCommand198Args).ModPrzetwornika = HartMasterService.Device.ModPrzetwornika;
                query.Add(hartCommandManager.Commands[198]);
                memoryReadCmds = query.ToArray();
            }
            DoCommands(memoryReadCmds);
            // The buffer is filled even if DoCommands reports a failure. Frames that got no reply
            // contribute whatever ReplyNob holds for them.
            byte[] buffer = new byte[size];
            BuildMemory(memoryReadCmds, address, buffer);
            view.Memory = buffer;
        }
        [CommandHandler("Write memory with cmd 200")]
        public void WriteMemory(object sender, EventArgs args) {
            byte[] source = view.Memory;
            int size = view.MemorySize;
            MemoryType type;
            // RAM takes priority if both RAM and EEPROM are checked. Flash is used when neither
            // is.
            if(view.RAM)
                type = MemoryType.RAM;
            else
                if(view.EEPROM)
                type = MemoryType.EEPROM;
            else
                type = MemoryType.Flash;
            ushort address = view.MemoryFromAddress;
            // A size larger than the edited buffer is refused before anything is sent. A smaller
            // size writes only the first size bytes.
            if(size > source.Length) {
                view.ShowException("Size mismatch", "Write memory");
                return;
            }

            HartCommand[] memoryWriteCmds;

            SplitArray(type, address, source, size, out memoryWriteCmds);

            // EEPROM writes use the same frame as EEPROM reads: switch to 254, read back with 151,
            // do the writes, then restore the cached ModPrzetwornika with 198. RAM and Flash
            // writes are sent without this frame.
            if(view.EEPROM) {
                List<HartCommand> query = new List<HartCommand>(memoryWriteCmds);
                (hartCommandManager.Commands[1982].CommandArgs as HartMasterService.HartCommand198Args).ModPrzetwornika = 254;
                query.Insert(0, hartCommandManager.Commands[1982]);
                query.Insert(1, hartCommandManager.Commands[151]);
                (hartCommandManager.Commands[198].CommandArgs as HartMasterService.HartCommand198Args).ModPrzetwornika = HartMasterService.Device.ModPrzetwornika;
                query.Add(hartCommandManager.Commands[198]);
                memoryWriteCmds = query.ToArray();
            }
            DoCommands(memoryWriteCmds);
        }
        #region Commands visibility
        /// <summary>
        /// Recomputes the enabled and visible state of every named menu command from the port, the
        /// cached device and registration. The names must match the CommandHandler strings exactly,
        /// including the leading space in " Command247 - Write Prot Code".
        /// </summary>
        public void SetCommandsVisibility() {
            MPT2Device device = HartMasterService.Device;

            // Closing and searching depend only on the port being open.
            CommandsManager.Commands["CloseCom"].Enabled = HartMasterService.PortIsOpen;
            CommandsManager.Commands["Search for device"].Enabled = HartMasterService.PortIsOpen;

            // A ManufacturerIdentificationCode of 0 means no device has been identified yet, and
            // it disables every device command.
            CommandsManager.Commands["Read Conf"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Write Conf"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);

            // Command 0 needs only an open port, because it is what identifies a device.
            CommandsManager.Commands["Command0"].Enabled = HartMasterService.PortIsOpen;
            CommandsManager.Commands["Command1"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command2"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            // Disabled while the automatic PV loop runs, so a second loop cannot be started over
            // the first.
            CommandsManager.Commands["Command1 and 2"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0) && !view.AutoReadPVEnabled;
            CommandsManager.Commands["Command3"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command6"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);

            CommandsManager.Commands["Command12 - Read message"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command13 - Read tag, descriptor, date"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command14"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command15"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command16 - Read final assembly number"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command17 - Write message"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command18 - Write tag, descriptor, date"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command19 - Write final assembly number"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command34"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command35"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);

            CommandsManager.Commands["Command36 - Span Button"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command37 - Zero Button"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            // Clearing the configuration-changed flag is offered only while the device reports
            // that flag.
            CommandsManager.Commands["Command38 - Reset Configuration Changed"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0) && (byte)(device.Status.FieldDeviceStatus & FieldDeviceStatusFlags.ConfigurationChanged) == (byte)FieldDeviceStatusFlags.ConfigurationChanged;
            CommandsManager.Commands["Command40 - Fixed mode"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command42 - Reset"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command44 - Write PV Units"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            // Trimming the DAC zero needs fixed current mode with the cached current at exactly
            // 4.0 mA. Trimming the gain needs exactly 20.0 mA.
            CommandsManager.Commands["Command45 - Trim DAC Zero"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0) && (byte)(device.Status.FieldDeviceStatus & FieldDeviceStatusFlags.PrimaryVariableAnalogOutputFixed) == (byte)FieldDeviceStatusFlags.PrimaryVariableAnalogOutputFixed && device.Current == 4.0f;
            CommandsManager.Commands["Command46 - Trim DAC Gain"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0) && (byte)(device.Status.FieldDeviceStatus & FieldDeviceStatusFlags.PrimaryVariableAnalogOutputFixed) == (byte)FieldDeviceStatusFlags.PrimaryVariableAnalogOutputFixed && device.Current == 20.0f;
            CommandsManager.Commands["Command47 - Write Transfer Fun"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command48 - Read additional status"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command49 - Write PV sensor serial"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command59 - Set no of preambles"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command138 - Undo"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command139 - Read Imode"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command140 - Write Imode"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command143"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command144"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command145"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command146"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command150 - Read temp ranges"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command151 - Read Mod Przetw"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            // The head sensor limit commands are offered only for MPT3.
            CommandsManager.Commands["Command153 - Read Head Sensor Limits"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0) && IsMPT3;
            CommandsManager.Commands["Command154 - Write Head Sensor Limits"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0) && IsMPT3;
            CommandsManager.Commands["Command198 - Write Mod Przetw"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command199 - Write DeviceID"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);

            // Calibration of zero and gain uses the live registration check, not the snapshot
            // fields.
            CommandsManager.Commands["Command202 - CalZero"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0) && (IsMPT2 || Registration.TheInstance.Registered);
            CommandsManager.Commands["Command203 - CalGain"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0) && (IsMPT2 || Registration.TheInstance.Registered);
            CommandsManager.Commands["Command216 - SetSVCal"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0) && (IsMPT3);
            CommandsManager.Commands["Command218 - ReadSVCal"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0) && (IsMPT3);
            CommandsManager.Commands["Command220 - CalZero"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0) && (IsMPT3);
            CommandsManager.Commands["Command221 - CalGain"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0) && (IsMPT3);
            CommandsManager.Commands["Command222 - CalZero"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0) && (IsMPT3);
            CommandsManager.Commands["Command223 - CalGain"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0) && (IsMPT3);
            CommandsManager.Commands["Command204"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command205"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            // Writing CPU temperature coefficients is offered only with full registration.
            CommandsManager.Commands["Command206"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0) && Registered_Full;
            CommandsManager.Commands["Command207 - Write temp ranges"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);

            CommandsManager.Commands["Command208 - Read DAC compensation coeficients"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command209 - Read PWM calibration coeficients"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command210 - Set default"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command211 - Read CPU temp coef."].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command148 Add"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command148 Read"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command149 Add"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command149 Read"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Command246 - Write Sec Code"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands[" Command247 - Write Prot Code"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);

            CommandsManager.Commands["Command249"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);

            CommandsManager.Commands["DCO Setup"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0) && Registered_Full;

            CommandsManager.Commands["Output compensation"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0) && Registered_Full;
            CommandsManager.Commands["Read out compens coef."].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);

            CommandsManager.Commands["Command200 - SetTBCCR3"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0) && Registered_Full;
            CommandsManager.Commands["Compensation start"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0) && Registered_Full;
            CommandsManager.Commands["Compensation stop"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0) && Registered_Full;
            CommandsManager.Commands["Compensation status"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);
            CommandsManager.Commands["Compensation Test Start"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0) && Registered_Full;
            CommandsManager.Commands["Compensation Test Status"].Enabled = HartMasterService.PortIsOpen && (device.ManufacturerIdentificationCode != 0);

            // Uses the view's transfer function, not the device's, and does not look at the port.
            CommandsManager.Commands["Edit Output Table"].Enabled = view.TransferFunctionCode == TransferFunctionCodes.Special;
            // This sets Visible rather than Enabled, so the table editor appears only while the
            // view's sensor type is UserTable.
            CommandsManager.Commands["Edit Sensor Linearyzation Table"].Visible = view.SensorType == SensorTypes.UserTable;

            // These visibility rules follow the live registration, while 210 and 199 are also
            // shown at level 1.
            CommandsManager.Commands["Command198 - Write Mod Przetw"].Visible = Registration.TheInstance.Registered;
            CommandsManager.Commands["Command204"].Visible = Registration.TheInstance.Registered;
            CommandsManager.Commands["Command205"].Visible = Registration.TheInstance.Registered;
            CommandsManager.Commands["Command207 - Write temp ranges"].Visible = Registration.TheInstance.Registered;

            CommandsManager.Commands["Command208 - Read DAC compensation coeficients"].Visible = Registration.TheInstance.Registered;
            CommandsManager.Commands["Command209 - Read PWM calibration coeficients"].Visible = Registration.TheInstance.Registered;
            CommandsManager.Commands["Command210 - Set default"].Visible = Registration.TheInstance.Registered || Registered_Level_1;
            CommandsManager.Commands["Command199 - Write DeviceID"].Visible = Registration.TheInstance.Registered || Registered_Level_1;

            // 0x79 is 121, the same code IsMPT3 tests. A HeadSyncBank of 0xFF disables both head
            // sync commands.
            CommandsManager.Commands["Command239 - Verify head sync"].Enabled = view.HeadSyncBank != 0xFF && (device.ManufacturerIdentificationCode != 0) && (device.ManufacturerDeviceTypeCode == 0x79);
            CommandsManager.Commands["Command241 - Head sync"].Enabled = view.HeadSyncBank != 0xFF && (device.ManufacturerIdentificationCode != 0) && (device.ManufacturerDeviceTypeCode == 0x79);

        }
        #endregion

        #region Nested type: CommandInvokerParams
        /// <summary>
        /// Carries the command list, the progress sink and the result between the UI thread and the
        /// BackgroundWorker. The same instance is passed in as e.Argument and returned as e.Result.
        /// </summary>
        private class CommandInvokerParams {
            /// <summary>
            /// Either a modal ProgressWindow or the view's progress bar.
            /// </summary>
            public IProgressCallback progressWindow;
            public HartCommand[] commandsToDo;
            /// <summary>
            /// Written by the worker and read by the UI after completion.
            /// </summary>
            public bool Result;
        }
        #endregion
	}
}
