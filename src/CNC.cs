/*
 * Reads the axis pulse equivalents and the interpolation period from the controller's
 * configuration file, writes the period back, and turns values into text sequences of M901
 * commands. get_pulse_equ scans a 0x530-byte block read from file offset 0x1840 for X, Y and Z
 * doubles that each repeat 0xA8 bytes later. It stores them in the public static fields and
 * records in PeriodAddr where the period is kept. SetInterPlot writes to that address, so it
 * should run after get_pulse_equ; otherwise it writes at the default 0x1900. GenMCode adds a check
 * bit to op and data and emits four M901 lines per bit, and the GenIOMCode overloads join such
 * sequences for IO bits 1 to 9.
 */
using System;
using System.Windows.Forms;

namespace symetor
{
    /// <summary>
    /// 数控相关
    /// </summary>
    class CNC
    {
        /// <summary>
        /// 轴变量起始地址
        /// </summary>
        private const uint RdStartAddr = 0x1840;
        /// <summary>
        /// 轴变量使能起始地址
        /// </summary>
        private const uint RdEnAddr = RdStartAddr + 0x530;//1D70,8位对齐
        /// <summary>
        /// 标号之间的地址间隔（双精度浮点型地址间隔168，单精度浮点型间隔84）
        /// </summary>
        private const uint AdrrIndex = 0xA8;
        /// <summary>
        /// Y轴的地址偏移
        /// </summary>
        private const uint YX_Index = 0x08;
        /// <summary>
        /// Z轴的地址偏移
        /// </summary>
        private const uint ZX_Index = 0x10;

        /// <summary>
        /// X轴脉冲当量
        /// </summary>
        public static double pulse_equX = 0.003125;

        /// <summary>
        /// Y轴脉冲当量
        /// </summary>
        public static double pulse_equY = 0.003125;

        /// <summary>
        /// Z轴脉冲当量
        /// </summary>
        public static double pulse_equZ = 0.003125;

        /// <summary>
        /// 插补和加减速周期
        /// </summary>
        public static double interplot_period = 0.0016;

        /// <summary>
        /// 插补周期存储的绝对地址
        /// </summary>
        private static uint PeriodAddr = 0x1900;

