/*
 * Sends HART commands to one selected transmitter through a single HART modem. The class owns the
 * modem, a list of known devices and a current device. Each CommandN method casts its generic
 * HartCommandArgs to the matching nested args class, unpacks the fields and calls the
 * same-numbered method on the current device, passing the modem and returning the device's bool
 * result. The port and the device selection are shared state, so changing either redirects every
 * later command. The nested args classes implement Diff, which reports whether the values they
 * carry differ from those cached on a device object.
 */
using System;
using System.Collections.Generic;
using SerialInterface;
using CommonHartCmd;
using CommonHartCmd.UniversalCommands;
using CommonHartCmd.CommonPracticeCommands;
using MPT3HartCmd;
using MPT2HartCmd2;

namespace MPT3Configurator.Services
{
    public partial class HartMasterService : IHartMasterService
    {
        #region IHartMasterService Members

        /// <summary>
        /// One modem is shared by every command. OpenPort reopens it in place instead of replacing
        /// it, so references obtained through SerialPort stay valid.
        /// </summary>
        HartModem serialPort        = new HartModem();
        /// <summary>
        /// This is the device every CommandN targets. It starts as a fresh object that is not in
        /// deviceList, so SelectedDevice reads -1 until a list entry is selected.
        /// </summary>
        MPT3Device        device    = new MPT3Device();

        /// <summary>
        /// SelectedDevice and DeviceNameList index into this list. DeviceList hands the list itself
        /// out, so callers can add or remove entries directly.
        /// </summary>
        List<MPT3Device>  deviceList = new List<MPT3Device>();

        public void OpenPort(string name, bool softwareFlowCtrl)
        {
            // Closing first means the new name and flow-control setting apply to a freshly opened
            // port. OpenPort can therefore be called again on an open port to switch ports.
            if (serialPort.Active) serialPort.Close();

            serialPort.PortName = name;
            serialPort.SoftwareFlowControl = softwareFlowCtrl;
            // If Open throws, the old port has already been closed and the new name and setting
            // stay stored.
            serialPort.Open();
        }

        /// <summary>
        /// Returns the same modem object, typed as SerialPort, for code that needs the port
        /// directly.
        /// </summary>
        public SerialPort SerialPort
        {
          get { return serialPort; }
        }

        public void ClosePort()
        {
            // The guard makes closing an already closed port a no-op.
            if (serialPort.Active) serialPort.Close();
        }

        public bool PortIsOpen
        {
            get { return serialPort.Active; }
        }
        
        public bool SerialPortSoftwareFlowControl
        {
            get { return serialPort.SoftwareFlowControl; }
        }

        public string SerialPortName
        {
            get { return serialPort.PortName; }
        }

        public MPT3Device Device
        {
            get { return device; }
            set { device = value; }
        }

        /// <summary>
        /// IndexOf returns -1 when Device holds an object that is not in the list. The setter
        /// indexes the list directly and throws ArgumentOutOfRangeException for any value outside
        /// 0..Count-1, including -1.
        /// </summary>
        public int SelectedDevice
        {
            get { return deviceList.IndexOf(device); }
            set { device = deviceList[value]; }
        }

        public String[] DeviceNameList
        {
            // Builds a new array on each read, one name per device in list order, so name i
            // matches SelectedDevice = i. MPT2DeviceToString accepts these entries because
            // MPT3Device derives from MPT2Device.
            get { return deviceList.ConvertAll<String>(MPT2Device.MPT2DeviceToString).ToArray(); }
        }

        public List<MPT3Device> DeviceList
        {
            get { return deviceList; }
        }

        public bool Command0(HartCommandArgs args)
        {
            // args is ignored; the polling address comes from the current device itself.
            return device.Command0(serialPort, device.PollingAddress);
        }

        public bool Command1(HartCommandArgs args)
        {
            return device.Command1(serialPort);
        }

        public bool Command2(HartCommandArgs args)
        {
            return device.Command2(serialPort);
        }
        
        public bool Command3(HartCommandArgs args)
        {
            return device.Command3(serialPort);
        }

        public bool Command6(HartCommandArgs args)
        {
            // With a direct cast, args of any other type throws InvalidCastException here before
            // anything is sent. PoolingAddress is passed as the address argument.
            HartCommand6Args packed = (HartCommand6Args)args;
            return device.Command6(serialPort, packed.PoolingAddress);
        }

        public bool Command12(HartCommandArgs args)
        {
            return device.Command12(serialPort);
        }

