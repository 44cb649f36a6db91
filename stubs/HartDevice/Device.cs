// Stand-in for an MPT3/MPT2 HART transmitter and its HART modem, for running without hardware.
// One device's state: a data block per read command, which the matching write command sets (table below).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HartDevice
{
    class Device
    {
        // write command -> { read command whose block it sets, offset in that block, offset in the request, length,
        // offset in the request where the echoed reply data starts (5 skips the access key) }
        static readonly Dictionary<int, int[]> Writes = new Dictionary<int, int[]> {
            [17] = new[] { 12, 0, 0, 24, 0 }, [18] = new[] { 13, 0, 0, 21, 0 }, [19] = new[] { 16, 0, 0, 3, 0 },
            [34] = new[] { 15, 11, 0, 4, 0 }, [35] = new[] { 15, 2, 0, 9, 0 }, [44] = new[] { 15, 2, 0, 1, 0 },
            [47] = new[] { 15, 1, 0, 1, 0 }, [49] = new[] { 14, 0, 0, 3, 0 }, [59] = new[] { 0, 3, 0, 1, 0 },
            [132] = new[] { 133, 0, 0, 6, 0 }, [140] = new[] { 139, 0, 0, 7, 0 }, [144] = new[] { 143, 0, 0, 23, 0 },
            [146] = new[] { 145, 0, 0, 5, 0 }, [154] = new[] { 153, 0, 0, 9, 0 }, [198] = new[] { 151, 0, 5, 1, 5 },
            [199] = new[] { 0, 9, 5, 3, 5 }, [204] = new[] { 208, 0, 5, 20, 5 }, [205] = new[] { 209, 0, 5, 14, 5 },
            [206] = new[] { 211, 0, 5, 8, 5 }, [207] = new[] { 150, 0, 5, 9, 5 }, [213] = new[] { 212, 0, 0, 4, 0 },
            [215] = new[] { 214, 0, 0, 1, 0 }, [216] = new[] { 218, 0, 5, 20, 5 }, [217] = new[] { 219, 0, 5, 20, 5 },
            [240] = new[] { 152, 0, 5, 1, 5 }, [242] = new[] { 243, 0, 0, 15, 0 }, [247] = new[] { 15, 15, 4, 1, 0 },
        };
        // Commands answered with the status bytes only; any other unknown command gets response code 64.
        static readonly HashSet<int> StatusOnly = new HashSet<int> { 36, 37, 38, 42, 45, 46, 138, 202, 203, 210, 220, 221, 222, 223, 241, 246 };
        const byte Ds33Ok = 0x80;           // ds33Status.Ok in EnumFlags.cs
        const float PV = 20f, SV1 = 20f, SV2 = 25f;
        static readonly byte[] Adc = B(10101756 >> 16, 10101756 >> 8, 10101756);   // 25.0 degC as M2 GetTemp decodes it

        public byte Poll;
        public byte Status;                 // field device status: 0x40 configuration changed, 0x08 output fixed
        float fixedMa;
        int synced;                         // 241: head-synced banks, one bit each; 239 verifies them
        byte[] code = new byte[4];
        readonly Dictionary<int, byte[]> blocks;
        readonly byte[][] tables = { new byte[480], new byte[480] };   // 148 output and 149 linearisation: 60 x/y points
        readonly int[] records = { 2, 2 };
        readonly byte[][] memory = new byte[2][];                      // 200: RAM and Flash (one address space), EEPROM

        public Device(byte type, byte mfr, int id, byte poll)
        {
            Poll = poll;
            string name = type == 122 ? "MPT2" : "MPT3";
            blocks = new Dictionary<int, byte[]> {
                [0] = B(254, mfr, type, 5, 5, 1, 5, 0x08, 0, id >> 16, id >> 8, id),
                [12] = Pack(new string(' ', 32)),
                [13] = B(Pack(name + "    "), Pack(new string(' ', 16)), 1, 1, 124),
                [14] = B(id >> 16, id >> 8, id, 32, 850f, -200f, 10f),
                [15] = B(0, 0, 32, 100f, 0f, 0f, 0, mfr),
                [16] = B(0, 0, 0),
                [48] = B(new byte[14], Enumerable.Repeat(Ds33Ok, 11).ToArray()),
                [133] = B(0, 0, 0, 0, 0, 2),
                [139] = B(0, 0, 0, 3.6f),
                [143] = B(32, 0f, 32, 0f, 0f, 37, 0f, 0f),
                // A Pt100 (SensorTypes.PT100_3850) on the 400 Ohm range (InputRanges._400_Ohm), 3-wire, measuring SV1:
                // the sensor whose limits (850/-200 degC) and unit blocks 14, 15 and 153 report. The RJ type is the
                // one the program writes with a 3-wire connection (RJTypes.WithCJC).
                [145] = B(0x80, 1, 1, 102, 0),
                [150] = B(32, -40f, 85f),
                [151] = B(0),
                [152] = B(0),
                [153] = B(32, 850f, -200f),
                [208] = B(0f, 1f, 0f, 0f, 0f),
                [209] = B(0f, 0f, 0f, 0, 25),
                [211] = B(0f, 0f),
                [212] = B(0f),
                [214] = B(0),
                [218] = B(0f, 1f, 0f, 0f, 0f),
                [219] = B(0f, 1f, 0f, 0f, 0f),
                [243] = B("       ", 0f, 1f),
                [244] = B(0, 1, 0, 1, 0, 1, "Jan 01 2024 ", name + "   "),
                [245] = B(0xFF, 0xFE, 0x8D),    // DCO error -2, configuration 8D
            };
            foreach (byte[] t in tables)
                B(1f, 1f).CopyTo(t, 8);
        }

        public bool Matches(byte[] a)
        {
            byte[] b0 = blocks[0];
            return (a[0] & 0x3F) == (b0[1] & 0x3F) && a[1] == b0[2] && a[2] == b0[9] && a[3] == b0[10] && a[4] == b0[11];
        }

        public byte[] Answer(int cmd, byte[] q, ref byte rc)
        {
            byte[] b15 = blocks[15], block;
            float urv = F(b15, 3), lrv = F(b15, 7), pct = urv == lrv ? 0f : (PV - lrv) / (urv - lrv) * 100f;
            float ma = fixedMa != 0 ? fixedMa : 4f + pct * 0.16f;
            int[] w;
            if (Writes.TryGetValue(cmd, out w))
            {
                Array.Copy(q, w[2], blocks[w[0]], w[1], Math.Max(0, Math.Min(w[3], q.Length - w[2])));
                Status |= 0x40;
                return q.Skip(w[4]).ToArray();
            }
            switch (cmd)
            {
                case 1: return B(b15[2], PV);
                case 2: return B(ma, pct);
                case 3: return B(ma, b15[2], PV, 32, SV1, 32, SV2, 32, 0f);
                case 6: Poll = q[0]; Status |= 0x40; return B(Poll);
                case 36: B(PV).CopyTo(b15, 3); Status |= 0x40; break;
                case 37: B(PV).CopyTo(b15, 7); Status |= 0x40; break;
                case 38: Status &= 0xBF; break;
                case 40: fixedMa = F(q, 0); Status = (byte)(fixedMa != 0 ? Status | 0x08 : Status & 0xF7); return q;
                case 148: case 149: return Table(cmd - 148, q);
                case 200: return Memory(q);
                case 201: return q[5] >= 0x10 ? B(q[5], 0, 0, PV, PV) : B(q[5], 0, 0, Adc, 0, 25);
                case 239: return (synced >> q[5] & 1) != 0 ? B(1, 0) : B(0, 3);
                case 241: synced |= 1 << q[5]; break;
                case 246: if (q.Take(4).SequenceEqual(code)) code = q.Skip(4).Take(4).ToArray(); else rc = 16; break;
                case 249: return B(0, R(SV1), R(SV2), R(109.73f), R(SV2));
                case 250: case 251: case 252: return B(0, R(SV1), R(SV2));
                case 253: return B(0, R(SV1), R(SV2), R(PV));
                case 254: return B(0, R(PV), R(pct), R(ma), R(ma));
                case 255: return B(Adc, R(SV1), R(SV1), R(SV2), R(SV2));
                default:
                    if (blocks.TryGetValue(cmd, out block)) return block;
                    if (!StatusOnly.Contains(cmd)) rc = 64;
                    break;
            }
            return new byte[0];
        }

        // 148/149: [0] subCmd (0 info, 1 read point, 3 write point, 5 reset), [1] 1-based entry, [2-9] x, y.
        byte[] Table(int k, byte[] q)
        {
            int sub = q[0], i = q[1] - 1;
            bool point = (sub == 1 || sub == 3) && i >= 0 && i < 60;
            if (sub == 5) { records[k] = 0; Status |= 0x40; }
            if (sub == 3 && point) { Array.Copy(q, 2, tables[k], i * 8, 8); records[k] = Math.Max(records[k], i + 1); Status |= 0x40; }
            int n = records[k];
            return B(sub, q[1], point ? tables[k].Skip(i * 8).Take(8).ToArray() : new byte[8], n >= 2 ? 0 : n == 1 ? 1 : 2, n, 60, 2, 0);
        }

        // 200: key, [5] subCmd (bit 0 write, bit 6 EEPROM, bit 7 Flash write), [6] nob, [7-8] address, then the bytes to write.
        // Flash sits in the RAM address space, so it is read back with the RAM read (subCmd 0).
        byte[] Memory(byte[] q)
        {
            int sub = q[5], nob = Math.Min((int)q[6], 25), addr = q[7] << 8 | q[8];
            byte[] m = memory[sub >> 6 & 1] ?? (memory[sub >> 6 & 1] = new byte[65536]);
            if ((sub & 1) != 0) { Status |= 0x40; for (int i = 0; i < nob && 9 + i < q.Length; i++) m[(addr + i) & 0xFFFF] = q[9 + i]; }
            return Enumerable.Range(0, nob).Select(i => m[(addr + i) & 0xFFFF]).ToArray();
        }

        static byte[] R(float v) => B(v, Ds33Ok);

        static float F(byte[] b, int i) => BitConverter.ToSingle(new[] { b[i + 3], b[i + 2], b[i + 1], b[i] }, 0);

        // Concatenates floats (big-endian), byte arrays, ASCII strings and integers (one byte each).
        static byte[] B(params object[] parts)
        {
            List<byte> o = new List<byte>();
            foreach (object p in parts)
                if (p is float f) o.AddRange(BitConverter.GetBytes(f).Reverse());
                else if (p is byte[] a) o.AddRange(a);
                else if (p is string s) o.AddRange(Encoding.ASCII.GetBytes(s));
                else o.Add((byte)Convert.ToInt32(p));
            return o.ToArray();
        }

        // HART packed ASCII: 6 bits a character, upper case only.
        static byte[] Pack(string s)
        {
            byte[] o = new byte[s.Length * 3 / 4];
            for (int bit = 0; bit < s.Length * 6; bit++)
                if ((s[bit / 6] >> (5 - bit % 6) & 1) != 0)
                    o[bit / 8] |= (byte)(0x80 >> bit % 8);
            return o;
        }
    }
}
