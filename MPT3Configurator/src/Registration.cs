/*
 * Builds a per-machine registration check from the volume serial number of the first fixed drive.
 * Creating TheInstance finds that drive, reads its serial, hashes it with GetSerialHash and reads
 * a numeric key from a ServiceKey file next to the entry assembly. Registered then compares the
 * hash with that key. The serial, hash and key are static fields set only by the private
 * constructor, so they hold meaningful values only once TheInstance has been initialised.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

namespace MPT3Configurator
{
    public class Registration
    {
        [DllImport("kernel32")]
        private static extern uint GetLogicalDrives();



        [DllImport("kernel32", CharSet = CharSet.Auto)]
        private static extern bool GetVolumeInformation(
            string vol,
            System.Text.StringBuilder name,
            uint name_size,
            out uint serial,
            out uint max_fn_length,
            out uint flags,
            System.Text.StringBuilder fs,
            uint fs_size);

        private enum DriveTypes : uint
        {
            DRIVE_UNKNOWN = 0,
            DRIVE_NO_ROOT_DIR,
            DRIVE_REMOVABLE,
            DRIVE_FIXED,
            DRIVE_REMOTE,
            DRIVE_CDROM,
            DRIVE_RAMDISK
        };

        [DllImport("kernel32", CharSet = CharSet.Auto)]
        private static extern uint GetDriveType(string vol);

        [DllImport("kernel32", CharSet = CharSet.Auto)]
        private static extern int GetDiskFreeSpaceEx(string vol, out ulong available, out ulong total, out ulong free);

        /// <summary>
        /// Initialised once, on first use of the class, and the constructor fills the shared static
        /// fields.
        /// </summary>
        public static readonly Registration TheInstance = new Registration();
        private static uint hddSerialNo;
        private static uint hddHash;
        private static uint regCode;

        private Registration()
        {
            char c = GetFirstHardDrive();
            hddSerialNo = GetDriveSerialNo(c);
            hddHash = GetSerialHash(hddSerialNo);

            regCode = GetRegisterHash();
        }

        private static char GetFirstHardDrive()
        {
            uint drives = GetLogicalDrives();
            // In the GetLogicalDrives mask bit 0 is drive A, so shifting by 2 skips A and B and
            // the loop starts at bit 2.
            drives >>= 2;
            for (int i = 2; i < 31; i++)
            {
                if ((drives & 1) == 1)
                {
                    // Bit index i maps to the letter 'A' + i, so i = 2 gives 'C'.
                    char c = (char)(i + 65);
                    DriveTypes dt = (DriveTypes)GetDriveType(c + ":\\");
                    if (dt == DriveTypes.DRIVE_FIXED)
                    {
                        return c;
                    }
                }
                drives >>= 1;
            }
            // Returned when no fixed drive is found; GetDriveSerialNo is then called with this
            // character.
            return '\0';
        }

        private static uint GetDriveSerialNo(char driveletter)
        {
            uint serialNo = 0;
            StringBuilder volumeName = new StringBuilder(256);
            uint maxCompLength = 0;
            uint sysFlags = 0;
            StringBuilder fs = new StringBuilder(256);
            // Only the serial number output is used; the name and file-system buffers just satisfy
            // the call's signature.
            GetVolumeInformation(driveletter + @":\", volumeName, (uint)volumeName.Capacity - 1,
              out serialNo, out maxCompLength, out sysFlags, fs, (uint)fs.Capacity - 1);
            return serialNo;
        }

        private static byte[] MD5hash(byte[] data)
        {
            System.Security.Cryptography.MD5 md = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] newdata = md.ComputeHash(data);

            return newdata;
        }

        public static uint GetSerialHash(uint serial)
        {
            // MD5 of the serial's four BitConverter bytes gives 16 bytes.
            byte[] x = MD5hash(BitConverter.GetBytes(serial));

            byte[] y = new byte[4];
            for (int i = 0, j = 0; i < 4; i++)
            {
                // Output byte i is x[4i] - x[4i+1] + x[4i+2] - x[4i+3], wrapped to a byte; for i =
                // 1 that uses bytes 4 to 7.
                y[i] = (byte)(x[j++] - x[j++] + x[j++] - x[j++]);
            }

            return BitConverter.ToUInt32(y, 0);
        }

        public static uint GetSerialHash(uint level, uint serial)
        {
            // Offsets the serial by twice the level before hashing, so level 0 matches the plain
            // hash and level 3 with serial 1000 hashes 1006; uint arithmetic wraps on overflow.
            return GetSerialHash((uint)(serial + level * 2));
        }

        private static uint GetRegisterHash()
        {
            // A missing file, text that does not parse as uint or any exception while reading all
            // give 0.
            try
            {
                string folderName = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
                string regName = folderName + "\\ServiceKey";
                if (File.Exists(regName))
                {
                    using (StreamReader sr = new StreamReader(regName))
                    {
                        String serviceKey = sr.ReadToEnd();
                        uint key;
                        // uint.TryParse accepts leading and trailing whitespace, so a trailing
                        // newline in the file still parses.
                        if (uint.TryParse(serviceKey,out key))
                        {
                            return key;
                        }
                        else
                            return 0;
                    }
                }
                else
                    return 0;
            }
            catch (Exception )
            {
                return 0;
            }
        }

        public bool Registered
        {
            get
            {
                // True exactly when the ServiceKey file holds the value HashCode shows.
                return hddHash == regCode;
            }
        }

        public bool RegisteredAtLevel(uint level)
        {
            return GetSerialHash(level, hddSerialNo) == regCode;
        }

        public string RegistrationCode
        {
            get
            {
                // Returns the raw volume serial, not its hash.
                return hddSerialNo.ToString();
            }
        }

        public string HashCode
        {
            get
            {
                return hddHash.ToString();
            }
        }


        public void Register()
        {

        }
    }
}
