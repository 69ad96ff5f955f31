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

            if (hxComm.hxio_reg_address != 0)
                状态栏.Text = "Card port: 0x" + hxComm.hxio_reg_address.ToString("X4");
            else
                状态栏.Text = "No card";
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
            return "";
        }

        public void ProceeNewCode(byte[] ver, byte[] dat)
        {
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
