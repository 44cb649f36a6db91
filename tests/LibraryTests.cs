using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommonHartCmd;
using CommonHartCmd.HartFrames;
using CommonHartCmd.UniversalCommands;
using LightUIFramework.Commands;
using LightUIFramework.MVP;
using LightUIFramework.Services;
using Xunit;

public class HartFrameTests
{
    [Fact]
    public void ShortRequestFrameHasPreamblesAddressAndXorChecksum()
    {
        ShortFrame frame = new ShortFrame();
        frame.Address = 3;
        frame.Command = 0;
        // Five 0xFF preambles, start 0x02, address, command, byte count 0, then the XOR of start
        // to byte count: 0x02 ^ 0x03 = 0x01.
        Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x02, 0x03, 0x00, 0x00, 0x01 }, frame.Buffer);
        Assert.Equal(frame.Buffer.Length, frame.Length);
    }

    [Fact]
    public void LongRequestFrameCarriesDataAndChecksum()
    {
        LongFrame frame = new LongFrame(5);
        // The first flag sets the top bit of the first address byte (0x26 becomes 0xA6), and
        // 0x010203 is written most significant byte first as 1, 2, 3.
        frame.Address = new HartAddress(true, false, 0x26, 121, 0x010203).Buffer;
        frame.Command = 18;
        frame.Data = new byte[] { 0x10, 0x20 };
        byte[] b = frame.Buffer;
        Assert.Equal(0x82, b[5]);
        Assert.Equal(new byte[] { 0xA6, 121, 1, 2, 3, 18, 2, 0x10, 0x20 }, new ArraySegment<byte>(b, 6, 9));
        // The last byte is the checksum over the bytes from the start byte on.
        Assert.Equal(HartFrame.CalcCrc(b, 5, b.Length - 1), b[b.Length - 1]);
    }

    /// <summary>
    /// Builds a reply with three preambles, a byte count that includes the two status bytes, an XOR
    /// checksum from the start byte on, and eight trailing zero bytes that the parser must ignore.
    /// </summary>
    static byte[] Reply(byte start, byte[] address, byte command, byte[] status, byte[] data)
    {
        List<byte> r = new List<byte> { 0xFF, 0xFF, 0xFF, start };
        r.AddRange(address);
        r.Add(command);
        r.Add((byte)(data.Length + 2));
        r.AddRange(status);
        r.AddRange(data);
        byte crc = 0;
        for (int i = 3; i < r.Count; i++) crc ^= r[i];
        r.Add(crc);
        r.AddRange(new byte[8]);
        return r.ToArray();
    }

    [Fact]
    public void ReplyFramesParseAndMalformedOnesAreRefused()
    {
        byte[] longReply = Reply(0x86, new byte[] { 0x26, 121, 1, 2, 3 }, 1, new byte[] { 0, 0x40 }, new byte[] { 32, 0x41, 0x20, 0, 0 });
        LongReplyFrame frame;
        Assert.True(LongReplyFrame.TryParse(longReply, out frame));
        Assert.Equal(1, frame.Command);
        Assert.Equal(3, frame.Preambles);
        Assert.Equal(new byte[] { 0, 0x40 }, frame.Status);
        // 0x41 0x20 0x00 0x00 is 10.0 as a big-endian IEEE 754 float.
        Assert.Equal(10f, Converters.GetFloat(frame.Data, 1));
        // A reply read exactly as long as the frame parses too, and the frame builds those bytes again.
        byte[] exact = new byte[longReply.Length - 8];
        Array.Copy(longReply, exact, exact.Length);
        Assert.True(LongReplyFrame.TryParse(exact, out frame));
        Assert.Equal(exact, frame.Buffer);
        // A first status byte with the top bit set is a communications error.
        Assert.True(new ResponseStatus(new byte[] { 0x88, 0 }).IsError);

        ShortReplyFrame shortFrame;
        Assert.True(ShortReplyFrame.TryParse(Reply(0x06, new byte[] { 2 }, 0, new byte[] { 0, 0 }, new byte[12]), out shortFrame));
        Assert.Equal(2, shortFrame.Address);
        Assert.Equal(12, shortFrame.Data.Length);

        // The byte just before the eight trailing zeros is the checksum, so flipping it makes the
        // frame invalid.
        longReply[longReply.Length - 9] ^= 0xFF;
        Assert.False(LongReplyFrame.TryParse(longReply, out frame));
        Assert.Throws<ArgumentException>(() => LongReplyFrame.Parse(longReply));
        // A long-frame start byte is refused by the short-frame parser.
        Assert.False(ShortReplyFrame.TryParse(Reply(0x86, new byte[] { 2 }, 0, new byte[] { 0, 0 }, new byte[12]), out shortFrame));
    }

    [Fact]
    public void PackedAsciiPacksSixBitCharactersBothWays()
    {
        PackedAscii packed = new PackedAscii("tag-01 ab");
        // Lower case packs the same as upper case.
        Assert.Equal(new PackedAscii("TAG-01 AB").Buffer, packed.Buffer);
        // Nine 6-bit characters need 54 bits, so 7 bytes; 7 * 4 / 3 is 9 in integer division.
        Assert.Equal(9, packed.Buffer.Length * 4 / 3);
        // Only the first nine characters are compared, because 7 bytes hold 56 bits.
        Assert.Equal("TAG-01 AB", new PackedAscii(packed.Buffer).ToString().Substring(0, 9));
    }

    [Fact]
    public void FloatsTravelMostSignificantByteFirst()
    {
        byte[] b = new byte[5];
        Converters.SetFloat(1.5f, b, 1);
        // 1.5f is 0x3FC00000; it is written from the given offset, and the bytes on either side
        // stay zero.
        Assert.Equal(new byte[] { 0, 0x3F, 0xC0, 0, 0 }, b);
        Assert.Equal(1.5f, Converters.GetFloat(b, 1));
    }
}

