/*
 * Starts the program as a single instance and hosts the registration form used to view, import and
 * export licence data. Main holds a named mutex for the whole run and exits early if another copy
 * or a conflicting process is running. It also exits early on a 64-bit operating system. Otherwise
 * it sets real-time priority and 1 ms timer resolution, and runs MainForm, which it keeps in a
 * static field. Register reads licence state from Encrypt and talks to the hardware through that
 * static MainForm. Both of its buttons end the process whether their work succeeds or fails.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Drawing;
using System.Text;

namespace symetor{
		
		internal static class Program
	{
        /// <summary>
        /// Empty until Main assigns Application.StartupPath, so it is only meaningful after
        /// startup.
        /// </summary>
        public static string EXE_PATH="";
        /// <summary>
        /// True when the OS is NT-based with major version 6 or above, so it is not limited to one
        /// release.
        /// </summary>
        public static bool WIN_UP_WIN7 = false;
        [DllImport("winmm", EntryPoint = "timeBeginPeriod")]
        private static extern void timeBeginPeriod(int t);
        [DllImport("winmm", EntryPoint = "timeEndPeriod")]
        private static extern void timeEndPeriod(int t);
        /// <summary>
        /// Set once in Main before Application.Run; Register reaches the running controller through
        /// it.
        /// </summary>
        public static MainForm mMainForm;

		[STAThread]
		private static void Main()
		{			
			// The mutex is owned from creation until ReleaseMutex after the message loop, so a
			// second launch sees createNew false.
			Mutex anInstance=new Mutex(true,"CALVITIX",out bool createNew);
			if (!createNew)
            {
                MessageBox.Show("An instance is already running or the last instance did not exit![1]", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Environment.Exit(0x00);
            }

            // Any process with the listed name counts as a running copy and ends this one; errors
            // while enumerating processes are swallowed, so startup continues.
            try
            {
                Process[] processes = Process.GetProcessesByName("CalvitixCNC");
                foreach (Process process in processes)
                {
                    MessageBox.Show("An instance is already running or the last instance did not exit![1]", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Environment.Exit(0x00);
                }
            }
            catch { }

            try
            {
                Process[] processes = Process.GetProcessesByName("ncstudio");
                foreach (Process process in processes)
                {
                    MessageBox.Show("Conflict detected, please close other motion control software[1]!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Environment.Exit(0x00);
                }
            }
            catch { }

            // Called for its side effect as well: IsWin7System terminates the process on a 64-bit
            // Windows before the form is created.
            WIN_UP_WIN7 = IsWin7System();

            Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.RealTime;

            EXE_PATH = Application.StartupPath;
            // Requests 1 ms timer resolution for the whole message loop; timeEndPeriod(1) below
            // must use the same value to undo it.
            timeBeginPeriod(1);

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
            mMainForm = new MainForm();
            Application.Run(mMainForm);
            timeEndPeriod(1);
            anInstance.ReleaseMutex();
		}

        public static bool IsWin7System()
        {
            if (Environment.Is64BitOperatingSystem && Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                MessageBox.Show("This software does not support 64bit operating system, 32bitWin7 system is recommend!");
                Environment.Exit(0x00);
            }
            return (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6);
        }

    }


    /// <summary>
    /// Registration dialog: shows remaining licence time and product ID, and lets the user import a
    /// key file or export machine information.
    /// </summary>
    public class Register : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox 产品秘钥;
        private System.Windows.Forms.Button 导入秘钥;
        private System.Windows.Forms.Button 导出系统信息;
        private System.Windows.Forms.Label 产品ID;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label 剩余时间;

        public Register()
        {
            InitializeComponent();
        }

        private void Register_Load(object sender, EventArgs e)
        {
            ushort days, htime, hrs, mins, secs;

            // Splits the remaining seconds into day/hour/minute/second parts, e.g. 90061 gives
            // days 1, htime 3661, hrs 1, htime 61, mins 1, secs 1.
            days = (ushort)(Encrypt.Current_Sec / 86400);
            htime = (ushort)(Encrypt.Current_Sec - days * 24 * 3600);
            hrs = (ushort)(htime / 3600);
            htime = (ushort)(htime - hrs * 3600);
            mins = (ushort)(htime / 60);
            secs = (ushort)(htime - mins * 60);
            // Both statuses 0 mean no limit. A status of 2 on either side adds the "Expire"
            // prefix. Any other combination shows the plain countdown.
            if (Encrypt.ExpireStatus_SW == 0x00 && Encrypt.ExpireStatus_HW == 0x00)
                剩余时间.Text = "Permanent";
            else
                if (Encrypt.ExpireStatus_HW == 2 || Encrypt.ExpireStatus_SW == 2)
                    剩余时间.Text = "Expire:[Left:" + days + "day" + hrs + "h" + mins + "min" + secs + "s Times:" + Encrypt.Current_Times + "]";
                else
                    剩余时间.Text = 剩余时间.Text = "Left:" + days + "day" + hrs + "h" + mins + "min" + secs + "s Times:" + Encrypt.Current_Times;

            // The ID is the two UID bytes read low byte first, e.g. {0x34, 0x12} gives 4660,
            // followed by version and date from MainForm.
            产品ID.Text = "ProductID:   " + (ushort)(MainForm.UID2byte[0] | (MainForm.UID2byte[1] << 8)) + "-" + Program.mMainForm.getver() + "-" + Program.mMainForm.getdat();
            ToolTip toolTip = new ToolTip() { InitialDelay = 1000, ReshowDelay = 600, ShowAlways = true, IsBalloon = true };
            toolTip.SetToolTip(导出系统信息, "Generate the information file which is necessary to create the decryption key.");
            toolTip.SetToolTip(导入秘钥, "Import an external key file to decrypt the system.");
        }

        private void 导入秘钥_Click(object sender, EventArgs e)
        {

            if(Encrypt.ExpireStatus_SW == 0x00&&Encrypt.ExpireStatus_HW == 0x00)
                MessageBox.Show("It will cause the card to enter the encrypted state from the unrestricted state!");

            byte[] ver = new byte[10];
            byte[] dat = new byte[2];

            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.InitialDirectory = Application.StartupPath;

            fileDialog.Title = ("Select the secret key file");
            fileDialog.Multiselect = false;
            fileDialog.Filter = "secret key|*.lic|all|*.*";
            fileDialog.FilterIndex = 0;
            fileDialog.RestoreDirectory = true;
            fileDialog.FileName = "";
            string fileName = "";

            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                fileName = fileDialog.FileName;
            }
            if (fileName.Equals(""))
                return;

            // A key file must be exactly 220 bytes: 218 data bytes plus two check bytes at the
            // end.
            ushort len = 220;
            try
            {
                if (!System.IO.File.Exists(fileName))
                {
                    MessageBox.Show("Failed to open file!");
                    return;
                }
                System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open);
                // A wrong length stops the controller and ends the process instead of just
                // returning to the dialog.
                if (fs.Length != len)
                {
                    fs.Close();
                    MessageBox.Show("Failed to import the key[1]!");
                    Program.mMainForm.ShutNC();
                    Environment.Exit(0x00);
                }

                byte[] bt = new byte[len];
                fs.Read(bt, 0, len);
                fs.Close();

                byte key = 0x00, key2 = 0x01;
                ushort i;

                // Both checks wrap in a byte: key is the sum of the data bytes, key2 the product
                // of each byte plus one. Data starting 3, 4 with zeros after gives 7 and 20.
                for (i = 0; i < (len - 2); i++)
                {
                    key += bt[i];
                    key2 *= (byte)(bt[i] + 1);
                }
                if (key != bt[len - 2] || key2 != bt[len - 1])
                {
                    MessageBox.Show("Failed to import the key[2]!");
                    Program.mMainForm.ShutNC();
                    Environment.Exit(0x00);
                }

                // Only the first 12 bytes are used afterwards: bytes 0–9 as version and 10–11 as
                // date.
                for (i = 0; i < 10; i++)
                {
                    ver[i] = bt[i];
                }
                dat[0] = bt[10];
                dat[1] = bt[11];
            }
            catch (Exception)
            {
                MessageBox.Show("Failed to import the key[3]!");
                Program.mMainForm.ShutNC();
                Environment.Exit(0x00);
            }

            // The controller is shut down and given 50 ms before the new code is passed on, and
            // the process exits after either outcome.
            Program.mMainForm.ShutNC();
            Thread.Sleep(50);
            Program.mMainForm.ProceeNewCode(ver, dat);
            Environment.Exit(0x00);

        }

        private void 导出系统信息_Click(object sender, EventArgs e)
        {
            string fileName;

            SaveFileDialog fileDialog = new SaveFileDialog();

            fileDialog.Filter = "decrypt file|*.inf";
            fileDialog.FilterIndex = 0;
            fileDialog.RestoreDirectory = true;
            fileDialog.FileName = "HKsys";
            fileName = "";

            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                fileName = fileDialog.FileName;
            }
            if (fileName.Equals(""))
                return;
            // Stops the controller before the hardware exchange below.
            Program.mMainForm.ShutNC();
            Thread.Sleep(50);
            try
            {
                // Fixed layout: 12 bytes of CPU ID, 2 of UID, 2 of MFRS, 2 read from the board, 4
                // of time and 100 random bytes. Variable-length UTF-8 machine text follows.
                System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create);

                fs.Write(BitConverter.GetBytes(MainForm.CpuID[0]), 0, 4);
                fs.Write(BitConverter.GetBytes(MainForm.CpuID[1]), 0, 4);
                fs.Write(BitConverter.GetBytes(MainForm.CpuID[2]), 0, 4);
                fs.Write(MainForm.UID2byte, 0, 2);
                fs.Write(Encrypt.MFRS, 0, 2);

                // The read of word 46 sits between two controller commands that differ only in
                // their last argument; keep this order when editing.
                Program.mMainForm.command_send(0x9a, (0x8000 | 6), 0x46A500u);
                Program.mMainForm.hxComm.WaitCom(100);
                Thread.Sleep(20);

                ushort ret;
                byte[] a = new byte[2];

                ret = Program.mMainForm.at93c46._93C46_Read(46);
                // Stored low byte first, matching how UID bytes are combined on load.
                a[0] = (byte)ret;
                a[1] = (byte)(ret >> 8);
                Thread.Sleep(10);

                Program.mMainForm.command_send(0x9a, (0x8000 | 6), 0x47A500u);
                Program.mMainForm.hxComm.WaitCom(100);

                fs.Write(a, 0, 2);
                byte[] b = new byte[4];
                Encrypt.GetSysTimeBytes(ref b);
                fs.Write(b, 0, 4);

                ushort i;
                byte[] c;

                Random rnd = new Random();
                // 25 random ints add 100 bytes that vary each export.
                for (i = 0; i < 25; i++)
                {
                    fs.Write(BitConverter.GetBytes(rnd.Next()), 0, 4);
                }

                c = Encoding.UTF8.GetBytes(PCInfo.GetLocalInfo());
                fs.Write(c, 0, c.Length);

                fs.Close();
                MessageBox.Show("File has been exported!");
                Environment.Exit(0x00);
            }
            catch (Exception)
            {
                MessageBox.Show("Fail to export the file!");
                Environment.Exit(0x00);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and text come from the form's resources; this method only wires the Load and
        /// button Click handlers and the control tree.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Register));
            this.label1 = new System.Windows.Forms.Label();
            this.剩余时间 = new System.Windows.Forms.Label();
            this.导入秘钥 = new System.Windows.Forms.Button();
            this.产品秘钥 = new System.Windows.Forms.GroupBox();
            this.导出系统信息 = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.产品ID = new System.Windows.Forms.Label();
            this.产品秘钥.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // 剩余时间
            // 
            resources.ApplyResources(this.剩余时间, "剩余时间");
            this.剩余时间.Name = "剩余时间";
            // 
            // 导入秘钥
            // 
            resources.ApplyResources(this.导入秘钥, "导入秘钥");
            this.导入秘钥.Name = "导入秘钥";
            this.导入秘钥.UseVisualStyleBackColor = true;
            this.导入秘钥.Click += new System.EventHandler(this.导入秘钥_Click);
            // 
            // 产品秘钥
            // 
            this.产品秘钥.Controls.Add(this.导出系统信息);
            this.产品秘钥.Controls.Add(this.导入秘钥);
            resources.ApplyResources(this.产品秘钥, "产品秘钥");
            this.产品秘钥.Name = "产品秘钥";
            this.产品秘钥.TabStop = false;
            // 
            // 导出系统信息
            // 
            resources.ApplyResources(this.导出系统信息, "导出系统信息");
            this.导出系统信息.Name = "导出系统信息";
            this.导出系统信息.UseVisualStyleBackColor = true;
            this.导出系统信息.Click += new System.EventHandler(this.导出系统信息_Click);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // 产品ID
            // 
            resources.ApplyResources(this.产品ID, "产品ID");
            this.产品ID.Name = "产品ID";
            // 
            // Register
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.产品ID);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.产品秘钥);
            this.Controls.Add(this.剩余时间);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "Register";
            this.ShowIcon = false;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Register_Load);
            this.产品秘钥.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

}
