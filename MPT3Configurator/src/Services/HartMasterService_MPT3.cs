/*
 * Adds the remaining device commands to HartMasterService, each following the same pattern as the
 * rest of the class. A method casts HartCommandArgs to its own args class and forwards the fields,
 * with the shared modem, to the same-numbered method on the current device. Some commands pass
 * args fields by ref or out, so the device call can write results back into the args object. The
 * caller then reads those results from the same instance after the method returns. Each nested
 * args class supplies Diff, which compares its requested values with those cached on a device
 * object.
 */
using System;
using MPT2HartCmd2;
using MPT3HartCmd;
using System.IO.Ports;


namespace MPT3Configurator.Services
{
    public partial class HartMasterService
    {
        public bool Command138(HartCommandArgs args)
        {
            HartCommand138Args packed = (HartCommand138Args)args;
            // Passes the Undo value of type MPT2Device.UndoType. HartCommand138Args.Diff always
            // reports a difference.
            return device.Command138(serialPort, packed.Undo);
        }

        public bool Command139(HartCommandArgs args)
        {
            return device.Command139(serialPort);
        }

        public bool Command140(HartCommandArgs args)
        {
            HartCommand140Args packed = (args as HartCommand140Args);
            // Five values go out in one request, but only the first three take part in
            // HartCommand140Args.Diff.
            return device.Command140(serialPort, packed.IMode, packed.AlarmMask, packed.AlarmCurrent,
                packed.LowCurrent, packed.HighCurrent);
        }

        public bool Command143(HartCommandArgs args)
        {
            return device.Command143(serialPort);
        }

        public bool Command144(HartCommandArgs args)
        {
            HartCommand144Args packed = (args as HartCommand144Args);
            // Seven values are sent in field order. Diff compares several of them against
            // differently named device properties, for example ExternalCJC against ExternalRJValue
            // and Bias0 against BiasChan0.
            return device.Command144(serialPort, packed.ExternalCJCUnit, packed.ExternalCJC, packed.BiasUnit,
                packed.Bias0, packed.Bias1, packed.WireResComp0, packed.WireResComp1);
        }

        public bool Command145(HartCommandArgs args)
        {
            return device.Command145(serialPort);
        }

        public bool Command146(HartCommandArgs args)
        {
            HartCommand146Args packed = (args as HartCommand146Args);
            // The argument order here differs from the comparison order in
            // HartCommand146Args.Diff; that order does not change Diff's result.
            return device.Command146(serialPort, packed.InputRange, packed.SensorConnection, packed.RJType,
                packed.SensorType, packed.MeasureType);
        }

        public bool Command148(HartCommandArgs args)
        {
            UserTablesCommandsArgs packed = (UserTablesCommandsArgs)args;
            // X and Y are passed by ref to fields of the args object itself. Whatever the device
            // call writes to them is therefore visible to the caller through the same args
            // instance after this method returns.
            return device.Command148(serialPort, packed.SubCmd, packed.Entry, ref packed.X, ref packed.Y);
        }

        public bool Command149(HartCommandArgs args)
        {
            UserTablesCommandsArgs packed = (UserTablesCommandsArgs)args;
            // Uses the same ref hand-off as Command148; the two commands share
            // UserTablesCommandsArgs and differ only in the device method called.
            return device.Command149(serialPort, packed.SubCmd, packed.Entry, ref packed.X, ref packed.Y);
        }

        public bool Command150(HartCommandArgs args)
        {
            return device.Command150(serialPort);
        }

        public bool Command151(HartCommandArgs args)
        {
            return device.Command151(serialPort);
        }

        public bool Command198(HartCommandArgs args)
        {
            HartCommand198Args packed = (HartCommand198Args)args;
            // ModPrzetwornika is passed unchanged; its Diff compares it with the device property
            // of the same name.
            return device.Command198(serialPort, packed.ModPrzetwornika);
        }

        public bool Command152(HartCommandArgs args)
        {
            return device.Command152(serialPort);
        }

