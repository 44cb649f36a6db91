// Stand-in for an MPT3/MPT2 HART transmitter and its HART modem, for running without hardware.
// It reads HART request frames on stdin and writes each reply on stdout, so it can sit behind a pseudo-terminal:
//   socat PTY,link=/dev/ttyUSB9,raw,echo=0 EXEC:"mono stubs/HartDevice/bin/Debug/net48/HartDevice.exe --type MPT3"
// Options: --type MPT3|MPT2 (device type 121/122, default MPT3), --devices N (default 1), --poll P (polling address
// of the first device, default 0; the others follow), --mfr M (manufacturer id, default 63), --id N (device id of
// the first device, default 1; the others follow). Each request and reply is logged on stderr.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace HartDevice
{
    static class Program
    {
        static void Main(string[] args)
        {
            string type = "MPT3";
            int count = 1, poll = 0, mfr = 63, id = 1;
            for (int i = 0; i + 1 < args.Length; i += 2)
                switch (args[i])
                {
                    case "--type": type = args[i + 1].ToUpperInvariant(); break;
                    case "--devices": count = int.Parse(args[i + 1]); break;
                    case "--poll": poll = int.Parse(args[i + 1]); break;
                    case "--mfr": mfr = int.Parse(args[i + 1]); break;
                    case "--id": id = int.Parse(args[i + 1]); break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return;
                }
            byte devType = (byte)(type == "MPT2" || type == "122" ? 122 : 121);
            List<Device> devices = Enumerable.Range(0, count).Select(k => new Device(devType, (byte)mfr, id + k, (byte)(poll + k))).ToList();
            Stream input = Console.OpenStandardInput(), output = Console.OpenStandardOutput();
            List<byte> buf = new List<byte>();
            byte[] chunk = new byte[256];
            int got;
            while ((got = input.Read(chunk, 0, chunk.Length)) > 0)
            {
                buf.AddRange(chunk.Take(got));
                while (true)
                {
                    // Preambles and anything else before a master delimiter (0x02 short, 0x82 long) are dropped.
                    int start = buf.FindIndex(x => x == 0x02 || x == 0x82);
                    if (start < 0) { buf.Clear(); break; }
                    buf.RemoveRange(0, start);
                    int al = buf[0] == 0x82 ? 5 : 1;
                    if (buf.Count < al + 3) break;
                    int bc = buf[al + 2], len = al + 4 + bc;
                    if (bc > 25) { buf.RemoveAt(0); continue; }
                    if (buf.Count < len) break;
                    byte[] frame = buf.Take(len).ToArray();
                    // A bad checksum drops only the delimiter, so the search resynchronises on the next one.
                    if (frame.Aggregate(0, (a, x) => a ^ x) != 0) { buf.RemoveAt(0); continue; }
                    buf.RemoveRange(0, len);
                    Answer(frame, al, devices, output);
                }
            }
        }

        static void Answer(byte[] frame, int al, List<Device> devices, Stream output)
        {
            byte[] addr = frame.Skip(1).Take(al).ToArray(), req = frame.Skip(al + 3).Take(frame[al + 2]).ToArray();
            int cmd = frame[al + 1];
            Device dev = devices.FirstOrDefault(d => al == 1 ? cmd == 0 && (addr[0] & 0x3F) == d.Poll : d.Matches(addr));
            Console.Error.Write("{0} cmd {1} [{2}]", Hex(addr), cmd, Hex(req));
            if (dev == null) { Console.Error.WriteLine(" -> not for us"); return; }
            byte rc = 0;
            byte[] data = dev.Answer(cmd, req, ref rc);
            List<byte> reply = new List<byte> { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, (byte)(al == 1 ? 0x06 : 0x86) };
            reply.AddRange(addr);
            reply.AddRange(new byte[] { (byte)cmd, (byte)(data.Length + 2), rc, dev.Status });
            reply.AddRange(data);
            reply.Add((byte)reply.Skip(5).Aggregate(0, (a, x) => a ^ x));
            output.Write(reply.ToArray(), 0, reply.Count);
            output.Flush();
            Console.Error.WriteLine(" -> rc {0} ds {1:X2} [{2}]", rc, dev.Status, Hex(data));
        }

        static string Hex(byte[] b) => BitConverter.ToString(b).Replace('-', ' ');
    }
}
