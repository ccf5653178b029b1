/*
 * Ties the program's registration state to the handheld's hardware identity. GetDeviceID fetches
 * the ID through KernelIoControl, hex-formats its two byte ranges and shifts each character by an
 * offset. The first eight shifted characters become registry value "0001" under HKLM\Outplan, and
 * the shifted ID is also stored in \Windows\outplan.dat with a checksum and a first-run day count.
 * IsUnlocked compares an XOR checksum of the registry value, and the current ID, against that
 * file. unlock rewrites the file's checksum once an eight-character code passes two checksum
 * tests, and CheckTidalCode runs the same tests against per-area slices of the ID.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.ComponentModel;

namespace PocketPlanner
{
    class CopyControl
    {
        /// <summary>
        /// Win32 error codes that GetDeviceID tells apart: "not supported" ends the attempt with an
        /// exception, while "insufficient buffer" triggers a resize and retry.
        /// </summary>
        private const int ERROR_NOT_SUPPORTED = 50;
        private const int ERROR_INSUFFICIENT_BUFFER = 122;

        // Control Codes
        private static int METHOD_BUFFERED = 0;
        private static int FILE_ANY_ACCESS = 0;
        private static int FILE_DEVICE_HAL = 0x00000101;
        /// <summary>
        /// Built as device type in the top 16 bits, access at bit 14, function 21 at bit 2 and
        /// method in the low bits: 0x101 &lt;&lt; 16 = 0x01010000, plus 21 &lt;&lt; 2 = 0x54, gives
        /// 0x01010054. These are non-readonly static fields initialised in text order, so this line
        /// must stay below the three fields it reads, or it would combine zeros.
        /// </summary>
        private static int IOCTL_HAL_GET_DEVICEID = FILE_DEVICE_HAL << 16
                                                 | FILE_ANY_ACCESS << 14
                                                 | 21 << 2
        | METHOD_BUFFERED;

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error read the failure code after a false return.
        /// The byte[] is passed as a pointer to the array's storage.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool KernelIoControl(
            int dwIoControlCode,
            IntPtr lpInBuf,
            int nInBufSize,
            byte[] lpOutBuf,
            int nOutBufSize,
            ref int lpBytesReturned);

        /// <summary>
        /// Checks if the program has been registered via unlocking key
        /// </summary>
        /// <param name="strRegKey">Returns the registered key read from the registry</param>
        /// <param name="intNoDaysRun">Returns the number of days since the program was first run</param>
        /// <returns></returns>
        public bool IsUnlocked(ref string strRegKey, ref int intNoDaysRun, ref int intChecksum)
        {
            // 999 can never equal an XOR of byte values (0..255). If ReadWinFile has to create the
            // file, it leaves this value untouched, so a first run reports not unlocked.
            int intCheckSumFromFile = 999;
            // Get current Radio ID
            string strCurrentDeviceID = GetDeviceID(2);
            string strDeviceOnFile = "";

            // Get registered key from registry
            strRegKey = ReadRegKey();

            // Calculate checksum from registered key
            getCheckSumValue("$" + strRegKey + "*", ref intChecksum);

            // Get days run and checksum from windows/outplan.dat
            ReadWinFile(ref intCheckSumFromFile, ref intNoDaysRun, ref strDeviceOnFile);

            // Both tests must hold. A file copied from another handheld carries that handheld's
            // ID, and a registry value that does not match gives a different checksum.
            if (intCheckSumFromFile == intChecksum && strDeviceOnFile == strCurrentDeviceID)
            {
                return true;
            }
            else
            {
                return false;
            }

        }


        /// <summary>
        /// Gets the Tocuch-Screen/PocketPC device unique identification number
        /// </summary>
        /// <param name="offset">Allows addition or subtraction to each character in the retrieved ID</param>
        /// <returns></returns>
        public string GetDeviceID(int offset)
        {
            // 20 bytes is exactly the five 32-bit header fields read after the loop: buffer size,
            // then the offset and size of each of the two ID parts.
            byte[] lpOutBuf = new byte[20]; // start with a reasonable default
            int nBytesReturned;
            bool retrieved = false;
            int outputBufSize = lpOutBuf.Length;
            // The first four bytes carry the buffer size into the call. On an insufficient-buffer
            // failure, the code reads the required size back out of the same four bytes.
            BitConverter.GetBytes(outputBufSize).CopyTo(lpOutBuf, 0);

            nBytesReturned = 0;
            // Each failed pass either throws or reallocates to the size read from the header and
            // retries. The loop therefore ends on success or on an exception.
            while (!retrieved)
            {
                if (KernelIoControl(IOCTL_HAL_GET_DEVICEID, IntPtr.Zero, 0,
                     lpOutBuf, outputBufSize, ref nBytesReturned))
                {
                    retrieved = true;
                }
                else
                {
                    // Get the error code
                    int error = Marshal.GetLastWin32Error();
                    switch (error)
                    {
                        case ERROR_NOT_SUPPORTED:
                            throw new NotSupportedException("IOCTL_HAL_GET_DEVICEID is not supported on this device", new Win32Exception(error));
                        case ERROR_INSUFFICIENT_BUFFER:
                            outputBufSize = BitConverter.ToInt32(lpOutBuf, 0); // READ OUT SET SIZE.
                            lpOutBuf = new byte[outputBufSize];
                            BitConverter.GetBytes(outputBufSize).CopyTo(lpOutBuf, 0);
                            break;
                        default:
                            throw new Win32Exception(error, "Unexpected error");
                    }
                }
            }
            // The offsets are used as direct indexes into lpOutBuf, so they count from the start
            // of the whole buffer, not from the end of the header.
            int dwPresetIDOffset = BitConverter.ToInt32(lpOutBuf, 4);
            int dwPresetIDSiz = BitConverter.ToInt32(lpOutBuf, 8);
            int dwPlatformIDOffset = BitConverter.ToInt32(lpOutBuf, 12);
            int dwPlatformIDSiz = BitConverter.ToInt32(lpOutBuf, 16);
            StringBuilder SBDeviceID = new StringBuilder();  // This is the device ID
            for (int ii = dwPresetIDOffset; ii < (dwPresetIDOffset + dwPresetIDSiz); ii++)
            {
                // Each byte becomes two uppercase hex digits, so bytes 0x1A 0x2B give "1A2B". The
                // dash then separates the preset part from the platform part.
                SBDeviceID.Append(string.Format("{0:X2}", lpOutBuf[ii]));
            }
            SBDeviceID.Append("-");
            for (int ii = dwPlatformIDOffset; ii < (dwPlatformIDOffset + dwPlatformIDSiz); ii++)
            {
                SBDeviceID.Append(string.Format("{0:X2}", lpOutBuf[ii]));
            }

            // Re-map characters by offset
            for (int i = 0; i < SBDeviceID.Length; i++)
            {
                // Every character, the dash included, is shifted by the offset. With offset 2, '0'
                // (48) becomes '2', 'A' (65) becomes 'C' and '-' (45) becomes '/'. Offset 0 leaves
                // plain hex.
                SBDeviceID[i] = Convert.ToChar((Convert.ToInt32(SBDeviceID[i])) + offset);
            }
            return SBDeviceID.ToString();

        }
        /// <summary>
        /// Calculates the checksum from a string sentence
        /// </summary>
        /// <param name="sentence"></param>
        /// <returns></returns>
        private string getChecksumString(string sentence)
        {
            // The XOR starts at the character after the first '$' and stops before the first '*',
            // and the result is formatted as two uppercase hex digits. "$1234*" gives 0x31 ^ 0x32
            // ^ 0x33 ^ 0x34 = 0x04, so "04". For "$*", the seed is '*' itself, giving "2A".
            // Convert.ToByte throws OverflowException for any character above 255.
            int checksum = Convert.ToByte(sentence[sentence.IndexOf('$') + 1]);
            for (int i = sentence.IndexOf('$') + 2; i < sentence.IndexOf('*'); ++i)
            { checksum ^= Convert.ToByte(sentence[i]); }
            return checksum.ToString("X2");
        }
        /// <summary>
        /// Calculates the checksum from a string sentence
        /// </summary>
        /// <param name="sentence"></param>
        /// <returns></returns>
        private int getCheckSumValue(string sentence, ref int checksum)
        {
            // The same XOR as getChecksumString, kept as an int. It is written through the ref
            // argument and also returned, so unlock's stored value and IsUnlocked's comparison use
            // identical arithmetic.
            checksum = Convert.ToByte(sentence[sentence.IndexOf('$') + 1]);
            for (int i = sentence.IndexOf('$') + 2; i < sentence.IndexOf('*'); ++i)
            {
                checksum = (checksum ^ Convert.ToByte(sentence[i]));
            }
            return checksum;
        }
        /// <summary>
        /// Creates registry key and stores device ID in it. locked to current ID to discourage copying
        /// </summary>
        /// <param name="regentry"></param>
        /// <returns></returns>
        private int CreateRegEntry(ref string regentry)
        {
            // Runs before the try, so a shifted ID shorter than eight characters makes Substring
            // throw out of this method. regentry is set even if the registry write below fails.
            regentry = GetDeviceID(2).Substring(0, 8);  // Radio ID as 'last' SN, used as just encoded so can't be re-installed
            try
            {
                // CreateSubKey opens the key if it exists and creates it otherwise. In this class,
                // only value "0001" is read back, by ReadRegKey.
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("Outplan");

                key.SetValue("0001", regentry);
                key.SetValue("0002", "081284");
                key.SetValue("0003", "030744");
                // Returns 1 when all three values are written and -1 on any exception.
                return 1;
            }
            catch
            {
                return -1;
            }
        }
        /// <summary>
        /// Read registry key. If it does not exist force it's creation
        /// </summary>
        /// <returns></returns>
        private string ReadRegKey()
        {
            string val = "-1";
            try
            {
                string s1 = Microsoft.Win32.Registry.CurrentUser.Name;
                // OpenSubKey returns null when the key is missing, so GetValue throws and the
                // catch creates the entry. If the key exists but lacks "0001", null is returned
                // instead, and callers then checksum "$*".
                Microsoft.Win32.RegistryKey HKLM = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Outplan");
                val = (string)HKLM.GetValue("0001");
                return val;
            }
            catch
            {
                // CreateRegEntry assigns val before attempting the write, so the new ID slice is
                // returned even when storing it fails.
                CreateRegEntry(ref val);
                return val;
            }
        }
        /// <summary>
        /// Intended to read a file in the windows folder, to determine if the program has already been initialised (trial runing)
        /// </summary>
        /// <param name="intCheckSum"></param>
        /// <param name="intNoOfDays"></param>
        /// <returns></returns>
        private int ReadWinFile(ref int intCheckSum, ref int intNoOfDays, ref string strIDOnFile)
        {
            // The record is: Int32 checksum, Int32 day stamp, then the device ID as a BinaryWriter
            // length-prefixed string. unlock reads and writes this same layout.
            string strFilepath = @"\Windows\outplan.dat";
            System.IO.FileInfo fi = new System.IO.FileInfo(strFilepath);
            bool fileexists = fi.Exists;
            int result = 0;
            System.IO.BinaryReader br;

            DateTime dt1 = DateTime.Today;
            // A day count from a fixed base year that treats every year as 365 days. Day 10 of one
            // year and day 5 of the next give 5 + 365 − 10 = 360 days.
            int intNoDaysRun = dt1.DayOfYear + 365 * (dt1.Year - 2000);
            string strRadioID = GetDeviceID(2);

            // The default branch handles a missing file: it creates the record, and the day count
            // of a later read then starts from today.
            switch (fileexists)
            {
                default:
                    try
                    {
                        System.IO.BinaryWriter bw = new System.IO.BinaryWriter(fi.OpenWrite());
                        // A new file gets 0xFF as its checksum. The ref checksum and day count are
                        // not updated on this path.
                        bw.Write(Convert.ToInt32(0xff));
                        int intdate = DateTime.Today.DayOfYear + 365 * (DateTime.Today.Year - 2000);
                        bw.Write(Convert.ToInt32(intdate));
                        bw.Write(strRadioID);
                        bw.Close();
                        strIDOnFile = strRadioID;
                    }
                    catch
                    {
                        // Returns -1 when creation fails, 0 when the file was created and 1 when
                        // it was read. The read path has no try, so read errors propagate to the
                        // caller.
                        result = -1;
                    }
                    break;

                case true:
                    br = new System.IO.BinaryReader(fi.OpenRead());
                    intCheckSum = br.ReadInt32();
                    int intnoofdaysfromfile = br.ReadInt32();
                    intNoOfDays = intNoDaysRun - intnoofdaysfromfile;
                    strIDOnFile = br.ReadString();
                    br.Close();
                    fi = null;
                    result++;

                    break;
            }
            return result;
        }
        /// <summary>
        /// Expects at least eight characters, or Substring throws. Characters 1–4 are a payload,
        /// characters 5–6 must be the payload's hex checksum, and characters 7–8 must be the
        /// checksum of the registry value. For example, "1234" needs "04" next. Equals is
        /// case-sensitive, so lowercase hex digits fail.
        /// </summary>
        public int unlock(ref string strUnlock)
        {
            string checksumsentence = "$" + strUnlock.Substring(0, 4) + "*";
            string checksumlockcode = strUnlock.Substring(4, 2); 
            string checksumregSNlock = strUnlock.Substring(6, 2);
            string calculatedlockcodechecksum = getChecksumString(checksumsentence);

            string regsnno = ReadRegKey();
            string calculatedregsnlockcodechecksum = getChecksumString("$" + regsnno + "*");

            bool oklock = checksumlockcode.Equals(calculatedlockcodechecksum);
            bool okreglock = calculatedregsnlockcodechecksum.Equals(checksumregSNlock);
            
            // extra tidal unlock codes accepted in 2007 and 2008
            int year = DateTime.Today.Year;
            // When today's year is one of the two years tested, an exact match against the listed
            // codes sets both flags, skipping the checksum tests.
            bool special = false;
            if (year == 2007 || year == 2008)
               special = true;
           
            if (special == true)
            {
                switch (strUnlock)
                {
                    case "33576609":
                        oklock = true;
                        okreglock = true;
                        break;
                    case "55227003":
                        oklock = true;
                        okreglock = true;
                        break;
                    case "55326997":
                        oklock = true;
                        okreglock = true;
                        break;
                    case "60854489":
                        oklock = true;
                        okreglock = true;
                        break;
                    case "73064690":
                        oklock = true;
                        okreglock = true;
                        break;
                    case "40476084":
                        oklock = true;
                        okreglock = true;
                        break;
                    case "36750537":
                        oklock = true;
                        okreglock = true;
                        break;
                    case "70577085":
                        oklock = true;
                        okreglock = true;
                        break;
                    case "48152129":
                        oklock = true;
                        okreglock = true;
                        break;
                    case "23187429":
                        oklock = true;
                        okreglock = true;
                        break;
                    case "44874498":
                        oklock = true;
                        okreglock = true;
                        break;
                    case "77008172":
                        oklock = true;
                        okreglock = true;
                        break;
                    case "18393179":
                        oklock = true;
                        okreglock = true;
                        break;
                    case "60539133":
                        oklock = true;
                        okreglock = true;
                        break;
                    case "75960751":
                        oklock = true;
                        okreglock = true;
                        break;
                    case "31670106":
                        oklock = true;
                        okreglock = true;
                        break;
                    case "53247351":
                        oklock = true;
                        okreglock = true;
                        break;
                    case "63369254":
                        oklock = true;
                        okreglock = true;
                        break;
                }
            }

            // Computed with the same registry value that IsUnlocked checksums. After this write,
            // IsUnlocked's checksum test passes on this device.
            if ((oklock) & (okreglock))
            {
                // Unlockcode has been supplied correctly, write *unlocked* to reg disk
                int intfilechecksum = 0;
                getCheckSumValue("$" + regsnno + "*", ref intfilechecksum);
                int dumpno = DateTime.Today.DayOfYear;
                int dumpnoyr = DateTime.Today.Year;

                string strFilepath = @"\Windows\outplan.dat";
                System.IO.FileInfo fi = new System.IO.FileInfo(strFilepath);
                bool fileexists = fi.Exists;

                // Only an existing file is rewritten. With no file, no case matches and the method
                // returns 1 without writing.
                switch (fileexists)
                {
                    case true:
                        System.IO.BinaryReader br = new System.IO.BinaryReader(fi.OpenRead());
                        br.ReadInt32();
                        // The original day stamp is carried over, so unlocking does not reset the
                        // first-run count. The ID is re-read so the record matches the current
                        // device.
                        int intnoofdaysfromfile = br.ReadInt32();
                        br.ReadString();
                        br.Close();

                        string strDevice1 = GetDeviceID(2);
                        System.IO.BinaryWriter bw = new System.IO.BinaryWriter(fi.OpenWrite());
                        bw.Write(Convert.ToInt32(intfilechecksum));
                        bw.Write(Convert.ToInt32(intnoofdaysfromfile));
                        bw.Write(strDevice1);
                        bw.Close();
                        break;

                }

                return 1;
            }
            else
            {
                return -1;
            }
        }
        /// <summary>
        /// Sixteen booleans are written, one byte each, in a fixed order. ReadUnlockedChartsFile
        /// must read them back in exactly this order.
        /// </summary>
        public void WriteUnlockedChartsFile(ref UnlockedCharts ulcharts)
        {
            string file = @"\Windows\neplanch.dat";
            System.IO.FileInfo fi = new System.IO.FileInfo(file);
            bool fileexists = fi.Exists;
            
            if (fileexists)
            {
                // Deleted first because OpenWrite does not truncate an existing file. This way the
                // file holds only the new sixteen bytes.
                fi.Delete();
            }
            {
                System.IO.BinaryWriter bw = new System.IO.BinaryWriter(fi.OpenWrite());
                bw.Write(ulcharts.Brittany);
                bw.Write(ulcharts.Demonstration);
                bw.Write(ulcharts.DoverToThames);
                bw.Write(ulcharts.EastCoast);
                bw.Write(ulcharts.FranceAndNetherlands);
                bw.Write(ulcharts.FranceToMed);
                bw.Write(ulcharts.Ireland);
                bw.Write(ulcharts.MullToPentlandFirth);
                bw.Write(ulcharts.NorthDevonAndBristol);
                bw.Write(ulcharts.NWEnglandAndIrishSea);
                bw.Write(ulcharts.PentlandFirthToMontrose);
                bw.Write(ulcharts.SmallChartsSolent);
                bw.Write(ulcharts.SouthCoastEast);
                bw.Write(ulcharts.SouthCoastWest);
                bw.Write(ulcharts.Wales);
                bw.Write(ulcharts.WestScotlandAndNorthIreland);     
                bw.Close();
           }
        }
        /// <summary>
        /// With no file, the caller's current flags are written as the default and left unchanged.
        /// Otherwise every flag is overwritten from the file, in write order.
        /// </summary>
        public void ReadUnlockedChartsFile(ref UnlockedCharts ulcharts)
        {
            string file = @"\Windows\neplanch.dat";
            
            System.IO.FileInfo fi = new System.IO.FileInfo(file);
            bool fileexists = fi.Exists;
            //not exists write a default unlockedcharts
            switch (fileexists)
            {
                default:
                    {
                        System.IO.BinaryWriter bw = new System.IO.BinaryWriter(fi.OpenWrite());
                        bw.Write(ulcharts.Brittany);
                        bw.Write(ulcharts.Demonstration);
                        bw.Write(ulcharts.DoverToThames);
                        bw.Write(ulcharts.EastCoast);
                        bw.Write(ulcharts.FranceAndNetherlands);
                        bw.Write(ulcharts.FranceToMed);
                        bw.Write(ulcharts.Ireland);
                        bw.Write(ulcharts.MullToPentlandFirth);
                        bw.Write(ulcharts.NorthDevonAndBristol);
                        bw.Write(ulcharts.NWEnglandAndIrishSea);
                        bw.Write(ulcharts.PentlandFirthToMontrose);
                        bw.Write(ulcharts.SmallChartsSolent);
                        bw.Write(ulcharts.SouthCoastEast);
                        bw.Write(ulcharts.SouthCoastWest);
                        bw.Write(ulcharts.Wales);
                        bw.Write(ulcharts.WestScotlandAndNorthIreland);
                        bw.Close();
                        break;
                    }
                case true:
                    {
                        System.IO.BinaryReader br = new System.IO.BinaryReader(fi.OpenRead());
                        ulcharts.Brittany = br.ReadBoolean();
                        ulcharts.Demonstration = br.ReadBoolean();
                        ulcharts.DoverToThames = br.ReadBoolean();
                        ulcharts.EastCoast = br.ReadBoolean();
                        ulcharts.FranceAndNetherlands = br.ReadBoolean();
                        ulcharts.FranceToMed = br.ReadBoolean();
                        ulcharts.Ireland = br.ReadBoolean();
                        ulcharts.MullToPentlandFirth = br.ReadBoolean();
                        ulcharts.NorthDevonAndBristol = br.ReadBoolean();
                        ulcharts.NWEnglandAndIrishSea = br.ReadBoolean();
                        ulcharts.PentlandFirthToMontrose = br.ReadBoolean();
                        ulcharts.SmallChartsSolent = br.ReadBoolean();
                        ulcharts.SouthCoastEast = br.ReadBoolean();
                        ulcharts.SouthCoastWest = br.ReadBoolean();
                        ulcharts.Wales = br.ReadBoolean();
                        ulcharts.WestScotlandAndNorthIreland = br.ReadBoolean();
                        br.Close();
                        break;
                    }
            }
        }
        /// <summary>
        /// Uses the same code format as unlock. The second pair, however, must match the checksum
        /// of an eight-character slice of the unshifted device ID, and the slice's start moves from
        /// 1 to 15 according to the area name. Names must match exactly, spaces included. An
        /// unknown area leaves devID empty, so its checksum is "2A".
        /// </summary>
        public int CheckTidalCode(ref string strUnlock, string area)
        {
            //checks a tidal code against an area and the PocketPC chip device ID, returns 1 if ok, -1 if code is not right for this particular
            //device and area
            
            string checksumsentence = "$" + strUnlock.Substring(0, 4) + "*";
            string checksumlockcode = strUnlock.Substring(4, 2);
            string checksumregSNlock = strUnlock.Substring(6, 2);
            string calculatedlockcodechecksum = getChecksumString(checksumsentence);

            string devID = "";
            // Offset 0 gives plain hex. Substring(1, 8) throws if the ID is shorter than nine
            // characters.
            string BittedID = GetDeviceID(0).Substring(1, 8);
            if (BittedID.Trim() == "")
            {
                if (area == "Brittany")
                    devID = "931127B6";
                if (area == "Dover To Thames")
                    devID = "A7D91732";
                if (area == "East Coast")
                    devID = "721046A9";
                if (area == "France And Netherlands")
                    devID = "F7632819";
                if (area == "France To Med")
                    devID = "E39F165B";
                if (area == "Ireland")
                    devID = "2A66B971";
                if (area == "Mull To Pentland Firth")
                    devID = "8C11649A";
                if (area == "North Devon And Bristol")
                    devID = "E39F165B";
                if (area == "NW England And Irish Sea")
                    devID = "17DF8322";
                if (area == "Pentland Firth To Montrose")
                    devID = "C1334572";
                if (area == "Small Charts Solent")
                    devID = "5921A173";
                if (area == "South Coast East")
                    devID = "23FF567A";
                if (area == "South Coast West")
                    devID = "A743B3C9";
                if (area == "West Scotland And North Ireland")
                    devID = "B3212587";
                if (area == "Wales")
                    devID = "67824139";
            }
            else
            {
                // Each branch calls GetDeviceID again, which means another kernel call. The last
                // slice needs an ID of at least 23 characters, or Substring throws.
                if (area == "Brittany")
                    devID = GetDeviceID(0).Substring(1, 8);
                if (area == "Dover To Thames")
                    devID = GetDeviceID(0).Substring(2, 8);
                if (area == "East Coast")
                    devID = GetDeviceID(0).Substring(3, 8);
                if (area == "France And Netherlands")
                    devID = GetDeviceID(0).Substring(4, 8);
                if (area == "France To Med")
                    devID = GetDeviceID(0).Substring(5, 8);
                if (area == "Ireland")
                    devID = GetDeviceID(0).Substring(6, 8);
                if (area == "Mull To Pentland Firth")
                    devID = GetDeviceID(0).Substring(7, 8);
                if (area == "North Devon And Bristol")
                    devID = GetDeviceID(0).Substring(8, 8);
                if (area == "NW England And Irish Sea")
                    devID = GetDeviceID(0).Substring(9, 8);
                if (area == "Pentland Firth To Montrose")
                    devID = GetDeviceID(0).Substring(10, 8);
                if (area == "Small Charts Solent")
                    devID = GetDeviceID(0).Substring(11, 8);
                if (area == "South Coast East")
                    devID = GetDeviceID(0).Substring(12, 8);
                if (area == "South Coast West")
                    devID = GetDeviceID(0).Substring(13, 8);
                if (area == "West Scotland And North Ireland")
                    devID = GetDeviceID(0).Substring(14, 8);
                if (area == "Wales")
                    devID = GetDeviceID(0).Substring(15, 8);
            }
            string calculateddevIDlockcodechecksum = getChecksumString("$" + devID + "*");
            bool oklock = checksumlockcode.Equals(calculatedlockcodechecksum);
            bool okDevIDlock = calculateddevIDlockcodechecksum.Equals(checksumregSNlock);

            // Returns 1 only when both checksum pairs match, and -1 otherwise.
            if ((oklock) & (okDevIDlock))
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

    }
}
