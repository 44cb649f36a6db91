using System;
using CommonHartCmd.HartFrames;
using SerialInterface;
using Xunit;

public class SerialPortTests
{
    [Fact]
    public void CommandZeroOverTheSerialPortReturnsTheTransmittersIdentity()
    {
        using (Transmitter transmitter = new Transmitter("--type MPT2 --poll 2 --id 258"))
        {
            SerialPort port = new SerialPort();
            port.PortName = transmitter.Port;
            port.Open();
            try
            {
                ShortFrame request = new ShortFrame();
                request.Address = 2;
                byte[] reply = new byte[40];
                int received;
                Assert.True(port.SendFrame(request.Buffer, request.Length, reply, out received));
                ShortReplyFrame frame;
                Assert.True(ShortReplyFrame.TryParse(reply, out frame));
                Assert.Equal(2, frame.Address);
                Assert.Equal(122, frame.Data[2]);
                Assert.Equal(new byte[] { 0, 1, 2 }, new ArraySegment<byte>(frame.Data, 9, 3));
            }
            finally
            {
                port.Close();
            }
        }
    }

    [Fact]
    public void OpeningAPortThatDoesNotExistThrowsAndLeavesItClosed()
    {
        SerialPort port = new SerialPort();
        port.PortName = "/dev/ttyUSB-none";
        SerialPortException e = Assert.Throws<SerialPortException>(() => port.Open());
        Assert.Equal(2u, e.ErrorValue);
        Assert.False(port.Active);
    }
}