        public bool Command199(HartCommandArgs args)
        {
            HartCommand199Args packed = (HartCommand199Args)args;
            // DeviceId is passed unchanged; Diff compares it with the device's DeviceIdNumber.
            return device.Command199(serialPort, packed.DeviceId);
        }

        public bool Command200(HartCommandArgs args)
        {
            HartCommand200Args packed = (HartCommand200Args)args;
            // ReplyData is handed over as the caller's own array reference, so any bytes the
            // device call writes land in that array. ReplyNob is an out argument bound to the args
            // field, so it is assigned whenever the device method returns normally.
            return device.Command200(serialPort, packed.SubCmd, packed.Nob, packed.Address, packed.Data,
                packed.ReplyData, out packed.ReplyNob);
        }

        public bool Command201(HartCommandArgs args)
        {
            HartCommand201Args packed = (HartCommand201Args)args;
            // SubCmd and the double Delta are passed unchanged; Diff is always true.
            return device.Command201(serialPort, packed.SubCmd, packed.Delta);
        }

        public bool Command202(HartCommandArgs args)
        {
            InputCalibrationArgs packed = (InputCalibrationArgs)args;
            // Commands 202, 203 and 220 to 223 all take InputCalibrationArgs and pass its Unit and
            // Value unchanged; only the device method called differs.
            return device.Command202(serialPort, packed.Unit, packed.Value);
        }

        public bool Command203(HartCommandArgs args)
        {
            InputCalibrationArgs packed = (InputCalibrationArgs)args;
            return device.Command203(serialPort, packed.Unit, packed.Value);
        }

        public bool Command220(HartCommandArgs args)
        {
            InputCalibrationArgs packed = (InputCalibrationArgs)args;
            return device.Command220(serialPort, packed.Unit, packed.Value);
        }

        public bool Command221(HartCommandArgs args)
        {
            InputCalibrationArgs packed = (InputCalibrationArgs)args;
            return device.Command221(serialPort, packed.Unit, packed.Value);
        }

        public bool Command222(HartCommandArgs args)
        {
            InputCalibrationArgs packed = (InputCalibrationArgs)args;
            return device.Command222(serialPort, packed.Unit, packed.Value);
        }

        public bool Command223(HartCommandArgs args)
        {
            InputCalibrationArgs packed = (InputCalibrationArgs)args;
            return device.Command223(serialPort, packed.Unit, packed.Value);
        }

        public bool Command204(HartCommandArgs args)
        {
            HartCommand204Args packed = (HartCommand204Args)args;
            // Sends the whole table as one array; HartCommand204Args.Diff checks it entry by entry
            // against the device's TblPolyI.
            return device.Command204(serialPort, packed.Table);
        }

        public bool Command205(HartCommandArgs args)
        {
            HartCommand205Args packed = (args as HartCommand205Args);
            // Passes three floats and a UInt16 in field order.
            return device.Command205(serialPort, packed.IpwmA, packed.IpwmB, packed.IpwmL, packed.TRef);
        }

        public bool Command206(HartCommandArgs args)
        {
            HartCommand206Args packed = (HartCommand206Args)args;
            // Sends the two-element array; Diff compares both entries with the device's
            // CpuTempPoly.
            return device.Command206(serialPort, packed.CpuTempPoly);
        }

        public bool Command207(HartCommandArgs args)
        {
            HartCommand207Args packed = (args as HartCommand207Args);
            // The unit is passed before the low and high limits.
            return device.Command207(serialPort, packed.Unit, packed.LowTempLimit, packed.HighTempLimit);
        }

        public bool Command208(HartCommandArgs args)
        {
            return device.Command208(serialPort);
        }

        public bool Command209(HartCommandArgs args)
        {
            return device.Command209(serialPort);
        }

        public bool Command211(HartCommandArgs args)
        {
            return device.Command211(serialPort);
        }

        public bool Command210(HartCommandArgs args)
        {
            return device.Command210(serialPort);
        }