public class SensorLimitsTests
{
    [Fact]
    public void KnownSensorHasItsLimitsAndUnknownOneThrowsWithCause()
    {
        Assert.Equal(-200, SensorLimits.LowerSensorLimit[SensorTypes.PT100_3850]);
        Assert.Equal(850, SensorLimits.UpperSensorLimit[SensorTypes.PT100_3850]);
        // A sensor type with no entry throws an Exception that wraps the KeyNotFoundException.
        Exception e = Assert.Throws<Exception>(() => SensorLimits.UpperSensorLimit[SensorTypes.TC_C]);
        Assert.IsType<KeyNotFoundException>(e.InnerException);
    }
}

public interface IGreeting { string Text { get; } }
public class Greeting : IGreeting { public string Text { get { return "hello"; } } }

public class FrameworkTests
{
    public class View : IView
    {
        public ToolStripMenuItem Item = new ToolStripMenuItem();
        public event EventHandler Initialize;
        public void AddCommandInvokers()
        {
            // Ties the menu item to "Test.Run", so that clicking it runs the command.
            CommandsManager.Commands["Test.Run"].AddInvoker(Item);
        }
    }

    public class Presenter : PresenterBase<View>
    {
        public List<string> Calls = new List<string>();
        public Presenter(View view) : base(view) { }
        [ServiceInjection(typeof(IGreeting))]
        public IGreeting Greeting { get; set; }

        [CommandHandler("Test.Run")]
        public void Run(object sender, EventArgs args)
        {
            Calls.Add("run");
            throw new InvalidOperationException("boom");
        }

        [ExceptionHandler("Test.Run")]
        public void Failed(object sender, Exception e)
        {
            Calls.Add(e.Message);
        }
    }

    [Fact]
    public void CommandRoutesToHandlerAndFailureToExceptionHandlerWithServiceInjected()
    {
        ServicesManager.RegisterService(typeof(IGreeting), typeof(Greeting));
        // The service and the command are registered before the presenter is built.
        CommandsManager.RegisterCommand(new CommandBase("Test.Run"));
        View view = new View();
        Presenter presenter = new Presenter(view);
        view.Item.PerformClick();
        // The handler's exception goes to the exception handler of the same command rather than
        // out of PerformClick.
        Assert.Equal(new[] { "run", "boom" }, presenter.Calls);
        Assert.Equal("hello", presenter.Greeting.Text);
        // Greeting does not implement IDisposable, so registering it for that interface is
        // refused.
        Assert.Throws<ArgumentException>(() => ServicesManager.RegisterService(typeof(IDisposable), typeof(Greeting)));
    }
}
