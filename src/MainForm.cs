using System;
using System.Threading;
using System.Windows.Forms;
using OpenLibSys;

namespace symetor
{
    public partial class MainForm : Form
    {
        public static bool PlsXPolInv = false;
        public static bool PlsYPolInv = false;
        public static bool PlsZPolInv = false;
        public static bool DirXPolInv = false;
        public static bool DirYPolInv = false;
        public static bool DirZPolInv = false;
        public static bool UseSmth = true;
        public static int CmdBufferSize = 30;
        public static int PCIextraDly = 20;
        public static int ArrComp = 40;
        public static int PlsPWM = 50;

        /// <summary>
        /// 2 while dynamic adjust is on.
        /// </summary>
        public static int WHELL_MODE = 0;
        public static int Dynamic_Mode = 0;
        public static int Dynamic_Rate = 10;
        public static int DynaXSet, DynaYSet, DynaZSet;
        /// <summary>
        /// The card's actual dynamic offsets, in pulses.
        /// </summary>
        public static int DynaXReal, DynaYReal, DynaZReal;
        /// <summary>
        /// Milliseconds, advanced by the main window's timer.
        /// </summary>
        public static uint SystemTime = 0;
        public static uint Dyna_tmref = 0;

        public static Setting sform = null;
        public static DynamicAdj dnform = null;
        public static bool IsNormalClose = true;
        public static byte[] UID2byte = new byte[2];
        public static uint[] CpuID = new uint[3];

        public CCommu hxComm;
        public AT93c46 at93c46;
        private Ols ols;
        /// <summary>
        /// The key counter, EEPROM word C46_DECRYPT_TIMES, as read at start.
        /// </summary>
        private ushort decryptTimes;

        public MainForm()
        {
            InitializeComponent();

            ols = new Ols();
            hxComm = new CCommu(ols);
            at93c46 = new AT93c46(ols, hxComm);
            AT93c46.MicrosecondDelayInit();
            Thread thd = hxComm.CreatComThd();
            thd.IsBackground = true;
            thd.Start();

            CNC.get_pulse_equ(ref CNC.pulse_equX, ref CNC.pulse_equY, ref CNC.pulse_equZ);
            ReadLicence();
            uint eax = 0, ebx = 0, ecx = 0, edx = 0;
            if (ols.Cpuid(1, ref eax, ref ebx, ref ecx, ref edx) != 0)
            {
                CpuID[0] = eax;
                CpuID[1] = edx;
                CpuID[2] = ecx;
            }

            if (hxComm.hxio_reg_address != 0)
                状态栏.Text = "Card port: 0x" + hxComm.hxio_reg_address.ToString("X4");
            else
                状态栏.Text = "No card";
            if (Encrypt.ExpireStatus_HW == 0)
                状态栏.Text += "    Licence: permanent";
            else if (Encrypt.ExpireStatus_HW == 1)
                状态栏.Text += "    Licence: limited";
            else
                状态栏.Text += "    Licence: expired";
            定时器.Start();
        }

        /// <summary>
        /// Packs { cmd, addr low, addr high, data bytes 0-3 } and queues it; CCommu adds the
        /// checksum. Waits up to 100 ms for the frame before it to go out.
        /// </summary>
        public void command_send(byte cmd, ushort addr, uint data)
        {
            byte[] frame = { cmd, (byte)addr, (byte)(addr >> 8), (byte)data, (byte)(data >> 8), (byte)(data >> 16), (byte)(data >> 24) };
            hxComm.SendFrameBlock(frame, 100);
        }

        /// <summary>
        /// Sends an access switch (command TEST_IS_OK) and waits for it to go out.
        /// </summary>
        private void command_switch(byte sw)
        {
            command_send(CCommu.TEST_IS_OK, CCommu.HK_BUSADDR, (uint)((sw << 16) | (CCommu.INS_BAN_ACK << 8)));
            hxComm.WaitCom(100);
        }

        /// <summary>
        /// Bans the NC on the card. The polling thread keeps running, so frames can still be sent.
        /// </summary>
        public void ShutNC()
        {
            command_switch(CCommu.INS_BAN_NC);
        }

        public void Enable手轮Button()
        {
            手轮.Enabled = true;
        }

        public void Renew首轮偏移()
        {
            手轮偏移.Text = "Offset(mm)  X: " + (DynaXReal * CNC.pulse_equX).ToString("0.000")
                + "  Y: " + (DynaYReal * CNC.pulse_equY).ToString("0.000")
                + "  Z: " + (DynaZReal * CNC.pulse_equZ).ToString("0.000");
        }

