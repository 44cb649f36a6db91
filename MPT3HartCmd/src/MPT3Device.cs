/*
 * Extends MPT2Device with device commands for the LCD meter, two five-coefficient polynomial
 * tables, a configuration bank, a user unit with shift and amplitude, and upper and lower head
 * sensor limits. Each command builds a LongFrame from the inherited NumberOfPreambles and Address
 * and fills its data bytes. It sends the frame through IHartModemDriver.SendFrame into a fixed
 * reply buffer, parses a LongReplyFrame and replaces the inherited status. When the reply data is
 * long enough, the decoded values are cached in private fields behind read-only properties. Write
 * and read commands for the same setting share one cache, so either one refreshes it, and each
 * property keeps its default until a matching reply arrives.
 */
using CommonHartCmd;
using System;
using System.Text;
using CommonHartCmd.UniversalCommands;
using CommonHartCmd.HartFrames;
using MPT2HartCmd2;

namespace MPT3HartCmd
{
    public class MPT3Device : MPT2Device
    {
        /// <summary>
        /// Has no initializer, so it holds the enum's zero value until Command132 or Command133
        /// gets a reply with at least six data bytes.
        /// </summary>
        LcdLocalControl lcdLocalControl;
        public LcdLocalControl LcdLocalControl
        {
            get { return lcdLocalControl; }
        }

        /// <summary>
        /// Holds IntegralLCD until a reply of six or more bytes overwrites it from reply offset 1.
        /// </summary>
        LcdMeterConfiguration lcdMeterConfiguration = LcdMeterConfiguration.IntegralLCD;
        public LcdMeterConfiguration LcdMeterConfiguration
        {
            get { return lcdMeterConfiguration; }
        }

        LcdMeterDisplayMode lcdMeterDisplayMode;
        public LcdMeterDisplayMode LcdMeterDisplayMode
        {
            get { return lcdMeterDisplayMode; }
        }

        /// <summary>
        /// Starts as two flags joined with bitwise OR. A reply replaces the whole value with the
        /// single byte at offset 4; it does not merge with the old flags.
        /// </summary>
        LcdMeterDisplayVariable lcdMeterDisplayVariable = LcdMeterDisplayVariable.Current | LcdMeterDisplayVariable.DisplayUnit;
        public LcdMeterDisplayVariable LcdMeterDisplayVariable
        {
            get { return lcdMeterDisplayVariable; }
        }

        LcdMeterDisplayDecimalPoint lcdMeterDisplayDecimalPoint = LcdMeterDisplayDecimalPoint.XXXXdotX;
        public LcdMeterDisplayDecimalPoint LcdMeterDisplayDecimalPoint
        {
            get { return lcdMeterDisplayDecimalPoint; }
        }

