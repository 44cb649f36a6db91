using System;
using CommonHartCmd.UniversalCommands;
using MPT3Configurator.Services;
using SerialInterface;
using Xunit;

public class HartMasterServiceTests
{
    [Theory]
    [InlineData("MPT3", 121)]
    [InlineData("MPT2", 122)]
    public void FindsTheDeviceReadsThePvAndRoundTripsATagWrite(string type, int deviceType)
    {
        using (Transmitter transmitter = new Transmitter("--type " + type + " --id 77"))
        {
            HartMasterService service = new HartMasterService();
            service.OpenPort(transmitter.Port, true);
            try
            {
                HartCommandArgs none = new HartCommandArgs();
                Assert.True(service.Command0(none));
                Assert.Equal(deviceType, service.Device.ManufacturerDeviceTypeCode);
                Assert.Equal(77, service.Device.DeviceIdNumber);

                Assert.True(service.Command1(none));
                Assert.NotEqual(0f, service.Device.PrimaryVariable);

                HartMasterService.HartCommand18Args write = new HartMasterService.HartCommand18Args();
                // The tag is padded with spaces to 8 characters and the descriptor to 16.
                write.Tag = new PackedAscii("TT-101  ");
                write.Descriptor = new PackedAscii("BOILER INLET    ");
                write.Date = new DateTime(2026, 12, 14);
                Assert.True(service.Command18(write));
                Assert.True(service.Command13(none));
                // Diff is false only when the values read back by command 13 match what command 18
                // wrote.
                Assert.False(write.Diff(service.Device));
            }
            finally
            {
                service.ClosePort();
            }
        }
    }

    [Fact]
    public void OpeningAPortThatDoesNotExistFails()
    {
        HartMasterService service = new HartMasterService();
        Assert.Throws<SerialPortException>(() => service.OpenPort("/dev/ttyUSB-none", true));
        Assert.False(service.PortIsOpen);
    }
}