        public bool Command13(HartCommandArgs args)
        {
            return device.Command13(serialPort);
        }

        public bool Command14(HartCommandArgs args)
        {
            return device.Command14(serialPort);
        }

        public bool Command15(HartCommandArgs args)
        {
            return device.Command15(serialPort);
        }

        public bool Command16(HartCommandArgs args)
        {
            return device.Command16(serialPort);
        }

        public bool Command17(HartCommandArgs args)
        {
            HartCommand17Args packed = (HartCommand17Args)args;
            return device.Command17(serialPort, packed.Message);
        }

        public bool Command18(HartCommandArgs args)
        {
            HartCommand18Args packed = (HartCommand18Args)args;
            // Tag, descriptor and date go out together in one request, matching the three-part
            // comparison in HartCommand18Args.Diff.
            return device.Command18(serialPort, packed.Tag, packed.Descriptor, packed.Date);
        }

        public bool Command19(HartCommandArgs args)
        {
            HartCommand19Args packed = (HartCommand19Args)args;
            return device.Command19(serialPort, packed.FinalAssemblyNumber);
        }

        public bool Command34(HartCommandArgs args)
        {
            HartCommand34Args packed = (HartCommand34Args)args;
            return device.Command34(serialPort, packed.DampingValue);
        }

        public bool Command35(HartCommandArgs args)
        {
            HartCommand35Args packed = (HartCommand35Args)args;
            // The arguments go in the order unit, upper range value, then lower range value.
            return device.Command35(serialPort, packed.Unit, packed.UpperRangeValue, packed.LowerRangeValue);
        }

        public bool Command36(HartCommandArgs args)
        {
            return device.Command36(serialPort);
        }

        public bool Command37(HartCommandArgs args)
        {
            return device.Command37(serialPort);
        }

        public bool Command38(HartCommandArgs args)
        {
            return device.Command38(serialPort);
        }

        public bool Command40(HartCommandArgs args)
        {
            HartCommand40Args packed = (HartCommand40Args)args;
            return device.Command40(serialPort, packed.Current);
        }

        public bool Command42(HartCommandArgs args)
        {
            return device.Command42(serialPort);
        }

        public bool Command44(HartCommandArgs args)
        {
            HartCommand44Args packed = (HartCommand44Args)args;
            return device.Command44(serialPort, packed.Unit);
        }

        public bool Command45(HartCommandArgs args)
        {
            // Command45 and Command46 share TrimDACArgs and pass its current unchanged; only the
            // device method called differs.
            TrimDACArgs packed = (TrimDACArgs)args;
            return device.Command45(serialPort, packed.Current);
        }

        public bool Command46(HartCommandArgs args)
        {
            TrimDACArgs packed = (TrimDACArgs)args;
            return device.Command46(serialPort, packed.Current);
        }

        public bool Command47(HartCommandArgs args)
        {
            HartCommand47Args packed = (HartCommand47Args)args;
            return device.Command47(serialPort, packed.TransferFunction);
        }

        public bool Command48(HartCommandArgs args)
        {
            return device.Command48(serialPort);
        }

        public bool Command49(HartCommandArgs args)
        {
            HartCommand49Args packed = (HartCommand49Args)args;
            return device.Command49(serialPort, packed.SensorSerialNumber);
        }

        public bool Command59(HartCommandArgs args)
        {
            HartCommand59Args packed = (HartCommand59Args)args;
            return device.Command59(serialPort, packed.NumberOfPreambles);
        }

        public bool Command132(HartCommandArgs args)
        {
            // The "as" cast yields null for args of any other type, and reading fields from it
            // then throws NullReferenceException. Callers must pass a HartCommand132Args.
            HartCommand132Args packed = (args as HartCommand132Args);
            return device.Command132(serialPort, packed.LcdLocalControl, packed.LcdMeterConfiguration,
                packed.LcdMeterDisplayMode, packed.LcdMeterDisplayVariable, packed.LcdMeterDisplayDecimalPoint);
        }

        public bool Command133(HartCommandArgs args)
        {
            return device.Command133(serialPort);
        }

        public bool Command154(HartCommandArgs args)
        {
            HartCommand154Args packed = (args as HartCommand154Args);
            // The unit is passed before the upper and lower limits, which is not the field order
            // in HartCommand154Args.
            return device.Command154(serialPort, packed.HeadSensorLimitUnit, packed.UpperHeadSensorLimit, packed.LowerHeadSensorLimit);
        }