        /// <summary>
        /// Sends six bytes in the order local control, configuration, display mode, a zero byte,
        /// display variable, decimal point. The same layout is decoded from the reply to refresh
        /// all five cached LCD fields. Returning true means only that the frame was sent and the
        /// reply parsed; the device's answer is in status.
        /// </summary>
        public bool Command132(IHartModemDriver port, LcdLocalControl localControl, LcdMeterConfiguration conf, LcdMeterDisplayMode dispMode,
            LcdMeterDisplayVariable dispVar, LcdMeterDisplayDecimalPoint decPoint)
        {
            LongFrame frame = new LongFrame(NumberOfPreambles);
            frame.Address = Address;
            frame.Command = 132;
            frame.Data = new byte[6];
            frame.Data[0] = (byte)localControl;
            frame.Data[1] = (byte)conf;
            frame.Data[2] = (byte)dispMode;
            // Offset 3 is always sent as zero, and the reply byte at the same offset is never
            // read, so the variable and decimal point stay at offsets 4 and 5.
            frame.Data[3] = 0;
            frame.Data[4] = (byte)dispVar;
            frame.Data[5] = (byte)decPoint;

            byte[] reply = new byte[48];
            int replyLen = 0;

            if (port.SendFrame(frame.Buffer, frame.Length, reply, out replyLen))
            {
                LongReplyFrame replyFrame;
                // A reply that fails to parse returns false before status is assigned, so status
                // still holds the result of the previous command.
                if (!LongReplyFrame.TryParse(reply, out replyFrame)) return false;

                status = new ResponseStatus(replyFrame.Status);
                byte[] data = replyFrame.Data;
                // A reply shorter than six data bytes still returns true but leaves every cached
                // LCD field unchanged, so callers cannot tell a refresh from a stale cache by the
                // return value.
                if (data.Length >= 6)
                {
                    this.lcdLocalControl = (LcdLocalControl)data[0];
                    this.lcdMeterConfiguration = (LcdMeterConfiguration)data[1];
                    this.lcdMeterDisplayMode = (LcdMeterDisplayMode)data[2];
                    this.lcdMeterDisplayVariable = (LcdMeterDisplayVariable)data[4];
                    this.lcdMeterDisplayDecimalPoint = (LcdMeterDisplayDecimalPoint)data[5];
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Sends an empty data field and decodes the same six-byte reply layout as Command132, so
        /// it reads the LCD settings without changing them.
        /// </summary>
        public bool Command133(IHartModemDriver port)
        {
            LongFrame frame = new LongFrame(NumberOfPreambles);
            frame.Address = Address;
            frame.Command = 133;

            byte[] reply = new byte[48];
            int replyLen = 0;

            if (port.SendFrame(frame.Buffer, frame.Length, reply, out replyLen))
            {
                LongReplyFrame replyFrame;
                if (!LongReplyFrame.TryParse(reply, out replyFrame)) return false;

                status = new ResponseStatus(replyFrame.Status);
                byte[] data = replyFrame.Data;
                if (data.Length >= 6)
                {
                    this.lcdLocalControl = (LcdLocalControl)data[0];
                    this.lcdMeterConfiguration = (LcdMeterConfiguration)data[1];
                    this.lcdMeterDisplayMode = (LcdMeterDisplayMode)data[2];
                    this.lcdMeterDisplayVariable = (LcdMeterDisplayVariable)data[4];
                    this.lcdMeterDisplayDecimalPoint = (LcdMeterDisplayDecimalPoint)data[5];
                }

                return true;
            }

            return false;
        }


        /// <summary>
        /// Holds five coefficients and starts as all zeros. The property hands out this same array
        /// instance, so a caller that writes into it changes the cache until Command216 or
        /// Command218 overwrites it.
        /// </summary>
        float[] tblPolySV1 = new float[5];
        public float[] TblPolySV1
        {
            get
            {
                return tblPolySV1;
            }
        }

        /// <summary>
        /// The second five-coefficient cache, filled only by Command217 and Command219. The
        /// property exposes the live array in the same way as TblPolySV1.
        /// </summary>
        float[] tblPolySV2 = new float[5];
        public float[] TblPolySV2
        {
            get
            {
                return tblPolySV2;
            }
        }

        /// <summary>
        /// Builds a 25-byte payload: AccessKey from offset 0, then table[0] to table[4] as
        /// four-byte floats at offsets 5, 9, 13, 17 and 21. A table with fewer than five elements
        /// throws IndexOutOfRangeException before anything is sent, and extra elements are ignored.
        /// The device's reply is decoded into tblPolySV1.
        /// </summary>
        public bool Command216(IHartModemDriver port, float[] table)
        {
            LongFrame frame = new LongFrame(NumberOfPreambles);
            frame.Address = Address;
            frame.Command = 216;
            frame.Data = new byte[25];
            // AccessKey is copied first because the floats start at offset 5, which leaves offsets
            // 0 to 4 for the key.
            AccessKey.CopyTo(frame.Data, 0);
            Converters.SetFloat(table[0], frame.Data, 5);
            Converters.SetFloat(table[1], frame.Data, 9);
            Converters.SetFloat(table[2], frame.Data, 13);
            Converters.SetFloat(table[3], frame.Data, 17);
            Converters.SetFloat(table[4], frame.Data, 21);
            byte[] reply = new byte[48];
            int replyLen = 0;

            if (port.SendFrame(frame.Buffer, frame.Length, reply, out replyLen))
            {
                LongReplyFrame replyFrame;
                if (!LongReplyFrame.TryParse(reply, out replyFrame)) return false;

                status = new ResponseStatus(replyFrame.Status);
                byte[] data = replyFrame.Data;
                // The 20 is five floats of four bytes each, read at offsets 0, 4, 8, 12 and 16.
                // Any shorter reply leaves the whole table untouched rather than partly updated.
                if (data.Length >= 20)
                {
                    tblPolySV1[0] = Converters.GetFloat(data, 0);
                    tblPolySV1[1] = Converters.GetFloat(data, 4);
                    tblPolySV1[2] = Converters.GetFloat(data, 8);
                    tblPolySV1[3] = Converters.GetFloat(data, 12);
                    tblPolySV1[4] = Converters.GetFloat(data, 16);
                }
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Uses the same payload layout and reply decoding as Command216, but sends command number
        /// 217 and stores the returned coefficients in tblPolySV2.
        /// </summary>
        public bool Command217(IHartModemDriver port, float[] table)
        {
            LongFrame frame = new LongFrame(NumberOfPreambles);
            frame.Address = Address;
            frame.Command = 217;
            frame.Data = new byte[25];
            AccessKey.CopyTo(frame.Data, 0);
            Converters.SetFloat(table[0], frame.Data, 5);
            Converters.SetFloat(table[1], frame.Data, 9);
            Converters.SetFloat(table[2], frame.Data, 13);
            Converters.SetFloat(table[3], frame.Data, 17);
            Converters.SetFloat(table[4], frame.Data, 21);
            byte[] reply = new byte[48];
            int replyLen = 0;

            if (port.SendFrame(frame.Buffer, frame.Length, reply, out replyLen))
            {
                LongReplyFrame replyFrame;
                if (!LongReplyFrame.TryParse(reply, out replyFrame)) return false;

                status = new ResponseStatus(replyFrame.Status);
                byte[] data = replyFrame.Data;
                if (data.Length >= 20)
                {
                    tblPolySV2[0] = Converters.GetFloat(data, 0);
                    tblPolySV2[1] = Converters.GetFloat(data, 4);
                    tblPolySV2[2] = Converters.GetFloat(data, 8);
                    tblPolySV2[3] = Converters.GetFloat(data, 12);
                    tblPolySV2[4] = Converters.GetFloat(data, 16);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sends only the access key in a five-byte payload and reads five floats back into
        /// tblPolySV1. It shares that cache with Command216, so whichever of the two ran last sets
        /// the values. Its reply buffer is 64 bytes instead of 48.
        /// </summary>
        public bool Command218(IHartModemDriver port)
        {
            LongFrame frame = new LongFrame(NumberOfPreambles);
            frame.Address = Address;
            frame.Command = 218;
            frame.Data = new byte[5];
            AccessKey.CopyTo(frame.Data, 0);
          
            byte[] reply = new byte[64];
            int replyLen = 0;

            if (port.SendFrame(frame.Buffer, frame.Length, reply, out replyLen))
            {
                LongReplyFrame replyFrame;
                if (!LongReplyFrame.TryParse(reply, out replyFrame)) return false;

                status = new ResponseStatus(replyFrame.Status);
                byte[] data = replyFrame.Data;
                if (data.Length >= 20)
                {
                    tblPolySV1[0] = Converters.GetFloat(data, 0);
                    tblPolySV1[1] = Converters.GetFloat(data, 4);
                    tblPolySV1[2] = Converters.GetFloat(data, 8);
                    tblPolySV1[3] = Converters.GetFloat(data, 12);
                    tblPolySV1[4] = Converters.GetFloat(data, 16);
                }
                return true;
            }

            return false;
        }
      
        /// <summary>
        /// Reads the second table with the access key alone. It updates tblPolySV2, which
        /// Command217 also writes.
        /// </summary>
        public bool Command219(IHartModemDriver port)
        {
            LongFrame frame = new LongFrame(NumberOfPreambles);
            frame.Address = Address;
            frame.Command = 219;
            frame.Data = new byte[5];
            AccessKey.CopyTo(frame.Data, 0);
         
            byte[] reply = new byte[64];
            int replyLen = 0;

            if (port.SendFrame(frame.Buffer, frame.Length, reply, out replyLen))
            {
                LongReplyFrame replyFrame;
                if (!LongReplyFrame.TryParse(reply, out replyFrame)) return false;

                status = new ResponseStatus(replyFrame.Status);
                byte[] data = replyFrame.Data;
                if (data.Length >= 20)
                {
                    tblPolySV2[0] = Converters.GetFloat(data, 0);
                    tblPolySV2[1] = Converters.GetFloat(data, 4);
                    tblPolySV2[2] = Converters.GetFloat(data, 8);
                    tblPolySV2[3] = Converters.GetFloat(data, 12);
                    tblPolySV2[4] = Converters.GetFloat(data, 16);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sends the unit code at offset 0 and the value as a float at offsets 1 to 4. Reply data
        /// is not decoded, so no cached property changes. Only status is replaced, with a
        /// Command202Status built from the reply status.
        /// </summary>
        public bool Command220(IHartModemDriver port, UnitsCodes unit, float value)
        {
            LongFrame frame = new LongFrame(NumberOfPreambles);
            frame.Address = Address;
            frame.Command = 220;
            frame.Data = new byte[5];
            frame.Data[0] = (byte)unit;
            Converters.SetFloat(value, frame.Data, 1);
           
            byte[] reply = new byte[48];
            int replyLen = 0;

            if (port.SendFrame(frame.Buffer, frame.Length, reply, out replyLen))
            {
                LongReplyFrame replyFrame;
                if (!LongReplyFrame.TryParse(reply, out replyFrame)) return false;

                status = new Command202Status(replyFrame.Status);
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Uses the same five-byte unit-and-value payload as Command220, but stores the reply
        /// status as a Command203Status.
        /// </summary>
        public bool Command221(IHartModemDriver port, UnitsCodes unit, float value)
        {
            LongFrame frame = new LongFrame(NumberOfPreambles);
            frame.Address = Address;
            frame.Command = 221;
            frame.Data = new byte[5];
            frame.Data[0] = (byte)unit;
            Converters.SetFloat(value, frame.Data, 1);
            byte[] reply = new byte[48];
            int replyLen = 0;

            if (port.SendFrame(frame.Buffer, frame.Length, reply, out replyLen))
            {
                LongReplyFrame replyFrame;
                if (!LongReplyFrame.TryParse(reply, out replyFrame)) return false;

                status = new Command203Status(replyFrame.Status);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Identical to Command220 apart from the command number, including the Command202Status
        /// wrapper for the reply status.
        /// </summary>
        public bool Command222(IHartModemDriver port, UnitsCodes unit, float value)
        {
            LongFrame frame = new LongFrame(NumberOfPreambles);
            frame.Address = Address;
            frame.Command = 222;
            frame.Data = new byte[5];
            frame.Data[0] = (byte)unit;
            Converters.SetFloat(value, frame.Data, 1);
            byte[] reply = new byte[48];
            int replyLen = 0;

            if (port.SendFrame(frame.Buffer, frame.Length, reply, out replyLen))
            {
                LongReplyFrame replyFrame;
                if (!LongReplyFrame.TryParse(reply, out replyFrame)) return false;

                status = new Command202Status(replyFrame.Status);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Identical to Command221 apart from the command number, and it likewise wraps the reply
        /// status in Command203Status.
        /// </summary>
        public bool Command223(IHartModemDriver port, UnitsCodes unit, float value)
        {
            LongFrame frame = new LongFrame(NumberOfPreambles);
            frame.Address = Address;
            frame.Command = 223;
            frame.Data = new byte[5];
            frame.Data[0] = (byte)unit;
            Converters.SetFloat(value, frame.Data, 1);
            byte[] reply = new byte[48];
            int replyLen = 0;

            if (port.SendFrame(frame.Buffer, frame.Length, reply, out replyLen))
            {
                LongReplyFrame replyFrame;
                if (!LongReplyFrame.TryParse(reply, out replyFrame)) return false;

                status = new Command203Status(replyFrame.Status);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Starts at zero and is set from the first reply data byte by both Command152 and
        /// Command240, so it shows the bank the device last reported.
        /// </summary>
        byte eep_ConfigBank;
        /// <summary>
        /// Reads the bank with an empty request. Any reply with at least one data byte updates
        /// eep_ConfigBank.
        /// </summary>
        public bool Command152(IHartModemDriver port)
        {
            LongFrame frame = new LongFrame(NumberOfPreambles);
            frame.Address = Address;
            frame.Command = 152;

            byte[] reply = new byte[48];
            int replyLen = 0;

            if (port.SendFrame(frame.Buffer, frame.Length, reply, out replyLen))
            {
                LongReplyFrame replyFrame;
                if (!LongReplyFrame.TryParse(reply, out replyFrame)) return false;

                status = new ResponseStatus(replyFrame.Status);
                byte[] data = replyFrame.Data;
                if (data.Length >= 1)
                {
                    eep_ConfigBank = data[0];
                }
                return true;
            }

            return false;
        }
        public byte Eep_ConfigBank
        {
            get { return eep_ConfigBank; }
        }

        public bool Command240(IHartModemDriver port, byte bank)
        {
            // Bank values 0 to 5 are accepted. Anything larger throws before a frame is built, so
            // nothing goes out on the port.
            if (bank > 5) throw new ArgumentException("Argument is to large!");

            LongFrame frame = new LongFrame(NumberOfPreambles);
            frame.Address = Address;
            frame.Command = 240;
            frame.Data = new byte[6];
            AccessKey.CopyTo(frame.Data, 0);
            // The bank goes right after the five access-key bytes. The reply's first byte
            // refreshes eep_ConfigBank, so after a successful call the property shows the bank the
            // device reports, not the value requested.
            frame.Data[5] = bank;

            byte[] reply = new byte[48];
            int replyLen = 0;

            if (port.SendFrame(frame.Buffer, frame.Length, reply, out replyLen))
            {
                LongReplyFrame replyFrame;
                if (!LongReplyFrame.TryParse(reply, out replyFrame)) return false;

                status = new ResponseStatus(replyFrame.Status);
                byte[] data = replyFrame.Data;
                if (data.Length >= 1)
                {
                    eep_ConfigBank = data[0];
                }
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Accepts banks 0 to 7 and sends the access key plus the bank byte, like Command240. It
        /// passes 2500 as an extra SendFrame argument and decodes no reply data, so eep_ConfigBank
        /// is not changed here.
        /// </summary>
        public bool Command241(IHartModemDriver port, byte bank)
        {
            if (bank > 7) throw new ArgumentException("Argument is to large!");
            
            LongFrame frame = new LongFrame(NumberOfPreambles);
            frame.Address = Address;
            frame.Command = 241;
            frame.Data = new byte[6];
            AccessKey.CopyTo(frame.Data, 0);
            frame.Data[5] = bank;
            byte[] reply = new byte[48];
            int replyLen = 0;

            if (port.SendFrame(frame.Buffer, frame.Length, reply, out replyLen, 2500))
            {
                LongReplyFrame replyFrame;
                if (!LongReplyFrame.TryParse(reply, out replyFrame)) return false;

                status = new ResponseStatus(replyFrame.Status);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Stays zero until a Command239 reply carries at least two data bytes.
        /// </summary>
        ushort cmd239result;
        public ushort Command239Result
        {
            get { return cmd239result; }
        }
        /// <summary>
        /// Bank may be 0 to 7, and the request has the same layout as Command241, including the
        /// 2500 argument. The first two reply bytes are read with Converters.GetUInt16 and stored as
        /// the unsigned result. A shorter reply leaves the previous result in place.
        /// </summary>
        public bool Command239(IHartModemDriver port, byte bank)
        {
            // Unlike Command240, banks 6 and 7 are allowed here. Values above 7 throw
            // ArgumentException before any I/O.
            if (bank > 7) throw new ArgumentException("Argument is to large!");
        
            LongFrame frame = new LongFrame(NumberOfPreambles);
            frame.Address = Address;
            frame.Command = 239;
            frame.Data = new byte[6];
            AccessKey.CopyTo(frame.Data, 0);
            frame.Data[5] = bank;
            byte[] reply = new byte[48];
            int replyLen = 0;

            if (port.SendFrame(frame.Buffer, frame.Length, reply, out replyLen, 2500))
            {
                LongReplyFrame replyFrame;
                if (!LongReplyFrame.TryParse(reply, out replyFrame)) return false;

                status = new ResponseStatus(replyFrame.Status);
                byte[] data = replyFrame.Data;
                if (data.Length >= 2)
                {
                    cmd239result = Converters.GetUInt16(data, 0);
                }
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// The default is exactly seven characters, matching the fixed seven-byte unit field that
        /// the replies to Command242 and Command243 overwrite.
        /// </summary>
        string user_unit = "  USER ";
        public string User_unit
        {
            get { return user_unit; }
        }

        float rearrange_shift;
        public float Rearrange_shift
        {
            get { return rearrange_shift; }
        }

        /// <summary>
        /// Shift defaults to 0 and amplitude to 1.0 until a 15-byte reply from Command242 or
        /// Command243 replaces them.
        /// </summary>
        float rearrange_ampl = 1.0f;
        public float Rearrange_ampl
        {
            get { return rearrange_ampl; }
        }
        /// <summary>
        /// The 15-byte payload holds the unit as seven ASCII bytes, then the shift float at offset
        /// 7 and the amplitude float at offset 11. The reply is decoded with the same layout to
        /// refresh all three cached values.
        /// </summary>
        public bool Command242(IHartModemDriver port, string unit, float shift, float ampl)
        { 
            LongFrame frame = new LongFrame(NumberOfPreambles);
            frame.Address = Address;
            frame.Command = 242;
            frame.Data = new byte[15];
            // Appending seven spaces and taking seven characters pads or trims to a fixed width.
            // For example "kPa" becomes "kPa" plus four spaces, and "Pascal12" becomes "Pascal1".
            // A null unit concatenates as empty and yields seven spaces.
            char[] un = (unit + "       ").ToCharArray(0,7);
            // GetBytes returns how many bytes it wrote. Any count other than 7 throws
            // ApplicationException before the frame is sent.
            if (System.Text.Encoding.ASCII.GetBytes(un, 0, 7, frame.Data, 0) != 7)
                throw new ApplicationException("Command242 - user_unit convertion error!");
            Converters.SetFloat(shift, frame.Data, 7);
            Converters.SetFloat(ampl, frame.Data, 11);
            byte[] reply = new byte[64];
            int replyLen = 0;

            if (port.SendFrame(frame.Buffer, frame.Length, reply, out replyLen))
            {
                LongReplyFrame replyFrame;
                if (!LongReplyFrame.TryParse(reply, out replyFrame)) return false;

                status = new ResponseStatus(replyFrame.Status);
                byte[] data = replyFrame.Data;
                // 15 is seven unit bytes plus two four-byte floats. A shorter reply keeps all
                // three cached values.
                if (data.Length >= 15)
                {
                    // Seven bytes decode to seven characters, so the cached unit keeps any padding
                    // spaces sent by the device.
                    user_unit = System.Text.Encoding.ASCII.GetString(data, 0, 7);
                    rearrange_shift = Converters.GetFloat(data, 7);
                    rearrange_ampl = Converters.GetFloat(data, 11);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reads the unit, shift and amplitude without a payload, using the same 15-byte reply
        /// decoding as Command242.
        /// </summary>
        public bool Command243(IHartModemDriver port)
        {
            LongFrame frame = new LongFrame(NumberOfPreambles);
            frame.Address = Address;
            frame.Command = 243;
       
            byte[] reply = new byte[48];
            int replyLen = 0;

            if (port.SendFrame(frame.Buffer, frame.Length, reply, out replyLen))
            {
                LongReplyFrame replyFrame;
                if (!LongReplyFrame.TryParse(reply, out replyFrame)) return false;

                status = new ResponseStatus(replyFrame.Status);
                byte[] data = replyFrame.Data;
                if (data.Length >= 15)
                {
                    user_unit = System.Text.Encoding.ASCII.GetString(data, 0, 7);
                    rearrange_shift = Converters.GetFloat(data, 7);
                    rearrange_ampl = Converters.GetFloat(data, 11);
                }
                return true;
            }

            return false;
        }



        /// <summary>
        /// Defaults to Celsius, with both limits at 0, until Command153 or Command154 gets a reply
        /// of nine or more bytes.
        /// </summary>
        UnitsCodes sensorLimitUnit = UnitsCodes.Celsius;
        float sensorLimitH = 0.0f;
        public float UpperHeadSensorLimit
        {
            get { return sensorLimitH; }
        }

        float sensorLimitL = 0.0f;
        public float LowerHeadSensorLimit
        {
            get { return sensorLimitL; }
        }

        public UnitsCodes HeadSensorLimitUnit
        {
            get { return sensorLimitUnit; }
        }
        /// <summary>
        /// Decodes the unit code from byte 0, the upper limit from bytes 1 to 4 and the lower limit
        /// from bytes 5 to 8.
        /// </summary>
        public bool Command153(IHartModemDriver port)
        {
            LongFrame frame = new LongFrame(NumberOfPreambles);
            frame.Address = Address;
            frame.Command = 153;
         
            byte[] reply = new byte[48];
            int replyLen = 0;

            if (port.SendFrame(frame.Buffer, frame.Length, reply, out replyLen))
            {
                LongReplyFrame replyFrame;
                if (!LongReplyFrame.TryParse(reply, out replyFrame)) return false;

                status = new ResponseStatus(replyFrame.Status);
                byte[] data = replyFrame.Data;
                if (data.Length >= 9)
                {
                    sensorLimitUnit = (UnitsCodes)data[0];
                    sensorLimitH = Converters.GetFloat(data, 1);
                    sensorLimitL = Converters.GetFloat(data, 5);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes the limits in the same nine-byte layout that Command153 reads, upper limit before
        /// lower. The two values are sent as given, without comparing them. The reply refreshes all
        /// three cached limit fields.
        /// </summary>
        public bool Command154(IHartModemDriver port, UnitsCodes unit, float limitH, float limitL)
        {
            LongFrame frame = new LongFrame(NumberOfPreambles);
            frame.Address = Address;
            frame.Command = 154;
            frame.Data = new byte[9];
            frame.Data[0] = (byte)unit;
            Converters.SetFloat(limitH, frame.Data, 1);
            Converters.SetFloat(limitL, frame.Data, 5);
            byte[] reply = new byte[64];
            int replyLen = 0;

            if (port.SendFrame(frame.Buffer, frame.Length, reply, out replyLen))
            {
                LongReplyFrame replyFrame;
                if (!LongReplyFrame.TryParse(reply, out replyFrame)) return false;

                status = new ResponseStatus(replyFrame.Status);
                byte[] data = replyFrame.Data;
                if (data.Length >= 9)
                {
                    sensorLimitUnit = (UnitsCodes)data[0];
                    sensorLimitH = Converters.GetFloat(data, 1);
                    sensorLimitL = Converters.GetFloat(data, 5);
                }
                return true;
            }

            return false;
        }



        /// <summary>
        /// Blocks the calling thread for delay milliseconds and always returns true, so it can be
        /// placed in a sequence of bool-returning commands. Thread.Sleep treats -1 as an infinite
        /// wait and throws ArgumentOutOfRangeException for other negative values.
        /// </summary>
        public bool DelayCommand(IHartModemDriver port, int delay)
        {
            System.Threading.Thread.Sleep(delay);
            return true;
        }
    }
}