        public bool Command212(HartCommandArgs args)
        {
            return device.Command212(serialPort);
        }

        public bool Command213(HartCommandArgs args)
        {
            HartCommand213Args packed = (args as HartCommand213Args);
            // Diff compares ThresholdValue with the device's FilterThresholdValue.
            return device.Command213(serialPort, packed.ThresholdValue);
        }

        public bool Command214(HartCommandArgs args)
        {
            return device.Command214(serialPort);
        }

        public bool Command215(HartCommandArgs args)
        {
            HartCommand215Args packed = (args as HartCommand215Args);
            // The mask is passed as one value.
            return device.Command215(serialPort, packed.Mask);
        }

        public bool Command216(HartCommandArgs args)
        {
            HartCommand216Args packed = (HartCommand216Args)args;
            // The tables for Command216 and Command217 are compared against TblPolySV1 and
            // TblPolySV2 respectively.
            return device.Command216(serialPort, packed.Table);
        }

        public bool Command217(HartCommandArgs args)
        {
            HartCommand217Args packed = (HartCommand217Args)args;
            return device.Command217(serialPort, packed.Table);
        }

        public bool Command218(HartCommandArgs args)
        {
            return device.Command218(serialPort);
        }

        public bool Command219(HartCommandArgs args)
        {
            return device.Command219(serialPort);
        }

        public bool Command244(HartCommandArgs args)
        {
            return device.Command244(serialPort);
        }

        public bool Command245(HartCommandArgs args)
        {
            return device.Command245(serialPort);
        }

        public bool Command246(HartCommandArgs args)
        {
            HartCommand246Args packed = (HartCommand246Args)args;
            // The old and new codes are sent together in one request.
            return device.Command246(serialPort, packed.OldCode, packed.NewCode);
        }

        public bool Command247(HartCommandArgs args)
        {
            HartCommand247Args packed = (HartCommand247Args)args;
            // Both values are sent, but Diff compares only WriteProtectCode.
            return device.Command247(serialPort, packed.SecurityCode, packed.WriteProtectCode);
        }

        public bool Command249(HartCommandArgs args)
        {
            return device.Command249(serialPort);
        }

        public bool Command250(HartCommandArgs args)
        {
            return device.Command250(serialPort);
        }

        public bool Command251(HartCommandArgs args)
        {
            return device.Command251(serialPort);
        }

        public bool Command252(HartCommandArgs args)
        {
            return device.Command252(serialPort);
        }

        public bool Command253(HartCommandArgs args)
        {
            return device.Command253(serialPort);
        }

        public bool Command254(HartCommandArgs args)
        {
            return device.Command254(serialPort);
        }

        public bool Command255(HartCommandArgs args)
        {
            return device.Command255(serialPort);
        }

        public bool DelayCommand(HartCommandArgs args)
        {
            // args is ignored, and the fixed value 1500 is always passed to the device's
            // DelayCommand.
            return device.DelayCommand(serialPort, 1500);
        }

        public class HartCommand138Args : HartCommandArgs
        {
            public MPT2Device.UndoType Undo;

            public override bool Diff(MPT2Device dev)
            {
                // Always true.
                return true;
            }
        }

        public class HartCommand140Args : HartCommandArgs
        {
            public IMode IMode;
            public SSModFlags AlarmMask;
            public float AlarmCurrent;
            public float LowCurrent;
            public float HighCurrent;

            public override bool Diff(MPT2Device dev)
            {
                // Only IMode, AlarmMask and AlarmCurrent are compared, the last one against the
                // device's CustomAlarmCurrent.
                return ((IMode != dev.IMode) ||
                        (AlarmMask != dev.AlarmMask) ||
                        (AlarmCurrent != dev.CustomAlarmCurrent));
            }
        }

