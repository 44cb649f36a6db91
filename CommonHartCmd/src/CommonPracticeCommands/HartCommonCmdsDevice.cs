using System;
using System.Text;
using CommonHartCmd.UniversalCommands;
using CommonHartCmd.HartFrames;

namespace CommonHartCmd.CommonPracticeCommands
{
    /// <summary>
    /// Builds each common-practice command as a long frame, sends it through the modem driver and
    /// caches the echoed values. Every method returns false when the send fails or the reply does
    /// not parse, and leaves status and cached fields unchanged in that case.
    /// </summary>
    public class HartCommonCmdsDevice :
        HartUniversalCmdsDevice,
        IHartCommonPracticeCommands
    {
        public HartCommonCmdsDevice() { }

        /// <summary>
        /// CPC command 34. Writes a new value to the response time delay.
        /// <param name="port">Physical port where the message will be sent</param>
        /// <param name="dampingValue">New value of the response time delay in secs. </param>
        /// </summary>
        public bool Command34(IHartModemDriver port, float dampingValue)
        {
            // The request uses the device's current preamble count, so a change made with command
            // 59 affects only requests built afterwards.
            LongFrame frame = new LongFrame(this.NumberOfPreambles);
            frame.Address = this.Address;
            frame.Command = 34;
            frame.Data = new byte[4];
            // Floats are written most significant byte first, for example 1.0f becomes 3F 80 00
            // 00.
            Converters.SetFloat(dampingValue, frame.Data, 0);

            // The reply buffer must hold up to 21 preambles and the 11 fixed bytes plus data;
            // TryParse rejects a reply that does not fit.
            byte[] buffer = new byte[56];
            int bytes;
            if (port.SendFrame(frame.Buffer, frame.Length, buffer, out bytes))
            {
                LongReplyFrame rplFrame;
                if (LongReplyFrame.TryParse(buffer, out rplFrame))
                {
                    // Status is stored even when the device reports an error, so the caller must
                    // check it; a true return only means a valid reply arrived.
                    this.status = new Command34Status(rplFrame.Status);
                    // Short replies keep the previous cached damping value, so only the status can
                    // be trusted after them.
                    if (rplFrame.Data.Length >= 4)
                    {
                        this.dampingValue = Converters.GetFloat(rplFrame.Data, 0);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// CPC command 35. Writes upper and lower range values to the device
        /// <param name="port">Physical port where the message will be sent</param>
        /// <param name="unitsCode">Engineering units code of the process variable</param>
        /// <param name="upperRangeValue">New value for the upper rage value</param>
        /// <param name="lowerRangeValue">New value for the lower range value</param>
        /// </summary>
        public bool Command35(IHartModemDriver port, UnitsCodes unitsCode, float upperRangeValue, float lowerRangeValue)
        {
            LongFrame frame = new LongFrame(this.NumberOfPreambles);
            frame.Address = this.Address;
            frame.Command = 35;
            // Layout: unit code byte, then the upper range float at offset 1, then the lower range
            // float at offset 5, 9 bytes in all.
            frame.Data = new byte[9];
            frame.Data[0] = (byte)unitsCode;
            Converters.SetFloat(upperRangeValue, frame.Data, 1);
            Converters.SetFloat(lowerRangeValue, frame.Data, 5);

            byte[] buffer = new byte[56];
            int bytes;
            if (port.SendFrame(frame.Buffer, frame.Length, buffer, out bytes))
            {
                LongReplyFrame rplFrame;
                if (LongReplyFrame.TryParse(buffer, out rplFrame))
                {
                    this.status = new Command35Status(rplFrame.Status);
                    // The echoed ranges are read only when all 9 bytes came back; otherwise the
                    // old cached values are kept.
                    if (rplFrame.Data.Length >= 9)
                    {
                        this.upperRangeValue = Converters.GetFloat(rplFrame.Data, 1);
                        this.lowerRangeValue = Converters.GetFloat(rplFrame.Data, 5);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// CPC command 36. Sets the fixed output current to the upper range value
        /// <param name="port">Physical port where the message will be sent</param>
        /// </summary>
        public bool Command36(IHartModemDriver port)
        {
            LongFrame frame = new LongFrame(this.NumberOfPreambles);
            frame.Address = this.Address;
            frame.Command = 36;

            byte[] buffer = new byte[48];
            int bytes;

            if (port.SendFrame(frame.Buffer, frame.Length, buffer, out bytes))
            {
                LongReplyFrame rplFrame;
                if (LongReplyFrame.TryParse(buffer, out rplFrame))
                {
                    this.status = new Command36Status(rplFrame.Status);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// CPC command 37. Sets the fixed output current to the lower range value
        /// <param name="port">Physical port where the message will be sent</param>
        /// </summary>
        public bool Command37(IHartModemDriver port)
        {
            LongFrame frame = new LongFrame(this.NumberOfPreambles);
            frame.Address = this.Address;
            frame.Command = 37;

            byte[] buffer = new byte[48];
            int bytes;

            if (port.SendFrame(frame.Buffer, frame.Length, buffer, out bytes))
            {
                LongReplyFrame rplFrame;

                if (LongReplyFrame.TryParse(buffer, out rplFrame))
                {
                    this.status = new Command37Status(rplFrame.Status);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// CPC command 38. Resets the configuration changed flag
        /// <param name="port">Physical port where the message will be sent</param>
        /// </summary>
        public bool Command38(IHartModemDriver port)
        {
            LongFrame frame = new LongFrame(this.NumberOfPreambles);
            frame.Address = this.Address;
            frame.Command = 38;

            byte[] buffer = new byte[48];
            int bytes;

            if (port.SendFrame(frame.Buffer, frame.Length, buffer, out bytes))
            {
                LongReplyFrame rplFrame;
                if (LongReplyFrame.TryParse(buffer, out rplFrame))
                {
                    this.status = new ResponseStatus(rplFrame.Status);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// CPC command 40. Used to command the transmitter to enter/exit fixed
        /// current mode.
        /// <param name="port">Physical port where the message will be sent</param>
        /// <param name="fixedCurrent">Fixed current to enter fixed current mode,
        /// for exitting the fixed current mode it sends a magic number 0 (zero)</param>
        /// </summary>
        public bool Command40(IHartModemDriver port, float fixedCurrent)
        {
            LongFrame frame = new LongFrame(this.NumberOfPreambles);
            frame.Address = this.Address;
            frame.Command = 40;
            frame.Data = new byte[4];
            // A current of 0 asks the device to leave fixed current mode.
            Converters.SetFloat(fixedCurrent, frame.Data, 0);

            // This reply buffer is smaller than most others, so long preamble runs can cause the
            // parse to fail.
            byte[] buffer = new byte[32];
            int bytes;

            if (port.SendFrame(frame.Buffer, frame.Length, buffer, out bytes))
            {
                LongReplyFrame rplFrame;
                if (LongReplyFrame.TryParse(buffer, out rplFrame))
                {
                    this.status = new Command40Status(rplFrame.Status);
                    if (rplFrame.Data.Length >= 4)
                    {
                        this.current = Converters.GetFloat(rplFrame.Data, 0);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// CPC command 42. Causes a self-test and a reset of the device
        /// equivalent to a power-up reset.
        /// <param name="port">Physical port where the message will be sent</param>
        /// </summary>
        public bool Command42(IHartModemDriver port)
        {
            LongFrame frame = new LongFrame(this.NumberOfPreambles);
            frame.Address = this.Address;
            frame.Command = 42;

            byte[] buffer = new byte[48];
            int bytes;

            if (port.SendFrame(frame.Buffer, frame.Length, buffer, out bytes))
            {
                LongReplyFrame rplFrame;
                if (LongReplyFrame.TryParse(buffer, out rplFrame))
                {
                    this.status = new ResponseStatus(rplFrame.Status);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// CPC command 43. Sets the primary variable value to the measured value
        /// <param name="port">Physical port where the message will be sent</param>
        /// </summary>
        public bool Command43(IHartModemDriver port)
        {
            LongFrame frame = new LongFrame(this.NumberOfPreambles);
            frame.Address = this.Address;
            frame.Command = 43;

            byte[] buffer = new byte[48];
            int bytes;

            if (port.SendFrame(frame.Buffer, frame.Length, buffer, out bytes))
            {
                LongReplyFrame rplFrame;
                if (LongReplyFrame.TryParse(buffer, out rplFrame))
                {
                    this.status = new ResponseStatus(rplFrame.Status);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// CPC command 44. Writes the configured units of the value of the revised
        /// process variable reading.
        /// <param name="port">Physical port where the message will be sent</param>
        /// <param name="unitsCodes">New value of the revised process variable</param>
        /// </summary>
        public bool Command44(IHartModemDriver port, UnitsCodes unitsCodes)
        {
            LongFrame frame = new LongFrame(this.NumberOfPreambles);
            frame.Address = this.Address;
            frame.Command = 44;
            frame.Data = new byte[1];
            frame.Data[0] = (byte)unitsCodes;

            byte[] buffer = new byte[48];
            int bytes;

            if (port.SendFrame(frame.Buffer, frame.Length, buffer, out bytes))
            {
                LongReplyFrame rplFrame;
                if (LongReplyFrame.TryParse(buffer, out rplFrame))
                {
                    this.status = new ResponseStatus(rplFrame.Status);
                    // The unit code is cast straight to the enum with no range check.
                    if (rplFrame.Data.Length > 0)
                    {
                        this.pvUnitsCode = (UnitsCodes)rplFrame.Data[0];
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// CPC command 45. Trims primary variable out upper range point.
        /// <param name="port">Physical port where the message will be sent</param>
        /// <param name="measuredCurrent">Measure value to be used for locking
        /// onto in the primary variable lower range</param>
        /// </summary>
        public bool Command45(IHartModemDriver port, float measuredCurrent)
        {
            LongFrame frame = new LongFrame(this.NumberOfPreambles);
            frame.Address = this.Address;
            frame.Command = 45;
            frame.Data = new byte[4];
            Converters.SetFloat(measuredCurrent, frame.Data, 0);

            byte[] buffer = new byte[32];
            int bytes;

            if (port.SendFrame(frame.Buffer,frame.Length, buffer, out bytes))
            {
                LongReplyFrame rplFrame;
                if (LongReplyFrame.TryParse(buffer, out rplFrame))
                {
                    this.status = new Command45Status(rplFrame.Status);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// CPC command 46. Trims primary variable out lower range point.
        /// <param name="port">Physical port where the message will be sent</param>
        /// <param name="measuredCurrent">Measure value to be used for locking
        /// onto in the primary variable lower range</param>
        /// </summary>
        public bool Command46(IHartModemDriver port, float measuredCurrent)
        {
            LongFrame frame = new LongFrame(this.NumberOfPreambles);
            frame.Address = this.Address;
            frame.Command = 46;
            frame.Data = new byte[4];
            Converters.SetFloat(measuredCurrent, frame.Data, 0);

            byte[] buffer = new byte[32];
            int bytes;

            if (port.SendFrame(frame.Buffer, frame.Length, buffer, out bytes))
            {
                LongReplyFrame rplFrame;
                if (LongReplyFrame.TryParse(buffer, out rplFrame))
                {
                    // Command 46 shares the Command45Status code table.
                    this.status = new Command45Status(rplFrame.Status);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// CPC command 47. Writes the configured value of the primary variable
        /// transfer function.
        /// <param name="port">Physical port where the message will be sent</param>
        /// <param name="transferFunctionCode">Transfer function code to be used.</param>
        /// </summary>
        public bool Command47(IHartModemDriver port, TransferFunctionCodes transferFunctionCode)
        {
            LongFrame frame = new LongFrame(this.NumberOfPreambles);
            frame.Address = this.Address;
            frame.Command = 47;
            frame.Data = new byte[1];
            frame.Data[0] = (byte)transferFunctionCode;

            byte[] buffer = new byte[48];
            int bytes;

            if (port.SendFrame(frame.Buffer, frame.Length, buffer, out bytes))
            {
                LongReplyFrame rplFrame;
                if (LongReplyFrame.TryParse(buffer, out rplFrame))
                {
                    this.status = new ResponseStatus(rplFrame.Status);
                    if (rplFrame.Data.Length > 0)
                    {
                        this.transferFunctionCode = (TransferFunctionCodes)rplFrame.Data[0];
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// CPC command 48. Gets status information about the device's health and the
        /// result of performing self-tests.
        /// <param name="port">Physical port where the message will be sent</param>
        /// </summary>
        public bool Command48(IHartModemDriver port)
        {
            LongFrame frame = new LongFrame(this.NumberOfPreambles);
            frame.Address = this.Address;
            frame.Command = 48;

            byte[] buffer = new byte[64];
            int bytes;

            if (port.SendFrame(frame.Buffer, frame.Length, buffer, out bytes))
            {
                LongReplyFrame rplFrame;
                if(LongReplyFrame.TryParse(buffer,out rplFrame))
                {
                    this.status = new ResponseStatus(rplFrame.Status);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// CPC command 49. Writes the primary sensor serial number
        /// <param name="port">Physical port where the message will be sent</param>
        /// <param name="sensorSerialNumber">New sensor serial number</param>
        /// </summary>
        public bool Command49(IHartModemDriver port, int sensorSerialNumber)
        {
            LongFrame frame = new LongFrame(this.NumberOfPreambles);
            frame.Address = this.Address;
            frame.Command = 49;
            // The serial number is sent as 3 bytes, most significant first; the top byte of the
            // int is dropped, so values above 0xFFFFFF are truncated. For example 0x123456 is sent
            // as 12 34 56. This assumes BitConverter uses little-endian order.
            frame.Data = new byte[3];
            byte[] bytes = BitConverter.GetBytes(sensorSerialNumber);
            frame.Data[0] = bytes[2];
            frame.Data[1] = bytes[1];
            frame.Data[2] = bytes[0];

            byte[] buffer = new byte[48];
            int bytesToRead;
            if (port.SendFrame(frame.Buffer, frame.Length, buffer, out bytesToRead))
            {
                LongReplyFrame rplFrame;
                if (LongReplyFrame.TryParse(buffer, out rplFrame))
                {
                    this.status = new ResponseStatus(rplFrame.Status);
                    byte[] data = rplFrame.Data;
                    if (data.Length >= 3)
                    {
                        // Rebuilds a little-endian int with a zero top byte, so the result is
                        // always between 0 and 0xFFFFFF.
                        bytes = new byte[4];
                        bytes[2] = data[0];
                        bytes[1] = data[1];
                        bytes[0] = data[2];
                        this.sensorSerialNumber = BitConverter.ToInt32(bytes, 0);
                    }

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// CPC command 59. Writes number of communications responses preambles.
        /// <param name="port">Physical port where the message will be sent</param>
        /// <param name="numberOfPreambles">New number of response preambles</param>
        /// </summary>
        public bool Command59(IHartModemDriver port, byte numberOfPreambles)
        {
            // The request is framed with the old preamble count; the new count is sent in the data
            // byte.
            LongFrame frame = new LongFrame(this.NumberOfPreambles);
            frame.Address = this.Address;
            frame.Command = 59;
            frame.Data = new byte[1];
            frame.Data[0] = numberOfPreambles;

            byte[] buffer = new byte[48];
            int bytes;
            if (port.SendFrame(frame.Buffer, frame.Length, buffer, out bytes))
            {
                LongReplyFrame rplFrame;
                if (LongReplyFrame.TryParse(buffer, out rplFrame))
                {
                    this.status = new ResponseStatus(rplFrame.Status);
                    if (rplFrame.Data.Length > 0)
                    {
                        this.numberOfPreambles = rplFrame.Data[0];
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