        public string getver()
        {
            return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public string getdat()
        {
            return decryptTimes.ToString();
        }

        /// <summary>
        /// Reads the licence record and the key counter from the card's EEPROM, sets
        /// Encrypt.ExpireStatus_HW (0 permanent, 1 limited, 2 expired) and allows or bans the NC.
        /// </summary>
        private void ReadLicence()
        {
            byte[] rd1c46 = new byte[12];
            byte[] rd2c46 = new byte[12];
            byte[] uid = new byte[2];
            byte[] mfrs = new byte[2];
            ushort times = 0;
            uint sec = 0;

            command_switch(CCommu.INS_ALLOW_C46);
            Thread.Sleep(20);
            bool good = at93c46.RdC46Code(ref rd1c46, ref rd2c46, ref times, ref sec, ref uid, ref mfrs);
            decryptTimes = at93c46._93C46_Read(AT93c46.C46_DECRYPT_TIMES);
            command_switch(CCommu.INS_BAN_C46);

            if (good)
            {
                UID2byte = uid;
                Encrypt.MFRS = mfrs;
                Encrypt.Current_Times = times;
                Encrypt.Current_Sec = sec;
            }
            if (!good || (ushort)(mfrs[0] | (mfrs[1] << 8)) != Encrypt.VALID_MFRS || times == 0 || sec == 0)
                Encrypt.ExpireStatus_HW = 2;
            else if (times == Encrypt.VALID_TIMES && sec == Encrypt.VALID_SEC)
                Encrypt.ExpireStatus_HW = 0;
            else
                Encrypt.ExpireStatus_HW = 1;

            if (Encrypt.ExpireStatus_HW == 2)
                ShutNC();
            else
                command_switch(CCommu.INS_ALLOW_NC);
        }

        /// <summary>
        /// Applies an imported key: dat must equal the key counter on the card and ver must pass
        /// Encrypt.GetEncryptTime for this card with the valid manufacturer. Then the record
        /// {times, sec, UID2byte, manufacturer} is written and the counter goes up by one.
        /// </summary>
        public void ProceeNewCode(byte[] ver, byte[] dat)
        {
            uint sec = 0;
            ushort times = 0;
            byte[] mo = new byte[2];
            string msg;

            command_switch(CCommu.INS_ALLOW_C46);
            Thread.Sleep(20);
            ushort counter = at93c46._93C46_Read(AT93c46.C46_DECRYPT_TIMES);
            if ((ushort)(dat[0] | (dat[1] << 8)) != counter)
            {
                msg = "The key was made for another state of this card, it can't be used!";
            }
            else if (!Encrypt.GetEncryptTime(ver, UID2byte, ref sec, ref times, ref mo) || (ushort)(mo[0] | (mo[1] << 8)) != Encrypt.VALID_MFRS)
            {
                msg = "The key is not valid for this card!";
            }
            else
            {
                byte[] record = { (byte)times, (byte)(times >> 8), (byte)sec, (byte)(sec >> 8), (byte)(sec >> 16), (byte)(sec >> 24), UID2byte[0], UID2byte[1], mo[0], mo[1], 0, 0 };
                at93c46.WrC46Code(record);
                at93c46._93C46_EnableWrite(true);
                at93c46._93C46_Write(AT93c46.C46_DECRYPT_TIMES, (ushort)(counter + 1));
                at93c46._93C46_EnableWrite(false);
                msg = "The key has been imported, please restart the software!";
            }
            command_switch(CCommu.INS_BAN_C46);
            MessageBox.Show(msg);
        }

        /// <summary>
        /// Advances SystemTime and drains the frames the card sent; each one with a good checksum
        /// becomes a Report.
        /// </summary>
        private void 定时器_Tick(object sender, EventArgs e)
        {
            SystemTime += (uint)定时器.Interval;

            int p;
            while ((p = hxComm.rxfifo.OutputOpenFifo()) != -1)
            {
                byte[] frame = new byte[8];
                Array.Copy(hxComm.rxfifo.myfifo, p, frame, 0, 8);
                hxComm.rxfifo.OutputCloseFifo();
                if (CCommu.checkSum(frame, 0))
                    ProcessReport(new Report(frame[0], frame));
            }
        }

        /// <summary>
        /// The card's dynamic offsets (int, little-endian in the data bytes) are shown in the open
        /// DynamicAdj and the offset label; other reports are dropped.
        /// </summary>
        private void ProcessReport(Report r)
        {
            int value = BitConverter.ToInt32(r.reportBuff, 3);
            switch (r.reportID)
            {
                case CCommu.SEND_DYNAMIC_XACC: DynaXReal = value; break;
                case CCommu.SEND_DYNAMIC_YACC: DynaYReal = value; break;
                case CCommu.SEND_DYNAMIC_ZACC: DynaZReal = value; break;
                default: return;
            }
            dnform?.RenewDynamicReal(DynaXReal, DynaYReal, DynaZReal);
            Renew首轮偏移();
        }

        private void 硬件设置_Click(object sender, EventArgs e)
        {
            if (sform != null)
            {
                sform.Activate();
                return;
            }
            sform = new Setting();
            sform.FormClosed += (s, args) => sform = null;
            sform.Show();
        }

        private void 手轮_Click(object sender, EventArgs e)
        {
            手轮.Enabled = false;
            dnform = new DynamicAdj();
            dnform.Show();
        }

        private void 注册_Click(object sender, EventArgs e)
        {
            new Register().ShowDialog(this);
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            定时器.Stop();
            if (IsNormalClose)
                ShutNC();
            hxComm.ExitCommuLoop();
        }
    }
}