        public class HartCommand144Args : HartCommandArgs
        {
            public CommonHartCmd.UniversalCommands.UnitsCodes ExternalCJCUnit;
            public float ExternalCJC;
            public CommonHartCmd.UniversalCommands.UnitsCodes BiasUnit;
            public float Bias0;
            public float Bias1;
            public float WireResComp0;
            public float WireResComp1;

            public override bool Diff(MPT2Device dev)
            {
                // Seven exact comparisons; a difference in any unit or value makes Diff true.
                return ((ExternalCJCUnit != dev.ExternalRJUnit) ||
                        (ExternalCJC != dev.ExternalRJValue) ||
                        (BiasUnit != dev.BiasUnit) ||
                        (Bias0 != dev.BiasChan0) ||
                        (Bias1 != dev.BiasChan1) ||
                        (WireResComp0 != dev.WireResComp0) ||
                        (WireResComp1 != dev.WireResComp1));
            }
        }

        public class HartCommand146Args : HartCommandArgs
        {
            public InputRanges InputRange;
            public SensorConnections SensorConnection;
            public RJTypes RJType;
            public CommonHartCmd.UniversalCommands.SensorTypes SensorType;
            public CommonHartCmd.UniversalCommands.MeasureTypeCodes MeasureType;

            public override bool Diff(MPT2Device dev)
            {
                // True when any one of the five sensor settings differs; MeasureType is compared
                // with the device's SensorMeasType.
                return ((InputRange != dev.InputRange) ||
                        (SensorConnection != dev.SensorConnection) ||
                        (MeasureType != dev.SensorMeasType) ||
                        (RJType != dev.RJType) ||
                        (SensorType != dev.SensorType));
            }
        }

        /// <summary>
        /// Shared by Command148 and Command149. X and Y serve both as inputs and as results written
        /// back through the ref parameters, so a reused instance keeps the last reply's values.
        /// Diff is always true.
        /// </summary>
        public class UserTablesCommandsArgs : HartCommandArgs
        {
            public Byte SubCmd;
            public Byte Entry;
            public float X;
            public float Y;

            public override bool Diff(MPT2Device dev)
            {
                return true;
            }

        }

        public class HartCommand198Args : HartCommandArgs
        {
            public Byte ModPrzetwornika;

            public override bool Diff(MPT2HartCmd2.MPT2Device dev)
            {
                return (ModPrzetwornika != dev.ModPrzetwornika);
            }
        }

        public class HartCommand199Args : HartCommandArgs
        {
            public Int32 DeviceId;

            public override bool Diff(MPT2HartCmd2.MPT2Device dev)
            {
                return DeviceId != dev.DeviceIdNumber;
            }
        }

        /// <summary>
        /// Holds both request and reply: SubCmd, Nob, Address and Data go out, ReplyData is handed
        /// to the device call and ReplyNob receives its out value. Diff is always true.
        /// </summary>
        public class HartCommand200Args : HartCommandArgs
        {
            public Byte SubCmd;
            public Byte Nob;
            public UInt16 Address;
            public Byte[] Data;
            public Byte[] ReplyData;
            public Byte ReplyNob;

            public override bool Diff(MPT2Device dev)
            {
                return true;
            }
        }

        public class HartCommand201Args : HartCommandArgs
        {
            public Byte SubCmd;
            public Double Delta;

            public override bool Diff(MPT2Device dev)
            {
                return true;
            }
        }

        /// <summary>
        /// Shared by six calibration commands. Diff is always true, so no calibration step is
        /// reported as already done.
        /// </summary>
        public class InputCalibrationArgs : HartCommandArgs
        {
            public CommonHartCmd.UniversalCommands.UnitsCodes Unit;

            public float Value;

            public override bool Diff(MPT2Device dev)
            {
                return true;
            }

        }

        public class HartCommand204Args : HartCommandArgs
        {
            /// <summary>
            /// Defaults to five zeros. Diff reads exactly indices 0 to 4 of this array and of
            /// dev.TblPolyI, so both must hold at least five entries.
            /// </summary>
            public float[] Table = new float[5];

