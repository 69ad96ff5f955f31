/*
 * Helpers for stored validity values and exchange codes. Byte values go to a file XORed with
 * XOR_VALUE and followed by two check bytes that GenEncrypt computes and CheckEncrypt recomputes,
 * so GetEncryptValue accepts only files laid out that way. GenDecryptCode packs seconds, a count
 * and two extra bytes into a 10-byte code tied to a two-byte ID, and GetEncryptTime reverses it
 * and verifies the embedded check bytes. The remaining methods measure elapsed time and pack date
 * fields into a masked 32-bit word.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace symetor
{
    static class Encrypt
    {
        public const ushort ENCRYPT_LEN = 10;
        public static ushort VALID_TIMES = 65535;
        /// <summary>
        /// Ten 365-day years in seconds plus one: 315,360,001.
        /// </summary>
        public static uint VALID_SEC = (365 * 24 * 60 * 60 * 10+1);
        public static ushort VALID_MFRS = 64324;
        public static ushort Current_Times = 0;
        public static uint Current_Sec = 0;
        public static byte ExpireStatus_HW=0;//1-expired.
        public static byte ExpireStatus_SW=0;//1-expired.
        public static byte[] MFRS = new byte[2];

        public const byte XOR_VALUE = 0x5A;
        public static string path1 = "";
        public static string path2 = "";
        private static long Start_Ticks = 0;
        /// <summary>
        /// Sets the reference moment that GetTmSpanSec measures from, so it must run first.
        /// </summary>
        public static void InitTmSpan()
        {
            Start_Ticks = DateTime.Now.Ticks;
        }

        /// <summary>
        /// Ticks are 100 ns, so dividing by 10,000,000 gives whole seconds; the difference is taken
        /// in either direction, so a clock set back still yields a positive span.
        /// </summary>
        public static int GetTmSpanSec()
        {
            long tks = DateTime.Now.Ticks;
            if (tks > Start_Ticks)
            {
                return (int)((tks - Start_Ticks) / 10000000);
            }
            else
            {
                return (int)((Start_Ticks - tks) / 10000000);
            }
        }

        /// <summary>
        /// Same absolute difference against caller-supplied ticks, divided by 10,000 to give
        /// milliseconds.
        /// </summary>
        public static uint GetTimDiff(long refticks)
        {
            long tks = DateTime.Now.Ticks;
            if (tks > refticks)
            {
                return (uint)((tks - refticks) / 10000);
            }
            else
            {
                return (uint)((refticks - tks) / 10000);
            }
        }

        /// <summary>
        /// v needs len + 2 bytes, the data followed by two stored check bytes. Sum and product wrap
        /// within uint; key1 adds the sum's bits above its low byte to 1000 divided by that low
        /// byte (120 when it is zero, avoiding division by zero), key2 adds half the product to
        /// v[0]. Example: data {1, 2} gives key1 = (byte)333 = 77 and key2 = 1 + 1 = 2.
        /// </summary>
        public static bool CheckEncrypt(byte[] v,int len)
        {
            uint sum = 0;
            uint sum2 = 1;
            byte key1,key2;
            for (int i = 0; i < len; i++)
            {
                sum += v[i];//all sum
                sum2 *= v[i];//all sum
            }
            if ((byte)sum == 0)
                key1 = (byte)(((sum >> 8)) + 120);
            else
                key1 = (byte)(((sum >> 8)) + (1000 / ((byte)sum)));
            key2 = (byte)((sum2 >> 1) + (v[0]));
            if (key1 == v[len] && key2 == v[len + 1])
                return true;
            return false;
        }

        /// <summary>
        /// Writes the same two keys CheckEncrypt expects into v[len] and v[len + 1], so both
        /// formulas must stay identical.
        /// </summary>
        public static void GenEncrypt(ref byte[] v,int len)
        {
            uint sum = 0;
            uint sum2 = 1;
            for (int i = 0; i < len; i++)
            {
                sum += v[i];
                sum2 *= v[i];
            }
            if ((byte)sum == 0)
                v[len] = (byte)(((sum >> 8)) + 120);
            else
                v[len] = (byte)(((sum >> 8)) + (1000 / ((byte)sum)));
            v[len + 1] = (byte)((sum2 >> 1) + (v[0]));
        }

        /// <summary>
        /// Returns 0 with v filled, 1 when the file is missing, 2 when its length is not len + 2 or
        /// the check fails, 3 on any exception. The check runs over the stored masked bytes, and
        /// only the data part is unmasked into v.
        /// </summary>
        public static byte GetEncryptValue(string path,ref byte[] v,int len)
        {
            try
            {
                if (!File.Exists(path))// not exist
                    return 1;// not exist
                FileStream fs = new FileStream(path, FileMode.Open);
                if (fs.Length != (len + 2))
                {
                    fs.Close();
                    return 2;//illegall
                }
                byte[] buf=new byte[len+2];
                fs.Read(buf, 0, len + 2);
                if (CheckEncrypt(buf, len))
                {
                    for (int i = 0; i < len; i++)
                    {
                        v[i] = (byte)((byte)buf[i] ^ (byte)XOR_VALUE);
                    }
                    fs.Close();
                    return 0;
                }
                else
                {
                    fs.Close();
                    return 2;//para error
                }
            }
            catch (Exception)
            {
                return 3;
            }
        }

        public static bool CreateEncryptFile(string path, byte[] v,int len)
        {
            try
            {
                FileStream fs = new FileStream(path, FileMode.Create);//create
                byte[] buf = new byte[len + 2];
                for (int i = 0; i < len; i++)
                {
                    buf[i] = (byte)((byte)v[i] ^ (byte)XOR_VALUE);
                }
                GenEncrypt(ref buf,len);
                fs.Write(buf, 0, len + 2);
                fs.Close();//save
                return true;
            }
            catch (Exception e)
            {
                Console.Write(e.StackTrace);
                return false;
            }
        }

        public static bool WriteNewEncryptValue(string path, byte[] v, int len)
        {
            try
            {
                // FileMode.Truncate needs an existing file; a missing one throws and the method
                // returns false, whereas CreateEncryptFile creates it.
                FileStream fs = new FileStream(path, FileMode.Truncate);
                byte[] buf = new byte[len + 2];
                for (int i = 0; i < len; i++)
                {
                    buf[i] = (byte)((byte)v[i] ^ (byte)XOR_VALUE);
                }
                GenEncrypt(ref buf,len);
                fs.Write(buf, 0, len + 2);
                fs.Close();//save
                return true;
            }
            catch (Exception )
            {
                return false;
            }
        }

        //according to code and ID, get second，times,and MOORE is matched or not
        public static bool GetEncryptTime(byte[] code, byte[] ID, ref uint sec, ref ushort times, ref byte[] mo)
        {
            // Bytes 0–7 are read little-endian, then GenDecryptCode's steps are undone in reverse:
            // XOR, subtract the ID sum, lift out the two check bytes, remove the offset and divide
            // by 3.
            ulong CHK = (ulong)code[0] | ((ulong)code[1] << 8) | ((ulong)code[2] << 16) | ((ulong)code[3] << 24)
                | ((ulong)code[4] << 32) | ((ulong)code[5] << 40) | ((ulong)code[6] << 48) | ((ulong)code[7] << 56);
            CHK ^= 0x1234567890123456;
            CHK -= ((ulong)ID[0] + ID[1]);
            byte CHK_POS5 = (byte)(CHK >> 48);
            byte CHK_POS6 = (byte)(CHK >> 56);
            CHK &= 0xffffffffffff;
            CHK -= 0x010203040506;
            // Example: sec 1 and times 2 were packed as 0x10002, tripled to 0x30006 and offset to
            // 0x01020307050C; undoing both returns 0x10002, so times = 2 and sec = 1.
            CHK /= 3;
            times = (ushort)CHK;
            sec = (uint)(CHK >> 16);
            mo[0] = (byte)((ulong)code[8] ^ ID[0]);
            mo[1] = (byte)((ulong)code[9] ^ ID[1]);
            // Recomputes both check bytes with the same formulas as GenDecryptCode; true needs
            // both to match, while sec, times and mo are written either way.
            byte valu = (byte)(((ushort)ID[1] + (ushort)ID[0] + (byte)sec + (sec >> 8) + (sec >> 16) + times + (sec >> 16)) + mo[0]);
            byte valu2 = (byte)((byte)(mo[1] + (byte)sec + (sec >> 6) + (sec >> 24) + times + (sec >> 4)));
            if (valu == CHK_POS5 && valu2 == CHK_POS6)
                return true;
            return false;
        }

        //according to sec,times,ID,generate code
        public static void GenDecryptCode(ref byte[] code, byte[] ID, uint sec, ushort times, byte[] mi)
        {
            // The round trip holds only while the tripled, offset value fits in the low 48 bits,
            // since bits 48–63 carry the check bytes.
            ulong CHK = ((ulong)sec << 16 | (ulong)times);
            CHK = CHK * 3 + 0x010203040506;
            code[8] = (byte)((ulong)mi[0] ^ ID[0]);
            code[9] = (byte)((ulong)mi[1] ^ ID[1]);
            byte valu = (byte)(((ushort)ID[1] + (ushort)ID[0] + (byte)sec + (sec >> 8) + (sec >> 16) + times + (sec >> 16)) + (mi[0]));
            byte valu2 = (byte)((byte)(mi[1] + (byte)sec + (sec >> 6) + (sec >> 24) + times + (sec >> 4)));
            CHK |= (ulong)valu << 48;
            CHK |= (ulong)valu2 << 56;
            CHK += ((ulong)ID[0] + ID[1]);
            CHK ^= 0x1234567890123456;
            code[0] = (byte)(CHK >> 0);
            code[1] = (byte)(CHK >> 8);
            code[2] = (byte)(CHK >> 16);
            code[3] = (byte)(CHK >> 24);
            code[4] = (byte)(CHK >> 32);
            code[5] = (byte)(CHK >> 40);
            code[6] = (byte)(CHK >> 48);
            code[7] = (byte)(CHK >> 56);
            return;
        }

        /// <summary>
        /// Packs minute into bits 0–5, hour 6–10, day 11–15, month 16–19 and year from bit 20,
        /// stores the word little-endian with each byte XORed, and returns the unmasked word.
        /// Example: hour 7 and minute 9 give low bits 7 &lt;&lt; 6 | 9 = 457.
        /// </summary>
        public static uint GetSysTimeBytes(ref byte[] tm)
        {
            uint r;
            DateTime dt;
            dt = DateTime.Now;


            uint os, ms, ds, hs, mis;
            int y = dt.Year;
            os = (uint)dt.Month;//1-12
            ms = (uint)dt.Day;
            ds = (uint)dt.Hour;
            hs = (uint)dt.Minute;
            r = ((uint)y << (20)) |
                    (os << (16)) |
                    (ms << (11)) |
                    (ds << (6)) |
                    hs;
            tm[0] = (byte)(r >> 0);
            tm[1] = (byte)(r >> 8);
            tm[2] = (byte)(r >> 16);
            tm[3] = (byte)(r >> 24);
            tm[0] ^= 0x5A;
            tm[1] ^= 0x5A;
            tm[2] ^= 0x5A;
            tm[3] ^= 0x5A;
            return r;
        }
        /// <summary>
        /// Same packing and masking for caller-given fields; a value wider than its field overlaps
        /// the next one.
        /// </summary>
        public static uint GetTimeBytes(ref byte[] tm, uint year, uint month, uint day, uint hour, uint minute)
        {
            uint r;
            r =  (year   << (20)) |
                    (month  << (16)) |
                    (day    << (11)) |
                    (hour   << (6)) |
                    minute;
            tm[0] = (byte)(r >> 0);
            tm[1] = (byte)(r >> 8);
            tm[2] = (byte)(r >> 16);
            tm[3] = (byte)(r >> 24);
            tm[0] ^= 0x5A;
            tm[1] ^= 0x5A;
            tm[2] ^= 0x5A;
            tm[3] ^= 0x5A;
            return r;
        }

        /// <summary>
        /// Unmasks tm in place, so the caller's array holds plain bytes afterwards and a second
        /// call would mask it again. The string joins the fields without separators or padding.
        /// </summary>
        public static string GetTimeStr(byte[] tm, ref uint year, ref uint month, ref uint day, ref uint hour, ref uint minute)
        {
            tm[0] ^= 0x5A;
            tm[1] ^= 0x5A;
            tm[2] ^= 0x5A;
            tm[3] ^= 0x5A;

            uint ret = ((uint)tm[0]) |
                    ((uint)tm[1] << 8) |
                    ((uint)tm[2] << 16) |
                    ((uint)tm[3] << 24);

            year = (ret >> (20));

            month = (uint)((ret >> 16) & 0xf);
            day = (uint)((ret >> 11) & 0x1f);
            hour = (uint)((ret >> (6)) & 0x1f);
            minute = (uint)((ret) & 0x3f);
            return year.ToString() + month.ToString() + day.ToString() + hour.ToString() + minute.ToString();
        }
    }
}
