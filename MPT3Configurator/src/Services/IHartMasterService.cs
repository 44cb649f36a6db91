/*
 * Declares the operations a HART master service offers: opening and closing the serial port, one
 * Boolean method per HART command number taking HartCommandArgs, and properties for the port state
 * and the current device selection. Every command method and DelayCommand has the CommandInvoker
 * signature, so any of them can be stored or passed as a CommandInvoker and called the same way.
 * Numbered methods line up with the constants in CommandNames where both exist.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


using SerialInterface;

using MPT3Configurator.MPT2 ;
using MPT3Configurator.Properties;

using MPT3HartCmd;
using MPT2HartCmd2;


namespace MPT3Configurator.Services
{
    /// <summary>
    /// Matches every command method and DelayCommand, so a method group such as Command0 converts
    /// to it directly.
    /// </summary>
    public delegate Boolean CommandInvoker(HartCommandArgs args);

    public interface IHartMasterService
    {
        #region Methods

        #region Serial port methods

        /// <summary>
        /// Takes the same pair that MainForm's options handler passes on through the presenter's
        /// OpenPort, and that SerialPortName and SerialPortSoftwareFlowControl expose.
        /// </summary>
        void OpenPort(string name, bool softwareFlowControl);
        void ClosePort();

        #endregion

        #region MPT3 Commands
        #region Universal Commands

        /// <summary>
        /// Universal commands 0 to 19 use the same numbers as CommandNames; there is no combined
        /// method for CommandNames.Command1and2.
        /// </summary>
        Boolean Command0(HartCommandArgs args);
        
        Boolean Command1(HartCommandArgs args);

        Boolean Command2(HartCommandArgs args);

        Boolean Command3(HartCommandArgs args);

        Boolean Command6(HartCommandArgs args);

        Boolean Command12(HartCommandArgs args);

        Boolean Command13(HartCommandArgs args);

        Boolean Command14(HartCommandArgs args);

        Boolean Command15(HartCommandArgs args);

        Boolean Command16(HartCommandArgs args);

        Boolean Command17(HartCommandArgs args);

        Boolean Command18(HartCommandArgs args);

        Boolean Command19(HartCommandArgs args);
        #endregion

        #region Transmiter-Specific Commands
        #region Common Practice Commands

        Boolean Command34(HartCommandArgs args);

        Boolean Command35(HartCommandArgs args);

        Boolean Command36(HartCommandArgs args);

        Boolean Command37(HartCommandArgs args);

        Boolean Command38(HartCommandArgs args);

        Boolean Command40(HartCommandArgs args);

        Boolean Command42(HartCommandArgs args);

        Boolean Command44(HartCommandArgs args);

        Boolean Command45(HartCommandArgs args);

        Boolean Command46(HartCommandArgs args);

        Boolean Command47(HartCommandArgs args);

        Boolean Command48(HartCommandArgs args);

        Boolean Command49(HartCommandArgs args);

        #endregion

        #region Implementation - use only for 113 - 127
        Boolean Command59(HartCommandArgs args);
        #endregion

        #region Read-Only Commands
        /// <summary>
        /// Commands 132 and 133 have no name in CommandNames.
        /// </summary>
        Boolean Command132(HartCommandArgs args);

        Boolean Command133(HartCommandArgs args);

        #endregion

        #region General Implementation Commands
        Boolean Command138(HartCommandArgs args);

        Boolean Command139(HartCommandArgs args);

        Boolean Command140(HartCommandArgs args);

        Boolean Command143(HartCommandArgs args);

        Boolean Command144(HartCommandArgs args);

        Boolean Command145(HartCommandArgs args);

        Boolean Command146(HartCommandArgs args);

        /// <summary>
        /// CommandNames gives each of 148 and 149 three names, Read, Add and Reset, against the
        /// single method declared here.
        /// </summary>
        Boolean Command148(HartCommandArgs args);

        Boolean Command149(HartCommandArgs args);

        Boolean Command150(HartCommandArgs args);

        Boolean Command151(HartCommandArgs args);

        Boolean Command152(HartCommandArgs args);

        Boolean Command153(HartCommandArgs args);

        Boolean Command154(HartCommandArgs args);

        Boolean Command198(HartCommandArgs args);

        Boolean Command199(HartCommandArgs args);
        #endregion

        #region Commands for calibration
        /// <summary>
        /// CommandNames names command 200 in its SetTBCCR3 caption and in both memory read and
        /// write captions.
        /// </summary>
        Boolean Command200(HartCommandArgs args);

        Boolean Command201(HartCommandArgs args);

        Boolean Command202(HartCommandArgs args);

        Boolean Command203(HartCommandArgs args);

        Boolean Command204(HartCommandArgs args);

        Boolean Command205(HartCommandArgs args);

		Boolean Command206(HartCommandArgs args);

		Boolean Command207(HartCommandArgs args);
		
		Boolean Command208(HartCommandArgs args);
		
        Boolean Command209(HartCommandArgs args);
		
		Boolean Command210(HartCommandArgs args);
		
		Boolean Command211(HartCommandArgs args);
		
        Boolean Command212(HartCommandArgs args);

        Boolean Command213(HartCommandArgs args);

        Boolean Command214(HartCommandArgs args);

        Boolean Command215(HartCommandArgs args);

        Boolean Command216(HartCommandArgs args);

		Boolean Command217(HartCommandArgs args);

		Boolean Command218(HartCommandArgs args);

		Boolean Command219(HartCommandArgs args);

		Boolean Command220(HartCommandArgs args);

		Boolean Command221(HartCommandArgs args);

		Boolean Command222(HartCommandArgs args);

		Boolean Command223(HartCommandArgs args);


        #endregion

		#region Block read commands

		/// <summary>
		/// This region also holds numbers that CommandNames does not name: 240, 242 to 245, and 250
		/// to 255.
		/// </summary>
		Boolean Command239(HartCommandArgs args);

		Boolean Command240(HartCommandArgs args);

		Boolean Command241(HartCommandArgs args);

		Boolean Command242(HartCommandArgs args);

		Boolean Command243(HartCommandArgs args);

		Boolean Command244(HartCommandArgs args);

		Boolean Command245(HartCommandArgs args);

		Boolean Command246(HartCommandArgs args);

		Boolean Command247(HartCommandArgs args);

		Boolean Command249(HartCommandArgs args);

		Boolean Command250(HartCommandArgs args);

		Boolean Command251(HartCommandArgs args);

		Boolean Command252(HartCommandArgs args);

		Boolean Command253(HartCommandArgs args);

		Boolean Command254(HartCommandArgs args);

        Boolean Command255(HartCommandArgs args);

		#endregion

		#region Implementation

		/// <summary>
		/// Has the command signature but no command number, so it can be passed wherever a
		/// CommandInvoker is expected, alongside the numbered commands.
		/// </summary>
		Boolean DelayCommand(HartCommandArgs args);
		#endregion
		#endregion

		#region MPT2 Commands

		#endregion

		#endregion
		#endregion

        #region Events
        #endregion

        #region Properties

        /// <summary>
        /// Gets serial port device.
        /// </summary>
        /// <value>Serial port.</value>
        SerialPort SerialPort { get; }

        /// <summary>
        /// Is serial port open.
        /// </summary>
        Boolean PortIsOpen { get; }

        /// <summary>
        /// These two correspond to the two OpenPort arguments.
        /// </summary>
        bool SerialPortSoftwareFlowControl { get; }
        string SerialPortName { get; }

        MPT3Device Device { get; set; }

        List<MPT3Device> DeviceList { get; }

        /// <summary>
        /// An Int32 selection rather than a device object; its link to DeviceList and Device is
        /// left to the implementation.
        /// </summary>
        Int32 SelectedDevice { get; set; }

        String[] DeviceNameList { get; }

        #endregion
    }

    /// <summary>
    /// Parameterless void delegates that can be passed to Control.Invoke, like MainForm's own
    /// delegates.
    /// </summary>
    public delegate void SetViewDelegate();
    public delegate void ReadViewDelegate();

}