        public bool Command153(HartCommandArgs args)
        {
            return device.Command153(serialPort);
        }

        public bool Command239(HartCommandArgs args)
        {
            // Commands 239, 240 and 241 each forward only a bank number taken from their own args
            // class.
            HartCommand239Args packed = (args as HartCommand239Args);
            return device.Command239(serialPort, packed.Bank);
        }
        public bool Command240(HartCommandArgs args)
        {
            HartCommand240Args packed = (args as HartCommand240Args);
            return device.Command240(serialPort, packed.Bank);
        }
        public bool Command241(HartCommandArgs args)
        {
            HartCommand241Args packed = (args as HartCommand241Args);
            return device.Command241(serialPort, packed.Bank);
        }

        public bool Command242(HartCommandArgs args)
        {
            HartCommand242Args packed = (args as HartCommand242Args);
            return device.Command242(serialPort, packed.User_unit, packed.Rearrange_shift, packed.Rearrange_ampl);
        }
        public bool Command243(HartCommandArgs args)
        {
            return device.Command243(serialPort);
        }
        #endregion protected

        /// <summary>
        /// Diff is true when the requested address differs from the device's current
        /// PollingAddress.
        /// </summary>
        public class HartCommand6Args : HartCommandArgs
        {
            public byte PoolingAddress;

            public override bool Diff(MPT2Device dev)
            {
                return PoolingAddress != dev.PollingAddress;
            }
        }

        public class HartCommand17Args : HartCommandArgs
        {
            public PackedAscii Message;

            public override bool Diff(MPT2Device dev)
            {
                // A device with no cached Message always counts as different. The null check runs
                // first, so CompareTo is never called with a null device value, but Message itself
                // must be non-null.
                return (dev.Message == null) || (Message.CompareTo(dev.Message) != 0);
            }
        }

        public class HartCommand18Args : HartCommandArgs
        {
            public PackedAscii Tag;
            public PackedAscii Descriptor;
            public DateTime Date;

            public override bool Diff(MPT2Device dev)
            {
                // A missing cached Tag or Descriptor short-circuits to true; otherwise a change in
                // any one of the three values is enough. DateTime.CompareTo is exact to the tick,
                // so the same day with a different time of day counts as a change.
                return (dev.Tag == null) ||
                       (dev.Descriptor == null) ||
                       ((Tag.CompareTo(dev.Tag) != 0) ||
                        (Descriptor.CompareTo(dev.Descriptor) != 0) ||
                        (Date.CompareTo(dev.Date) != 0));
            }
        }

        public class HartCommand19Args : HartCommandArgs
        {
            public UInt32 FinalAssemblyNumber;

            public override bool Diff(MPT2Device dev)
            {
                // The serial number is compared as a plain unsigned integer.
                return !FinalAssemblyNumber.Equals(dev.FinalAssemblyNumber);
            }
        }

        public class HartCommand34Args : HartCommandArgs
        {
            public Single DampingValue;

            public override bool Diff(MPT2Device dev)
            {
                // The comparison is exact, with no tolerance, and a NaN value always counts as
                // different, even against another NaN.
                return DampingValue != dev.DampingValue;
            }
        }

        public class HartCommand35Args : HartCommandArgs
        {
            public UnitsCodes Unit;
            public Single     UpperRangeValue;
            public Single     LowerRangeValue;

            public override bool Diff(MPT2Device dev)
            {
                // The unit is checked against the device's PVUnitsCode, so a unit change alone
                // makes Diff true even when both range values match.
                return Unit != dev.PVUnitsCode ||
                       UpperRangeValue != dev.UpperRangeValue ||
                       LowerRangeValue != dev.LowerRangeValue;
            }
        }

        public class HartCommand40Args : HartCommandArgs
        {
            public Single Current;

            public override bool Diff(MPT2Device dev)
            {
                // Always true: the current given to Command40 is never checked against device
                // state.
                return true;
            }
        }        
        
        public class HartCommand44Args : HartCommandArgs
        {
            public UnitsCodes Unit;

            public override bool Diff(MPT2Device dev)
            {
                // Uses the same PVUnitsCode comparison as HartCommand35Args, without the range
                // values.
                return Unit != dev.PVUnitsCode;
            }
        }

        /// <summary>
        /// Shared by Command45 and Command46. Its Diff is always true, so a trim request is never
        /// reported as already applied.
        /// </summary>
        public class TrimDACArgs : HartCommandArgs
        {
            public Single Current;