            public override bool Diff(MPT2Device dev)
            {
                // Stops at the first mismatch. For example, Table {1, 2, 3, 4, 5} against TblPolyI
                // {1, 2, 3, 4, 6} returns true at i = 4; if all five entries are equal, the loop
                // falls through to false.
                for (int i = 0; i < 5; i++)
                {
                    if (Table[i] != dev.TblPolyI[i])
                        return true;
                }
                return false;
            }
        }

        public class HartCommand205Args : HartCommandArgs
        {
            public float IpwmA;
            public float IpwmB;
            public float IpwmL;
            public UInt16 TRef;
            public override bool Diff(MPT2Device dev)
            {
                // TRef is a UInt16 compared exactly, and the three floats are compared without
                // tolerance.
                return ((IpwmA != dev.IpwmA) || (IpwmB != dev.IpwmB) ||
                        (IpwmL != dev.IpwmL) || (TRef != dev.TRef));
            }
        }


        public class HartCommand206Args : HartCommandArgs
        {
            public float[] CpuTempPoly = new float[2];

            public override bool Diff(MPT2Device dev)
            {        
                // Any one of the two coefficients differing is enough.
                return ((CpuTempPoly[0] != dev.CpuTempPoly[0]) || (CpuTempPoly[1] != dev.CpuTempPoly[1]));
            }
        }

        public class HartCommand207Args : HartCommandArgs
        {
            public CommonHartCmd.UniversalCommands.UnitsCodes Unit;
            public float LowTempLimit;
            public float HighTempLimit;
            public override bool Diff(MPT2Device dev)
            {
                // The unit is checked against TempLimitUnit, so a unit change alone makes Diff
                // true.
                return ((Unit != dev.TempLimitUnit) || (LowTempLimit != dev.LowTempLimit) ||
                    (HighTempLimit != dev.HighTempLimit));
            }
        }

        public class HartCommand213Args : HartCommandArgs
        {
            public float ThresholdValue;

            public override bool Diff(MPT2Device dev)
            {
                return (ThresholdValue != dev.FilterThresholdValue);
            }
        }

        public class HartCommand215Args : HartCommandArgs
        {
            public DigitalFiltersEnableMask Mask;

            public override bool Diff(MPT2Device dev)
            {
                // Compared as one value, so masks that differ in any single bit count as
                // different.
                return Mask != dev.FiltersEnableMask;
            }
        }

        public class HartCommand216Args : HartCommandArgs
        {
            public float[] Table = new float[5];

            public override bool Diff(MPT2Device dev)
            {
                for (int i = 0; i < 5; i++)
                {
                    // The direct cast throws InvalidCastException for a device that is not an
                    // MPT3Device. The same five-entry rule holds as in HartCommand204Args.
                    if (Table[i] != ((MPT3Device)dev).TblPolySV1[i])
                        return true;
                }
                return false;
            }

        }

        public class HartCommand217Args : HartCommandArgs
        {
            public float[] Table = new float[5];

            public override bool Diff(MPT2Device dev)
            {
                for (int i = 0; i < 5; i++)
                {
                    // Same as HartCommand216Args, but compared against TblPolySV2.
                    if (Table[i] != ((MPT3Device)dev).TblPolySV2[i])
                        return true;
                }
                return false;
            }
        }

         public class HartCommand246Args : HartCommandArgs
        {
            public CustomerSecurityCode OldCode;
            public CustomerSecurityCode NewCode;

            public override bool Diff(MPT2Device dev)
            {
                 // Always true, so a code change is never reported as already applied.
                 return true;
            }
        }
         public class HartCommand247Args : HartCommandArgs
        {
            public CustomerSecurityCode SecurityCode;
            public Byte WriteProtectCode;

            public override bool Diff(MPT2Device dev)
            {
                // Only WriteProtectCode is compared; SecurityCode does not affect the result.
                return ((WriteProtectCode != dev.WriteProtectCode));
            }
        }
    }
}
