namespace MPT3Configurator.Services
{
    /// <summary>
    /// The serial port as the HART modem the device commands send through. SerialPort already
    /// has both SendFrame methods of IHartModemDriver.
    /// </summary>
    public class HartModem : SerialInterface.SerialPort, CommonHartCmd.IHartModemDriver
    {
    }
}