            public override bool Diff(MPT2Device dev)
            {
                return true;
            }
        }

        public class HartCommand47Args : HartCommandArgs
        {
            public TransferFunctionCodes TransferFunction;

            public override bool Diff(MPT2Device dev)
            {
                // True when the requested transfer function differs from the device's
                // TransferFunctionCode.
                return TransferFunction != dev.TransferFunctionCode;
            }
        }

        public class HartCommand49Args : HartCommandArgs
        {
            public Int32 SensorSerialNumber;

            public override bool Diff(MPT2Device dev)
            {
                return SensorSerialNumber != dev.SensorSerialNumber;
            }
        }

        public class HartCommand59Args : HartCommandArgs
        {
            public Byte NumberOfPreambles;

            public override bool Diff(MPT2Device dev)
            {
                // True when the requested preamble count differs from the device's
                // NumberOfPreambles.
                return NumberOfPreambles != dev.NumberOfPreambles;
            }
        }

        #region MPT3 commands

        public class HartCommand132Args : HartCommandArgs
        {
            public LcdLocalControl LcdLocalControl;
            public LcdMeterConfiguration LcdMeterConfiguration;
            public LcdMeterDisplayMode LcdMeterDisplayMode;
            public LcdMeterDisplayVariable LcdMeterDisplayVariable;
            public LcdMeterDisplayDecimalPoint LcdMeterDisplayDecimalPoint;

            public override bool Diff(MPT2Device device)
            {
                // The "as" cast gives null for a device that is not an MPT3Device, and the
                // comparisons below then throw. The LCD settings exist only on MPT3Device.
                MPT3Device myDevice = device as MPT3Device;

                // True as soon as any one of the five LCD settings differs.
                return ((LcdLocalControl != myDevice.LcdLocalControl) ||
                        (LcdMeterConfiguration != myDevice.LcdMeterConfiguration) ||
                        (LcdMeterDisplayMode != myDevice.LcdMeterDisplayMode) ||
                        (LcdMeterDisplayVariable != myDevice.LcdMeterDisplayVariable) ||
                        (LcdMeterDisplayDecimalPoint != myDevice.LcdMeterDisplayDecimalPoint));
            }
        }

        public class HartCommand154Args : HartCommandArgs
        {
            public Single UpperHeadSensorLimit;
            public Single LowerHeadSensorLimit;
            public UnitsCodes HeadSensorLimitUnit;

            public override bool Diff(MPT2Device dev)
            {
                // Uses the same MPT3Device requirement as HartCommand132Args.
                MPT3Device myDev = dev as MPT3Device;
                // Any single difference in unit, upper limit or lower limit is enough.
                return             (HeadSensorLimitUnit != myDev.HeadSensorLimitUnit) ||
                                (UpperHeadSensorLimit != myDev.UpperHeadSensorLimit) ||
                                (LowerHeadSensorLimit != myDev.LowerHeadSensorLimit);
            }
        }

        /// <summary>
        /// Carries only the bank number for Command239. Diff is not overridden here, so
        /// HartCommandArgs' own Diff applies.
        /// </summary>
        public class HartCommand239Args : HartCommandArgs
        {
            public Byte Bank;

        }

        public class HartCommand240Args : HartCommandArgs
        {
            public Byte Bank;
            public override bool Diff(MPT2Device device)
            {
                MPT3Device myDevice = device as MPT3Device;

                // True when the requested bank differs from the device's Eep_ConfigBank.
                return (Bank != myDevice.Eep_ConfigBank);
                

            }
        }
        /// <summary>
        /// Carries only the bank number for Command241 and, like HartCommand239Args, keeps the base
        /// Diff.
        /// </summary>
        public class HartCommand241Args : HartCommandArgs
        {
            public Byte Bank;
        }

        public class HartCommand242Args : HartCommandArgs
        {
            public String User_unit;
            public float Rearrange_shift;
            public float Rearrange_ampl;
            public override bool Diff(MPT2Device device)
            {
                MPT3Device myDevice = device as MPT3Device;
                // String != compares contents rather than references, so an equal user unit held
                // in a different string object counts as unchanged, and two nulls compare equal.
                // The two floats are compared exactly.
                return (User_unit != myDevice.User_unit) ||
                    (Rearrange_shift != myDevice.Rearrange_shift) ||
                    (Rearrange_ampl != myDevice.Rearrange_ampl);
            }
        }

        #endregion
    }
}
