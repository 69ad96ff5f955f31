/*
 * A settings dialog that shows and edits the motion card's hardware parameters, which live in
 * static fields of MainForm: pulse and direction polarity per axis, smoothing, command buffer
 * size, PCI delay, pulse compensation and duty. Each button or text-change handler writes one or
 * more of those statics and then calls renewParaList, which redraws the read-only summary column
 * from them. Nothing reaches the card until the orange upload button runs. That handler
 * range-checks the values, packs them into command words and sends them through
 * Program.mMainForm.command_send with short pauses, then a save command, and can shut the computer
 * down. Three numeric boxes stay locked until their label is double-clicked with Ctrl and Alt
 * held.
 */
using symetor;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace symetor
{
    public partial class Setting : Form
    {
        public Setting()
        {
            // The controls start with the designer's texts ("Default", "30", "20" and so on).
            // Setting_Load replaces them with the MainForm values.
            InitializeComponent();
        }

        private void Setting_Load(object sender, EventArgs e)
        {
            // The warning is modal, so the summary is filled only after the user dismisses it.
            MessageBox.Show("About to enter the card setting page, wrong settings will lead to dislocation, instability and unexpected effect, please do not change them at will!");
            renewParaList();
        }

        #region 手动更新界面
        /// <summary>
        /// Reads the MainForm statics and never writes them. Each summary box gets a text and a
        /// colour: Thistle marks a value that differs from the default (inverted polarity,
        /// smoothing off, or a number other than 30, 20, 40 or 50), and GradientActiveCaption marks
        /// the default. For example, a CmdBufferSize of 45 shows "45" on Thistle.
        /// </summary>
        private void renewParaList()
        {
            if (MainForm.PlsXPolInv) 
            {
                脉冲极性X.Text = "Reverse";
                脉冲极性X.BackColor = Color.Thistle;
            }
            else 
            {
                脉冲极性X.Text = "Default";
                脉冲极性X.BackColor = SystemColors.GradientActiveCaption;
            }
            if (MainForm.PlsYPolInv)
            {
                脉冲极性Y.Text = "Reverse";
                脉冲极性Y.BackColor = Color.Thistle;
            }
            else
            {
                脉冲极性Y.Text = "Default";
                脉冲极性Y.BackColor = SystemColors.GradientActiveCaption;
            }
            if (MainForm.PlsZPolInv)
            {
                脉冲极性Z.Text = "Reverse";
                脉冲极性Z.BackColor = Color.Thistle;
            }
            else
            {
                脉冲极性Z.Text = "Default";
                脉冲极性Z.BackColor = SystemColors.GradientActiveCaption;
            }
            if (MainForm.DirXPolInv)
            {
                方向极性X.Text = "Reverse";
                方向极性X.BackColor = Color.Thistle;
            }
            else
            {
                方向极性X.Text = "Default";
                方向极性X.BackColor = SystemColors.GradientActiveCaption;
            }
            if (MainForm.DirYPolInv)
            {
                方向极性Y.Text = "Reverse";
                方向极性Y.BackColor = Color.Thistle;
            }
            else
            {
                方向极性Y.Text = "Default";
                方向极性Y.BackColor = SystemColors.GradientActiveCaption;
            }
            if (MainForm.DirZPolInv)
            {
                方向极性Z.Text = "Reverse";
                方向极性Z.BackColor = Color.Thistle;
            }
            else
            {
                方向极性Z.Text = "Default";
                方向极性Z.BackColor = SystemColors.GradientActiveCaption;
            }

            // The colours are swapped compared with the polarity checks, because "Use" is the
            // default here.
            if (MainForm.UseSmth)
            {
                平滑方式.Text = "Use";
                平滑方式.BackColor = SystemColors.GradientActiveCaption;
            }
            else
            {
                平滑方式.Text = "Unuse";
                平滑方式.BackColor = Color.Thistle;
            }

            if (MainForm.CmdBufferSize == 30)
            {
                缓冲区.Text = MainForm.CmdBufferSize.ToString();
                缓冲区.BackColor = SystemColors.GradientActiveCaption;
            }
            else
            {
                缓冲区.Text = MainForm.CmdBufferSize.ToString();
                缓冲区.BackColor = Color.Thistle;
            }

            if (MainForm.PCIextraDly == 20)
            {
                // If the shown text differs, this assignment raises PCI延迟_TextChanged, which
                // writes the same number back and calls this method once more. On that second pass
                // the text is identical, so no further event fires. The same holds for the next
                // two boxes.
                PCI延迟.Text = MainForm.PCIextraDly.ToString();
                PCI延迟.BackColor = SystemColors.GradientActiveCaption;
            }
            else
            {
                PCI延迟.Text = MainForm.PCIextraDly.ToString();
                PCI延迟.BackColor = Color.Thistle;
            }

            if (MainForm.ArrComp == 40)
            {
                脉冲补偿.Text = MainForm.ArrComp.ToString();
                脉冲补偿.BackColor = SystemColors.GradientActiveCaption;
            }
            else
            {
                脉冲补偿.Text = MainForm.ArrComp.ToString();
                脉冲补偿.BackColor = Color.Thistle;
            }

            if (MainForm.PlsPWM == 50)
            {
                占空比.Text = MainForm.PlsPWM.ToString();
                占空比.BackColor = SystemColors.GradientActiveCaption;
            }
            else
            {
                占空比.Text = MainForm.PlsPWM.ToString();
                占空比.BackColor = Color.Thistle;
            }

        }
        #endregion

        #region 主界面按钮
        /// <summary>
        /// Only axes whose checkbox is ticked are reset to non-inverted; unticked axes keep their
        /// current value. All three boxes start ticked.
        /// </summary>
        private void 脉冲设置为默认_Click(object sender, EventArgs e)
        {
            if (ck脉冲极性X.Checked)
            {
                MainForm.PlsXPolInv = false;
                
            }
            if (ck脉冲极性Y.Checked) {
          
                MainForm.PlsYPolInv = false;
            }
            if (ck脉冲极性Z.Checked)  {
       
                MainForm.PlsZPolInv = false;
            }
        
            renewParaList();
        }

        /// <summary>
        /// Sets inverted pulse polarity on the ticked axes only, mirroring the default button
        /// above.
        /// </summary>
        private void 脉冲设置为倒相_Click(object sender, EventArgs e)
        {
            if (ck脉冲极性X.Checked)
            {
                MainForm.PlsXPolInv = true;
             
            }
            if (ck脉冲极性Y.Checked) {

                MainForm.PlsYPolInv = true;
            }
            if (ck脉冲极性Z.Checked) {
  
                MainForm.PlsZPolInv = true;
            }
      
            renewParaList();
        }

        /// <summary>
        /// Direction counterpart of the pulse default button, using the ck方向极性 checkboxes.
        /// </summary>
        private void 方向设置为默认_Click(object sender, EventArgs e)
        {
            if (ck方向极性X.Checked)
            {
                MainForm.DirXPolInv = false;
            }
            if (ck方向极性Y.Checked)
            {
                MainForm.DirYPolInv = false;
            }
            if (ck方向极性Z.Checked)
            {
                MainForm.DirZPolInv = false;
            }
            renewParaList();
        }

        private void 方向设置为倒相_Click(object sender, EventArgs e)
        {
            if (ck方向极性X.Checked)
            {
                MainForm.DirXPolInv = true;
            }
            if (ck方向极性Y.Checked)
            {
                MainForm.DirYPolInv = true;
            }
            if (ck方向极性Z.Checked)
            {
                MainForm.DirZPolInv = true;
            }
            renewParaList();
        }
        private void 使用平滑函数_Click(object sender, EventArgs e)
        {
            MainForm.UseSmth = true;
            renewParaList();
        }

        private void 禁用平滑函数_Click(object sender, EventArgs e)
        {
            MainForm.UseSmth = false;
            renewParaList();
        }

        /// <summary>
        /// TryParse overwrites value with 0 on failure, but the handler returns before using it.
        /// The range is 10 to 60 inclusive, so "60" is accepted and "61" is rejected. CmdBufferSize
        /// changes only on valid input.
        /// </summary>
        private void 更新缓冲区_Click(object sender, EventArgs e)
        {
            int value = 30;
            if (!int.TryParse(缓冲区大小输入.Text, out value))
            {
                MessageBox.Show(this,"Please only enter the number 10-60!");
                return;
            }                  
            if (value < 10 || value > 60)
            {
                MessageBox.Show(this, "Please only enter the number 10-60!");
                return;
            }            
            MainForm.CmdBufferSize = value;
            renewParaList();
        }
        #endregion
        /// <summary>
        /// Sends, in order, SET_SIGNAL_MODAF, SET_SIGNAL_MOD, SET_EXTRA_DLY, SET_BUF_SIZE and
        /// CMD_SAVE, with 2 ms between commands and 50 ms after the last.
        /// </summary>
        private void 更新到板卡并保存_Click(object sender, EventArgs e)
        {
            uint cmd_c;

            renewParaList();

            // These checks run before anything is sent, so a rejected value leaves the card
            // untouched. CmdBufferSize is not rechecked here; its 10-60 bound comes from
            // 更新缓冲区_Click.
            if (MainForm.PCIextraDly < 10 || MainForm.PCIextraDly > 100)
            {
                MessageBox.Show(this, "PCI Dly:Please only enter the number 10-100!");
                return;
            }
            if (MainForm.ArrComp < 25 || MainForm.ArrComp > 80)
            {
                MessageBox.Show(this, "Pulse Com:Please only enter the number 25-80!");
                return;
            }
            if (MainForm.PlsPWM < 20 || MainForm.PlsPWM > 90)
            {
                MessageBox.Show(this, "Duty:Please only enter the number 20-90!");
                return;
            }

            #region 指令1
            // A set bit means the default, non-inverted direction: X is 8, Y is 4, and Z sets both
            // 2 and 1. Smoothing sets 16 through 128. With all defaults and smoothing on, the word
            // is 0xFF; with Z inverted and smoothing off, it is 0x0C.
            cmd_c = 0;
                        //signal
            if (!MainForm.DirXPolInv)
            {
                cmd_c = cmd_c | 8;
            }
            if (!MainForm.DirYPolInv)
            {
                cmd_c = cmd_c | 4;
            }
            if (!MainForm.DirZPolInv)
            {
                cmd_c = cmd_c | 2;
                cmd_c = cmd_c | 1;
            }
            //smooth
            if (MainForm.UseSmth)
            {
                cmd_c = cmd_c | 16;
                cmd_c = cmd_c | 32;
                cmd_c = cmd_c | 64;
                cmd_c = cmd_c | 128;
            }
            Program.mMainForm.command_send(CCommu.SET_SIGNAL_MODAF, CCommu.HK_BUSADDR, cmd_c);
            System.Threading.Thread.Sleep(2);
            cmd_c = 0;
            int acc_type = 2;
            int dec_type = 1;

            // Converts the percentage to a 0-256 scale using integer division. 50 gives 128, 20
            // gives 51 and 90 gives 230, so the result fits in bits 8-15.
            int duty = MainForm.PlsPWM * 128 / 50;
            // acc_type sits at bit 28, dec_type at bit 24, duty in bits 8-15 and ArrComp (25-80)
            // in the low byte. With the defaults this gives 0x21008028. Adding all default
            // polarity bits (0x550000) makes it 0x21558028.
            cmd_c = (uint)(acc_type << 28 | dec_type << 24 | duty << 8 | MainForm.ArrComp);
            if (!MainForm.PlsXPolInv)
            {
                cmd_c = cmd_c | 0x400000;
            }
            else 
            {
                // Inverted polarity is expressed by leaving the bit clear, so these branches leave
                // cmd_c unchanged.
                cmd_c = cmd_c | 0;
            }
            if (!MainForm.PlsYPolInv)
            {
                cmd_c = cmd_c | 0x100000;
            }
            else
            {
                cmd_c = cmd_c | 0;
            }
            if (!MainForm.PlsZPolInv)
            {
                cmd_c = cmd_c | 0x040000;
                cmd_c = cmd_c | 0x010000;
            }
            else
            {
                cmd_c = cmd_c | 0;
                cmd_c = cmd_c | 0;
            }

            Program.mMainForm.command_send(CCommu.SET_SIGNAL_MOD, CCommu.HK_BUSADDR, cmd_c);
            System.Threading.Thread.Sleep(2);
            #endregion
            #region 指令2
            // The delay goes in bits 16 and up; for example, 20 becomes 0x140000.
            cmd_c = (uint)(MainForm.PCIextraDly << 16);
            Program.mMainForm.command_send(CCommu.SET_EXTRA_DLY, CCommu.HK_BUSADDR, cmd_c);
            System.Threading.Thread.Sleep(2);
            // The buffer size goes in the top byte; for example, 30 becomes 0x1E000000.
            cmd_c = (uint)(MainForm.CmdBufferSize << 24);
            Program.mMainForm.command_send(CCommu.SET_BUF_SIZE, CCommu.HK_BUSADDR, cmd_c);
            System.Threading.Thread.Sleep(2);
            // Carries no payload and is sent last, after all four setting words.
            cmd_c = 0;    //CMD_SAVE = 157  发送当前设置并将当前设置保存到板卡中。
            Program.mMainForm.command_send(CCommu.CMD_SAVE, CCommu.HK_BUSADDR, cmd_c);
            #endregion
            System.Threading.Thread.Sleep(50);

            DialogResult dr = MessageBox.Show("The configuration has been downloaded, but the card needs to be powered up again before it can be used normally. Do you want to shut down the computer immediately?", "Warnning", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if(dr == DialogResult.Yes)
            {
                // On No, the handler ends here. On Yes, ShutNC runs and IsNormalClose is cleared
                // before a hidden cmd.exe is told to run "shutdown -s -t 0", which has no delay.
                // The handler then waits for that shell to exit.
                Program.mMainForm.ShutNC();
                MainForm.IsNormalClose = false;
                System.Diagnostics.Process process = new System.Diagnostics.Process()
                {
                    StartInfo = new System.Diagnostics.ProcessStartInfo
                    {
                        FileName = "cmd.exe",
                        UseShellExecute = false,
                        RedirectStandardInput = true,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true,
                        CreateNoWindow = true
                    }
                };
                process.Start();
                process.StandardInput.WriteLine("shutdown -s -t 0");
                process.StandardInput.WriteLine("exit");
                process.WaitForExit();
                process.Close();
            }
        }

        #region label双击事件 
        private void label7_DoubleClick(object sender, EventArgs e)
        {
            // Both Ctrl and Alt must be held during the double-click, otherwise nothing happens.
            // Unlocking both enables the box and clears ReadOnly, and nothing in this form locks
            // it again.
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt) != 0 && (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) != 0)
            {
                PCI延迟.Enabled=true;
                PCI延迟.ReadOnly = false;          
            }
        }

        private void label8_DoubleClick(object sender, EventArgs e)
        {
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt) != 0 && (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) != 0)
            {
                脉冲补偿.Enabled = true;
                脉冲补偿.ReadOnly = false;
            }
        }

        private void label9_DoubleClick(object sender, EventArgs e)
        {
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt) != 0 && (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) != 0)
            {
                占空比.Enabled = true;
                占空比.ReadOnly = false;
            }
        }
        #endregion
        /// <summary>
        /// Runs on every edit and stores the parsed number without a range check; 10-100 is
        /// enforced only at upload. If the box is cleared, the message appears and renewParaList
        /// writes the previous value back. That raises this event once more with valid text, so the
        /// box is restored.
        /// </summary>
        private void PCI延迟_TextChanged(object sender, EventArgs e)
        {
            int value = 0;
            if (!int.TryParse(PCI延迟.Text, out value))
            {
                MessageBox.Show(this, "Please only enter the number 1-100!");
            }
            else
            {
                MainForm.PCIextraDly = value;
            }
            renewParaList();
        }

        /// <summary>
        /// Same flow as the PCI delay box, for ArrComp. Its 25-80 range is checked only in the
        /// upload handler.
        /// </summary>
        private void 脉冲补偿_TextChanged(object sender, EventArgs e)
        {
            int value = 0;
            if (!int.TryParse(脉冲补偿.Text, out value))
            {
                MessageBox.Show(this, "Please only enter the number 25-80!");
            }
            else
            {
                MainForm.ArrComp = value;
            }
            renewParaList();
        }

        /// <summary>
        /// Same flow, for PlsPWM. Its 20-90 range is checked only at upload, before the value is
        /// scaled to the duty field.
        /// </summary>
        private void 占空比_TextChanged(object sender, EventArgs e)
        {
            int value = 0;
            if (!int.TryParse(占空比.Text, out value))
            {
                MessageBox.Show(this, "Please only enter the number 20-90!");
            }
            else
            {
                MainForm.PlsPWM = value;
            }
            renewParaList();
        }
    }
}
