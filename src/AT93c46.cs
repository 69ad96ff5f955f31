/*
 * Drives a 93C46 serial EEPROM by toggling chip-select, clock and data-in bits on an I/O port
 * through OpenLibSys, and reads data-out from the next port. Each clock edge is timed by a
 * busy-wait on the Windows performance counter. Pin helpers feed bit-level send and receive
 * routines, which build read, write, erase and write-enable commands from an opcode, a 6-bit
 * address and a 16-bit word. A 12-byte record is kept twice so a read can repair one damaged copy
 * from the other, and a 4-byte time value is advanced. MicrosecondDelayInit must run before any
 * transfer, and writes need write enable first.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using OpenLibSys;
namespace symetor
{
    /// <summary>
    /// Holds no buffers of its own; every call talks to the chip at once through the port whose
    /// base address comes from hxComm.
    /// </summary>
    public class AT93c46
    {
        Ols ols;
        private CCommu hxComm;
        public AT93c46(Ols iols, CCommu ihxComm)
        {
            ols = iols;
            hxComm = ihxComm;
        }

        /// <summary>
        /// PB and PT are static, so every instance shares them; each pin helper overwrites both
        /// before use.
        /// </summary>
        private static uint PB;
        private static volatile uint PT;
        /// <summary>
        /// Each pin helper reads port base+1, changes one bit (CS is 0x04, DI is 0x08, SK is 0x10)
        /// and keeps the other bits, then writes the low byte back copied into all four bytes of
        /// the dword.
        /// </summary>
        private void CS_0() //CS置0
        {
            PB = ols.ReadIoPortDword((UInt16)(hxComm.hxio_address + 0x01));
            PT = (255 & (PB & 0xfffffffb));
             // PT is under 256, so for example PT = 0x1B is written as 0x1B1B1B1B.
             ols.WriteIoPortDword((UInt16)(hxComm.hxio_address + 0x01), PT | (PT << 8) | (PT << 16) | (PT << 24));
        }
        private void CS_1() //CS置1
        {

            PB = ols.ReadIoPortDword((UInt16)(hxComm.hxio_address + 0x01));
            PT = (255 & (PB | 0x00000004));
             ols.WriteIoPortDword((UInt16)(hxComm.hxio_address + 0x01), PT | (PT << 8) | (PT << 16) | (PT << 24));
        }
        private void SK_0() //SK置0
        {
            PB = ols.ReadIoPortDword((UInt16)(hxComm.hxio_address + 0x01));
            PT = (255 & (PB & 0xffffffef));
             ols.WriteIoPortDword((UInt16)(hxComm.hxio_address + 0x01), PT | (PT << 8) | (PT << 16) | (PT << 24));
        }
        private void SK_1()  //SK置1
        {
            PB = ols.ReadIoPortDword((UInt16)(hxComm.hxio_address + 0x01));
            PT = (255 & (PB | 0x00000010));
             ols.WriteIoPortDword((UInt16)(hxComm.hxio_address + 0x01), PT | (PT << 8) | (PT << 16) | (PT << 24));
        }
        private void DI_0() //DI置0
        {
            PB = ols.ReadIoPortDword((UInt16)(hxComm.hxio_address + 0x01));
            PT = (255 & (PB & 0xfffffff7));
             ols.WriteIoPortDword((UInt16)(hxComm.hxio_address + 0x01), PT | (PT << 8) | (PT << 16) | (PT << 24));
        }
        private void DI_1() //DI置1
        {
            PB = ols.ReadIoPortDword((UInt16)(hxComm.hxio_address + 0x01));
            PT = (255 & (PB | 0x00000008));
             ols.WriteIoPortDword((UInt16)(hxComm.hxio_address + 0x01), PT | (PT << 8) | (PT << 16) | (PT << 24));
        }
        /// <summary>
        /// Returns 0x04 when the chip drives DO high, otherwise 0; callers only test it against
        /// zero.
        /// </summary>
        private byte DO()           //读DO引脚状态  
        {
            byte dev_state;
            dev_state = (byte)(ols.ReadIoPortDword((UInt16)(hxComm.hxio_address + 0x02)) & 0x04);
            return (dev_state);
        }

        [System.Runtime.InteropServices.DllImport("Kernel32.dll", EntryPoint = "QueryPerformanceFrequency")]
        private static extern bool QueryPerformanceFrequency(ref long count);
        [System.Runtime.InteropServices.DllImport("Kernel32.dll", EntryPoint = "QueryPerformanceCounter")]
        private static extern bool QueryPerformanceCounter(ref long count);
        private static long start;
        private static long tick;
        private static long SecondTick;

        /// <summary>
        /// Stores the counter frequency in SecondTick for delayus; the preset 1e9 is kept only if
        /// QueryPerformanceFrequency does not write the value. Returns false when the counter
        /// cannot be read or reads zero.
        /// </summary>
        public static bool MicrosecondDelayInit()
        {
            long countPersecond = 1000000000L;
            QueryPerformanceFrequency(ref countPersecond);
            SecondTick = countPersecond;

            long nowTick = 0L;
            bool is_ok = QueryPerformanceCounter(ref nowTick);
            if (is_ok == false || nowTick == 0L)
            {
                return false;
            }
            return true;
        }
        public static void delayus(int n)  //us=n*0.000001s
        {
            QueryPerformanceCounter(ref start);
            // Converts microseconds to counter ticks. With a 10,000,000 Hz counter and n = 1, stop
            // = start + 10. If SecondTick is still 0, stop equals start and the loop exits at
            // once.
            double stop = SecondTick * n / 1e6 + start;
            // Spins the CPU rather than sleeping, because Thread.Sleep cannot wait for one
            // microsecond.
            do
            {
                QueryPerformanceCounter(ref tick);
            } while (tick < stop);
        }
        private static void delay_short()
        {
            delayus(1);
        }
        /// <summary>
        /// Sends the start bit and a 2-bit opcode, most significant bit first. CS is dropped and DI
        /// raised before CS goes high, so the first clock carries the start bit 1.
        /// </summary>
        private void _93C46_WriteOP(byte op)
        {
            CS_0();
            SK_0();
            DI_1();
            CS_1();
            delay_short();
            SK_1();
            delay_short();
            SK_0();
            //FirstBit
            if (((op) & 0x02) == 0)
                DI_0();
            delay_short();
            SK_1();
            delay_short();
            SK_0();
            //Second Bit
            if (((op) & 0x01) != 0)
                DI_1();
            else
                DI_0();
            delay_short();
            SK_1();
            delay_short();
            SK_0();
            delay_short();
        }
        /// <summary>
        /// Clocks out the low 6 bits of addr, starting at bit 5, and ignores the upper bits. For
        /// example, 58 is sent as 111010. It leaves DI low afterwards.
        /// </summary>
        private void _93C46_WriteAddress(byte addr)
        {
            for (byte i = 0; i < 6; i++)
            {
                if (((addr) & 0x20) != 0)
                    DI_1();
                else
                    DI_0();
                delay_short();
                SK_1();
                delay_short();
                SK_0();
                addr <<= 1;
            }
            delay_short();
            DI_0();
        }
        /// <summary>
        /// Clocks in 16 bits, most significant first, sampling DO while SK is high. CS must already
        /// be high from the preceding opcode and address.
        /// </summary>
        private ushort _93C46_ReadWord()
        {
            byte i;
            ushort dat = 0;
            for (i = 0; i < 16; i++)
            {
                SK_1();
                delay_short();
                dat <<= 1;
                if (DO() != 0) dat |= 0x01;
                SK_0();
                delay_short();
            }
            return (dat);
        }


        /// <summary>
        /// Opcode 2 is the READ command and needs no write enable. Dropping CS at the end finishes
        /// the cycle so the next command can begin.
        /// </summary>
        public ushort _93C46_Read(byte addr)
        {
            _93C46_WriteOP((byte)0x02);
            _93C46_WriteAddress(addr);
            ushort tmp = _93C46_ReadWord();
            CS_0();
            return (tmp);
        }
        /// <summary>
        /// Sends the data word most significant bit first, the same way the address is sent.
        /// </summary>
        private void _93C46_WriteWord(ushort dat)
        {
            for (byte i = 0; i < 16; i++)
            {
                if (((dat) & 0x8000) != 0)
                    DI_1();
                else
                    DI_0();
                delay_short();
                SK_1();
                delay_short();
                SK_0();
                dat <<= 1;
            }
            delay_short();
            DI_0();
        }
        /// <summary>
        /// A low-then-high pulse on CS makes the chip report its status on DO. The loop waits until
        /// DO goes high, which marks the end of the internal write, and has no timeout. It then
        /// sleeps 5 ms and deselects the chip.
        /// </summary>
        private void _93C46_Wait()                      //等待写入完毕
        {
            CS_0();
            CS_1();
            delay_short();
            do
            {

            } while (DO() == 0);
            Thread.Sleep(5);
            CS_0();
            delay_short();

        }
        /// <summary>
        /// Opcode 0 with address 0x30 (bits 11xxxx) enables writing, and with 0x00 disables it.
        /// Write and Erase do not call this themselves, so callers must bracket them with it.
        /// </summary>
        public void _93C46_EnableWrite(bool enabled)
        {
            _93C46_WriteOP((byte)0x00);
            if (enabled)
                _93C46_WriteAddress((byte)0x30);
            else
                _93C46_WriteAddress((byte)0x00);
            CS_0();
            delay_short();
        }

        /// <summary>
        /// Opcode 1 writes one word, then blocks in _93C46_Wait until the chip finishes.
        /// </summary>
        public void _93C46_Write(byte addr, ushort dat)
        {
            _93C46_WriteOP((byte)0x01);
            _93C46_WriteAddress(addr);
            _93C46_WriteWord(dat);
            _93C46_Wait();
        }

        /// <summary>
        /// Opcode 3 erases one word and, like Write, needs writing enabled first.
        /// </summary>
        public void _93C46_Erase(byte addr)
        {
            _93C46_WriteOP((byte)0x03);
            _93C46_WriteAddress(addr);
            _93C46_Wait();
        }

        /// <summary>
        /// Fills all 64 word addresses, 0 to 63, with the same value, one write cycle at a time.
        /// </summary>
        public void _93C46_WriteAll(ushort dat)
        {
            _93C46_EnableWrite(true);
            for (byte i = 0; i < 64; i++)
            {
                _93C46_Write(i, dat);
            }
            _93C46_EnableWrite(false);
        }

        //--------------------------------------------------------------
        public void WrC46Code(byte[] rd1c46)
        {
            byte i;
            // XORs the first 10 bytes of the caller's array in place, so the caller's copy
            // changes. The array must hold at least 12 bytes, because 12 are written.
            for (i = 0; i < 10; i++) rd1c46[i] = (byte)(rd1c46[i] ^ 0x5a);            //异或处理

            Encrypt.GenEncrypt(ref rd1c46, 10);
            _93C46_EnableWrite(true);                    //EEPROM允许写
            // Packs byte pairs as low byte first. For example, i = 4 writes bytes 4 and 5 to word
            // 58 + 2 = 60. The six words fill addresses 58 to 63.
            for (i = 0; i < 12; i += 2)
            {
                _93C46_Write((byte)((i >> 1) + C46_ADDR1), (UInt16)(rd1c46[i] | (rd1c46[i + 1] << 8)));
                
            }
            _93C46_EnableWrite(false);                    //EEPROM禁止写

            // Writes the same 12 bytes again to words 38 to 43, so the record has a second copy.
            _93C46_EnableWrite(true);                    //EEPROM允许写
            for (i = 0; i < 12; i += 2)
            {
                _93C46_Write((byte)((i >> 1) + C46_ADDR2), (UInt16)(rd1c46[i] | (rd1c46[i + 1] << 8)));
            }
            _93C46_EnableWrite(false);                    //EEPROM禁止写

        }
       
        public const byte C46_ADDR1 = 58;
        public const byte C46_ADDR2 = 38;
        /// <summary>
        /// Equal to the 0x2c address that AutoRcdDateC46 reads as a literal.
        /// </summary>
        public const byte C46_DAT = 0x2c;
        public const byte C46_DECRYPT_TIMES = 46;
        //----------------------------------------------
        public bool RdC46Code(ref byte[] rd1c46, ref byte[] rd2c46,
            ref UInt16 C46_times, ref UInt32 C46_sec,
            ref byte[] C46_UID, ref byte[] C46_MFRS)
        {
            UInt16 rd_tmp;
            byte i;

            // Reads both copies into the caller's arrays, each of which must hold at least 12
            // bytes.
            for (i = 0; i < 12; i += 2)
            {
                rd_tmp = _93C46_Read((byte)((i >> 1) + C46_ADDR1));
                rd1c46[i] = (byte)rd_tmp;
                rd1c46[i + 1] = (byte)(rd_tmp >> 8);
            }

            for (i = 0; i < 12; i += 2)
            {
                rd_tmp = _93C46_Read((byte)((i >> 1) + C46_ADDR2));
                rd2c46[i] = (byte)rd_tmp;
                rd2c46[i + 1] = (byte)(rd_tmp >> 8);
            }
            // Only the first 10 bytes of each copy go to CheckEncrypt.
            bool flag1c46 = Encrypt.CheckEncrypt(rd1c46, 10);
            bool flag2c46 = Encrypt.CheckEncrypt(rd2c46, 10);

            //判断C46码，处理掉电误操作引起的问题
            if (flag1c46 == true && flag2c46 == false)
            {
                _93C46_EnableWrite(true);
                for (i = 0; i < 12; i += 2)
                {
                    _93C46_Write((byte)((i >> 1) + C46_ADDR2), (UInt16)(rd1c46[i] | (rd1c46[i + 1] << 8)));
                }
                _93C46_EnableWrite(false);
                MessageBox.Show("Some recording errors occurred, which have been corrected now[2]!");
            }
            else if (flag2c46 == true && flag1c46 == false)
            {
                _93C46_EnableWrite(true);
                for (i = 0; i < 12; i += 2)
                {
                    _93C46_Write((byte)((i >> 1) + C46_ADDR1), (UInt16)(rd2c46[i] | (rd2c46[i + 1] << 8)));
                }
                _93C46_EnableWrite(false);

                // Copies the good record into rd1c46, so the decoding below always reads from
                // rd1c46.
                for (i = 0; i < 12; i++)
                {
                    rd1c46[i] = rd2c46[i];
                }
                MessageBox.Show("Some recording errors occurred, which have been corrected now[1]!");
            }
            else if (flag2c46 == false && flag1c46 == false)
                return (false);

            // Applies the same XOR with 0x5a that WrC46Code applies before writing.
            for (i = 0; i < 10; i++) rd1c46[i] = (byte)(rd1c46[i] ^ 0x5a);


            // Fields are little-endian: bytes 0–1 are the count, 2–5 the seconds, 6–7 go to
            // C46_UID and 8–9 to C46_MFRS, and both of those arrays need at least 2 bytes.
            C46_times = (UInt16)(rd1c46[0] + (rd1c46[1] << 8));
            C46_sec =(UInt32)(rd1c46[2] + (rd1c46[3] << 8) + (rd1c46[4] << 16) + (rd1c46[5] << 24));
            C46_UID[0] = rd1c46[6];
            C46_UID[1] = rd1c46[7];
            C46_MFRS[0] = rd1c46[8];
            C46_MFRS[1] = rd1c46[9];

            return true;
        }

        /// <summary>
        /// Reads the 4-byte time value from words 0x2c and 0x2d, low byte first, and decodes it
        /// with Encrypt.GetTimeStr.
        /// </summary>
        public void AutoRcdDateC46(byte n)
        {
            UInt16 rd_tmp;
            byte[] rd3c46 = new byte[4];
            UInt32 years = 0, months = 0, days = 0, hours = 0, minutes = 0;

            rd_tmp = _93C46_Read(0x2c);
            rd3c46[0] = (byte)rd_tmp;
            rd3c46[1] = (byte)(rd_tmp >> 8);
            rd_tmp = _93C46_Read(0x2d);
            rd3c46[2] = (byte)rd_tmp;
            rd3c46[3] = (byte)(rd_tmp >> 8);

            Encrypt.GetTimeStr(rd3c46, ref years, ref months, ref days, ref hours, ref minutes);
            // While years is below n, it goes up by one and is stored back. For example, n = 3 and
            // years = 1 stores 2. When years equals n, the value is replaced with the bytes from
            // Encrypt.GetSysTimeBytes. Above n, nothing is written.
            if (years < n)
            {
                years++;
                Encrypt.GetTimeBytes(ref rd3c46, years, months, days, hours, minutes);
                _93C46_EnableWrite(true);                    //EEPROM允许写
                _93C46_Write(0x2c, (UInt16)(rd3c46[0] + rd3c46[1] * 256));
                _93C46_Write(0x2d, (UInt16)(rd3c46[2] + rd3c46[3] * 256));
                _93C46_EnableWrite(false);                    //EEPROM禁止写
            }
            else if (years == n)
            {
                Encrypt.GetSysTimeBytes(ref rd3c46);
                _93C46_EnableWrite(true);                    //EEPROM允许写
                _93C46_Write(0x2c, (UInt16)(rd3c46[0] + rd3c46[1] * 256));
                _93C46_Write(0x2d, (UInt16)(rd3c46[2] + rd3c46[3] * 256));
                _93C46_EnableWrite(false);                    //EEPROM禁止写
            }
        }
    }

}