        /// <summary>
        /// 获取X、Y、Z脉冲当量
        /// </summary>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="pz"></param>
        public static void get_pulse_equ(ref double px, ref double py, ref double pz)
        {
            string filename = Program.EXE_PATH + "\\studio\\CalvitixCNC.DAT";
            System.IO.FileStream f_in;
            // IMG holds 1336 bytes, but the read below fills only the first 0x530 (1328), so the
            // last 8 stay zero.
            byte[] IMG = new byte[1336];
            byte[] tmpbyte = new byte[8];
            try
            {
                // Each failure path closes MainForm.sform when it is open, clears the reference,
                // shows a message and returns. The static fields keep their previous values.
                if (!System.IO.File.Exists(filename))
                {
                    if (MainForm.sform != null)
                    {
                        MainForm.sform.Close();
                        MainForm.sform = null;
                    }
                    MessageBox.Show("Configuration file is missing! The pulse equivalent will not be correct! Please restart the software!");
                    return;
                }
                f_in = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                // Files shorter than 69000 bytes are rejected; the block read ends at 0x1D70
                // (7536), well inside that size.
                if ((uint)f_in.Length < 69000)
                {
                    if (MainForm.sform != null)
                    {
                        MainForm.sform.Close();
                        MainForm.sform = null;
                    }
                    MessageBox.Show("Configuration file size error! The pulse equivalent will not be correct! Please restart the software!");
                    f_in.Close();
                    return;
                }
                f_in.Seek(RdStartAddr, System.IO.SeekOrigin.Begin);
                // Reads RdEnAddr - RdStartAddr = 0x530 bytes starting at file offset 0x1840, so
                // IMG[k] is file byte 0x1840 + k.
                f_in.Read(IMG, 0, (int)RdEnAddr - (int)RdStartAddr);
                f_in.Close();
            }
            catch (Exception)
            {
                if (MainForm.sform != null)
                {
                    MainForm.sform.Close();
                    MainForm.sform = null;
                }
                MessageBox.Show("Configuration file can't be opened! The pulse equivalent will not be correct! Please restart the software!");
                return;
            }

            double tmp, tmp1;
            bool Find = false;
            // Tests 145 candidate offsets, 0 to 0x480 in steps of 8, for X, Y and Z values at i,
            // i+8 and i+16. Each must be nonzero and equal to its copy 0xA8 bytes further on.
            for (uint i = 0; i < 0x488; i += 0x08)  // i为双精度浮点数的地址偏移，共145对
            {
                tmpbyte[0] = IMG[i];//只提取脉冲当量范围对应的值
                tmpbyte[1] = IMG[i + 1];
                tmpbyte[2] = IMG[i + 2];
                tmpbyte[3] = IMG[i + 3];
                tmpbyte[4] = IMG[i + 4];
                tmpbyte[5] = IMG[i + 5];
                tmpbyte[6] = IMG[i + 6];
                tmpbyte[7] = IMG[i + 7];
                // BitConverter uses the machine's byte order, the same order SetInterPlot writes
                // with.
                tmp = BitConverter.ToDouble(tmpbyte,0);
                tmpbyte[0] = IMG[i + AdrrIndex];
                tmpbyte[1] = IMG[i + 1 + AdrrIndex];
                tmpbyte[2] = IMG[i + 2 + AdrrIndex];
                tmpbyte[3] = IMG[i + 3 + AdrrIndex];
                tmpbyte[4] = IMG[i + 4 + AdrrIndex];
                tmpbyte[5] = IMG[i + 5 + AdrrIndex];
                tmpbyte[6] = IMG[i + 6 + AdrrIndex];
                tmpbyte[7] = IMG[i + 7 + AdrrIndex];
                tmp1 = BitConverter.ToDouble(tmpbyte,0);
                // A zero value never matches, so zero-filled parts of the block are skipped.
                if (tmp != 0 && tmp == tmp1)
                {
                    // X is stored before Y and Z are checked; if they fail, the loop goes on, and
                    // a later match or the reset after the loop replaces it.
                    CNC.pulse_equX = tmp;
                    tmpbyte[0] = IMG[i + YX_Index];//只提取脉冲当量范围对应的值
                    tmpbyte[1] = IMG[i + 1 + YX_Index];
                    tmpbyte[2] = IMG[i + 2 + YX_Index];
                    tmpbyte[3] = IMG[i + 3 + YX_Index];
                    tmpbyte[4] = IMG[i + 4 + YX_Index];
                    tmpbyte[5] = IMG[i + 5 + YX_Index];
                    tmpbyte[6] = IMG[i + 6 + YX_Index];
                    tmpbyte[7] = IMG[i + 7 + YX_Index];
                    tmp = BitConverter.ToDouble(tmpbyte,0);
                    tmpbyte[0] = IMG[i + AdrrIndex + YX_Index];
                    tmpbyte[1] = IMG[i + 1 + AdrrIndex + YX_Index];
                    tmpbyte[2] = IMG[i + 2 + AdrrIndex + YX_Index];
                    tmpbyte[3] = IMG[i + 3 + AdrrIndex + YX_Index];
                    tmpbyte[4] = IMG[i + 4 + AdrrIndex + YX_Index];
                    tmpbyte[5] = IMG[i + 5 + AdrrIndex + YX_Index];
                    tmpbyte[6] = IMG[i + 6 + AdrrIndex + YX_Index];
                    tmpbyte[7] = IMG[i + 7 + AdrrIndex + YX_Index];
                    tmp1 = BitConverter.ToDouble(tmpbyte,0);
                    if (tmp != 0 && tmp == tmp1)
                    {
                        CNC.pulse_equY = tmp;
                        tmpbyte[0] = IMG[i + ZX_Index];//只提取脉冲当量范围对应的值
                        tmpbyte[1] = IMG[i + 1 + ZX_Index];
                        tmpbyte[2] = IMG[i + 2 + ZX_Index];
                        tmpbyte[3] = IMG[i + 3 + ZX_Index];
                        tmpbyte[4] = IMG[i + 4 + ZX_Index];
                        tmpbyte[5] = IMG[i + 5 + ZX_Index];
                        tmpbyte[6] = IMG[i + 6 + ZX_Index];
                        tmpbyte[7] = IMG[i + 7 + ZX_Index];
                        tmp = BitConverter.ToDouble(tmpbyte,0);
                        tmpbyte[0] = IMG[i + AdrrIndex + ZX_Index];
                        tmpbyte[1] = IMG[i + 1 + AdrrIndex + ZX_Index];
                        tmpbyte[2] = IMG[i + 2 + AdrrIndex + ZX_Index];
                        tmpbyte[3] = IMG[i + 3 + AdrrIndex + ZX_Index];
                        tmpbyte[4] = IMG[i + 4 + AdrrIndex + ZX_Index];
                        tmpbyte[5] = IMG[i + 5 + AdrrIndex + ZX_Index];
                        tmpbyte[6] = IMG[i + 6 + AdrrIndex + ZX_Index];
                        tmpbyte[7] = IMG[i + 7 + AdrrIndex + ZX_Index];
                        tmp1 = BitConverter.ToDouble(tmpbyte,0);
                        if (tmp != 0 && tmp == tmp1)
                        {
                            CNC.pulse_equZ = tmp;
                            Find = true;
                            //获取插补周期
                            PeriodAddr = (i + AdrrIndex - 8) + RdStartAddr;//插补周期存储的绝对地址，8字节对齐
                            // PeriodAddr was just set to RdStartAddr + i + 0xA0, the 8 bytes right
                            // before the copy of X, and subtracting RdStartAddr turns it back into
                            // an IMG index. Example: a match at i = 0x100 gives 0x19E0, which is
                            // IMG index 0x1A0; the default 0x1900 is what a match at i = 0x20
                            // would give.
                            tmpbyte[0] = IMG[PeriodAddr - RdStartAddr];
                            tmpbyte[1] = IMG[PeriodAddr + 1 - RdStartAddr];
                            tmpbyte[2] = IMG[PeriodAddr + 2 - RdStartAddr];
                            tmpbyte[3] = IMG[PeriodAddr + 3 - RdStartAddr];
                            tmpbyte[4] = IMG[PeriodAddr + 4 - RdStartAddr];
                            tmpbyte[5] = IMG[PeriodAddr + 5 - RdStartAddr];
                            tmpbyte[6] = IMG[PeriodAddr + 6 - RdStartAddr];
                            tmpbyte[7] = IMG[PeriodAddr + 7 - RdStartAddr];
                            tmp = BitConverter.ToDouble(tmpbyte, 0);
                            // The period is taken as stored, with no zero or range check.
                            interplot_period = tmp;

                            // Stops at the first full match, so later candidates are never read.
                            break;
                        }
                    }
                }
            }

            // With no match, all four values return to their defaults, so a partial X or Y match
            // is not kept.
            if (Find == false)
            {
                CNC.pulse_equX = 0.003125;
                CNC.pulse_equY = 0.003125;
                CNC.pulse_equZ = 0.003125;
                interplot_period = 0.0016;
                if (MainForm.sform != null)
                {
                    MainForm.sform.Close();
                    MainForm.sform = null;
                }
                MessageBox.Show("The pulse equivalent recording error! Please restart the software!");
                return;
            }

        }
        /// <summary>
        /// 设置插补周期值
        /// </summary>
        /// <param name="period"></param>
        /// <returns></returns>
        public static bool SetInterPlot(double period)
        {
            string filename = Program.EXE_PATH + "\\studio\\CalvitixCNC.DAT";
            System.IO.FileStream f_in;
            byte[] tmpbyte = new byte[8];

            try
            {
                if (!System.IO.File.Exists(filename))
                {
                    return false;
                }
                // Opened for writing without truncation, so only the 8 bytes at PeriodAddr change.
                f_in = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite);
                // Same 69000-byte minimum as get_pulse_equ; failures here return false without
                // closing any form or showing a message.
                if ((uint)f_in.Length < 69000)
                {
                    f_in.Close();
                    return false;
                }
                // PeriodAddr stays at 0x1900 until get_pulse_equ finds a match, so where this
                // writes depends on that call having run first.
                f_in.Seek(PeriodAddr, System.IO.SeekOrigin.Begin);
                // Only the file changes; interplot_period keeps its value until get_pulse_equ
                // reads it back.
                tmpbyte = BitConverter.GetBytes(period);
                f_in.Write(tmpbyte, 0, 8);
                f_in.Close();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 生成M代码校验值
        /// </summary>
        /// <param name="d"></param>
        /// <param name="len"></param>
        private static void spGenCheck(ref uint d, byte len)
        {
            // Makes the number of set bits in 0..len odd. The XOR of the shifted copies leaves the
            // parity of bits 0..len-1 in bit 0; odd parity clears bit len and even parity sets it.
            // Bits above len are not counted. Example: d = 3 has two set bits, so bit 15 is set,
            // giving three.
            if (len == 15)
            {
                if ((((d ^ (d >> 1) ^ (d >> 2) ^ (d >> 3) ^ (d >> 4) ^ (d >> 5) ^ (d >> 6) ^ (d >> 7) ^ (d >> 8) ^ (d >> 9) ^ (d >> 10) ^ (d >> 11) ^ (d >> 12) ^ (d >> 13) ^ (d >> 14)) & 0x01) != 0)) d &= ~(uint)(1 << len);
                else d |= (uint)(1 << len);
            }
            else
            {
                // Any len other than 15 takes this 31-bit form; GenMCode passes only 15 or 31.
                if ((((d ^ (d >> 1) ^ (d >> 2) ^ (d >> 3) ^ (d >> 4) ^ (d >> 5) ^ (d >> 6) ^ (d >> 7) ^ (d >> 8) ^ (d >> 9) ^ (d >> 10) ^ (d >> 11) ^ (d >> 12) ^ (d >> 13) ^ (d >> 14) ^ (d >> 15) ^ (d >> 16) ^ (d >> 17) ^ (d >> 18) ^ (d >> 19) ^ (d >> 20) ^ (d >> 21) ^ (d >> 22) ^ (d >> 23) ^ (d >> 24) ^ (d >> 25) ^ (d >> 26) ^ (d >> 27) ^ (d >> 28) ^ (d >> 29) ^ (d >> 30)) & 0x01) != 0)) d &= ~(uint)(1 << len);
                else d |= (uint)(1 << len);
            }
        }

        /// <summary>
        /// Builds one GenMCode sequence for each IO bit 1 to 9, with op set to the bit's state (1
        /// or 0) and data set to the bit number. Bit 0 and bits above 9 are ignored, so the result
        /// always holds nine sequences.
        /// </summary>
        private string GenIOMCode(uint IO)
        {
            string str;
            string dataM_str = "";

            for (int i = 1; i < 10; i++)
            {
                if ((IO & (1 << i)) != 0)
                {
                    CNC.GenMCode(1, (uint)i, out str);
                }
                else
                {
                    CNC.GenMCode(0, (uint)i, out str);
                }
                dataM_str += str;//存储要发送的数据对应的M代码序列
            }
            return dataM_str;
        }
        /// <summary>
        /// Like the one-argument form, but emits sequences only for bits 1 to 9 whose state differs
        /// from LastIO, so equal arguments give an empty string. Example: IO = 0x06 and LastIO =
        /// 0x02 yield only bit 2's sequence, with op 1.
        /// </summary>
        private string GenIOMCode(uint IO, uint LastIO)
        {
            string str;
            string dataM_str = "";

            for (int i = 1; i < 10; i++)
            {
                if ((IO & (1 << i)) != (LastIO & (1 << i)))
                {
                    if ((IO & (1U << i)) != 0)
                    {
                        CNC.GenMCode(1, (uint)i, out str);
                    }
                    else
                    {
                        CNC.GenMCode(0, (uint)i, out str);
                    }
                    dataM_str += str;//存储要发送的数据对应的M代码序列
                }
            }
            return dataM_str;
        }
        /// <summary>
        /// 产生M代码
        /// </summary>
        /// <param name="op"></param>
        /// <param name="data"></param>
        /// <param name="mstr"></param>
        public static void GenMCode(byte op, uint data, out string mstr)
        {
            uint d;
            byte len;
            // op below 64 gives a 16-bit word with the check bit at 15; otherwise the word has 32
            // bits with the check bit at 31.
            if (op < 64)
            {
                len = 15;
            }
            else
            {
                len = 31;
            }
            // op fills the low bits and data starts at bit 7. Example: op 1 and data 3 give d = 1
            // | 384 = 0x181, which has three set bits, so spGenCheck clears bit 15.
            d = op | (data << 7);
            spGenCheck(ref d, len);
            // str_in1 is emitted for a 0 bit and str_in2 for a 1 bit. Each is four M901 lines in
            // which H2 goes to 1 and back to 0, while H0 and H1 carry opposite levels.
            string str_in1 = "M901 H2 P1\r\nM901 H0 P0\r\nM901 H1 P1\r\nM901 H2 P0\r\n";
            string str_in2 = "M901 H2 P1\r\nM901 H0 P1\r\nM901 H1 P0\r\nM901 H2 P0\r\n";
            // Every sequence starts with one 0 block and one 1 block before the data bits.
            mstr = str_in1 + str_in2;
            // Bits go out least significant first, len + 1 of them including the check bit. A
            // 16-bit word therefore yields 18 blocks (72 lines), and a 32-bit word yields 34
            // blocks.
            for (int i = 0; i < len + 1; i++)
            {
                if ((d & (1 << i)) != 0)
                {
                    mstr = mstr + str_in2;
                }
                else
                {
                    mstr = mstr + str_in1;
                }
            }
        }
        /// <summary>
        /// Same encoding as the out-parameter overload, but returns the text directly.
        /// </summary>
        public static string GenMCode(byte op, uint data)
        {
            uint d;
            byte len;
            if (op < 64)
            {
                len = 15;
            }
            else
            {
                len = 31;
            }
            d = op | (data << 7);
            spGenCheck(ref d, len);
            string mstr;
            string str_in1 = "M901 H2 P1\r\nM901 H0 P0\r\nM901 H1 P1\r\nM901 H2 P0\r\n";
            string str_in2 = "M901 H2 P1\r\nM901 H0 P1\r\nM901 H1 P0\r\nM901 H2 P0\r\n";
            mstr = str_in1 + str_in2;
            for (int i = 0; i < len + 1; i++)
            {
                if ((d & (1 << i)) != 0)
                {
                    mstr += str_in2;
                }
                else
                {
                    mstr += str_in1;
                }
            }
            return mstr;
        }
    }
}
