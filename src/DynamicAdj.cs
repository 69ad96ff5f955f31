/*
 * Dialog that switches a dynamic adjustment on and off, chooses between ratio and instant modes,
 * takes a 1–100 value, sends the settings to the card, and shows set and actual offsets in mm. Its
 * state lives in static MainForm fields (WHELL_MODE, Dynamic_Mode, Dynamic_Rate), so the dialog
 * reads them when shown and writes them on each change. Closing turns the mode off and clears
 * MainForm.dnform before the main form re-enables its button. RenewDynamicSet and RenewDynamicReal
 * are public so other code can push new pulse counts into the display.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace symetor
{
    public partial class DynamicAdj : Form
    {
        public DynamicAdj()
        {
            InitializeComponent();
        }

        private void DynamicAdj_Load(object sender, EventArgs e)
        {
            // Keeps the dialog above other windows; the tooltips below describe the mode controls.
            TopMost = true;
            ToolTip tip = new ToolTip();

            tip.InitialDelay = 1000;
            tip.ReshowDelay = 600;
            tip.ShowAlways = true;
            tip.IsBalloon = true;
            tip.SetToolTip(this.比率模式, "In this mode, the movement will smoothly increase according to the ratio of the current feed speed until the set value is completed. When the speed is 0, the adjustment will be suspended.");
            tip.SetToolTip(this.立即调整模式, "In this mode, the movement will immediately increase by the set value.");
            tip.SetToolTip(this.微调比率, "In the ratio mode, 1 represents the slowest increment and 100 represents the fastest increment; In instant adjustment mode, this value represents the number of pulses in each instant adjustment.");
            tip.SetToolTip(this.更新比率, "The latest settings will be downloaded to the card and the settings will take effect.");
        }

        /// <summary>
        /// Toggles WHELL_MODE between 2 and 0; switching on also copies the current SystemTime into
        /// Dyna_tmref.
        /// </summary>
        private void 动态微调开关_Click(object sender, EventArgs e)
        {
            if (MainForm.WHELL_MODE == 2)//in use
            {
                动态微调开关.BackColor = Color.SkyBlue;
                MainForm.WHELL_MODE = 0;
                动态微调开关.Text = "Dyn-Adjust Off";
            }
            else//not in use
            {
                动态微调开关.Text = "Dyn-Adjust On";
                动态微调开关.BackColor = Color.Green;
                MainForm.WHELL_MODE = 2;
                MainForm.Dyna_tmref = MainForm.SystemTime;

            }
        }

        /// <summary>
        /// The two boxes stay mutually exclusive through Dynamic_Mode (0 ratio, 1 instant). The
        /// inequality guards stop the loop: checking instant sets mode 1 and unchecks ratio, whose
        /// handler then finds mode already 1 and does nothing.
        /// </summary>
        private void 比率模式_CheckedChanged(object sender, EventArgs e)
        {
            if (比率模式.Checked)
            {
                if (MainForm.Dynamic_Mode != 0)
                {
                    MainForm.Dynamic_Mode = 0;
                    立即调整模式.Checked = false;
                }
            }
            else
            {
                if (MainForm.Dynamic_Mode != 1)
                {
                    MainForm.Dynamic_Mode = 1;
                    立即调整模式.Checked = true;
                }
            }
        }

        private void 立即调整模式_CheckedChanged(object sender, EventArgs e)
        {
            if (立即调整模式.Checked)
            {
                if (MainForm.Dynamic_Mode != 1)
                {
                    MainForm.Dynamic_Mode = 1;
                    比率模式.Checked = false;
                }
            }
            else
            {
                if (MainForm.Dynamic_Mode != 0)
                {
                    MainForm.Dynamic_Mode = 0;
                    比率模式.Checked = true;
                }
            }
        }

        private void DynamicAdj_FormClosed(object sender, FormClosedEventArgs e)
        {
            Program.mMainForm.Enable手轮Button();
            Program.mMainForm.Renew首轮偏移();
        }

        /// <summary>
        /// FormClosing runs before FormClosed, so the mode is off and the shared reference dropped
        /// before the main form re-enables its controls.
        /// </summary>
        private void DynamicAdj_FormClosing(object sender, FormClosingEventArgs e)
        {
            MainForm.WHELL_MODE = 0;
            MainForm.dnform = null;
        }

        /// <summary>
        /// Validates on every edit and stores only 1–100 in Dynamic_Rate; nothing reaches the card
        /// until the update button runs.
        /// </summary>
        private void 微调比率_TextChanged(object sender, EventArgs e)
        {
            int ret;
            if (!int.TryParse(微调比率.Text, out ret))
            {
                MessageBox.Show(this, "Please only enter the number 1-100!");
            }
            else
            {
                if (ret < 1 || ret > 100)
                {
                    MessageBox.Show(this, "Please only enter the number 1-100!");
                }
                else
                {
                    MainForm.Dynamic_Rate = ret;
                }
            }
        }

        private void 更新比率_Click(object sender, EventArgs e)
        {
            int ret;
            if (!int.TryParse(微调比率.Text, out ret))
            {
                MessageBox.Show(this, "Please only enter the number 1-100!");
            }
            else
            {
                if (ret < 1 || ret > 100)
                {
                    MessageBox.Show(this, "Please only enter the number 1-100!");
                }
                else
                {
                    MainForm.Dynamic_Rate = ret;
                    // Word layout: bit 25 enables the function, bit 16 selects ratio mode, the low
                    // 16 bits carry the value. Ratio mode with rate 10 sends 100/10 = 10, giving
                    // 0x0201000A; rate 30 gives 3 after integer division.
                    uint state = 0x2000000;//enable dynamic whell
                    if (MainForm.Dynamic_Mode == 0)
                    {
                        state |= (1 << 16);
                        state |= (uint)((100 / MainForm.Dynamic_Rate) & 0xffff);//set the ratio
                    }
                    else
                    {
                        // Bit 16 stays clear in instant mode, so rate 10 sends 0x0200000A.
                        state |= 0;
                        state |= (uint)((MainForm.Dynamic_Rate) & 0xffff);//set  the pluse each time
                    }
                    Program.mMainForm.command_send(CCommu.SET_DYNAMIC_MODE, CCommu.HK_BUSADDR, state);
                }
            }
        }

        public void RenewDynamicSet(int x,int y,int z)
        {
            // Pulse counts become mm through each axis's pulse equivalent, shown to three
            // decimals.
            设定X.Text = " X: " +  (x * CNC.pulse_equX).ToString("0.000");
            设定Y.Text = " Y: " + (y * CNC.pulse_equY).ToString("0.000");
            设定Z.Text = " Z: " + (z * CNC.pulse_equZ).ToString("0.000");
        }

        public void RenewDynamicReal(int x, int y, int z)
        {
             实际X.Text = " X: " + (x * CNC.pulse_equX).ToString("0.000");
             实际Y.Text = " Y: " + (y * CNC.pulse_equY).ToString("0.000");
             实际Z.Text = " Z: " + (z * CNC.pulse_equZ).ToString("0.000");
        }

        /// <summary>
        /// Brings the controls in line with the shared static state; setting Checked and Text fires
        /// the handlers above, whose guards and range check leave that state unchanged for valid
        /// values. It then resends the settings to the card each time the dialog appears.
        /// </summary>
        private void DynamicAdj_Shown(object sender, EventArgs e)
        {
            if (MainForm.WHELL_MODE == 2)
            {
                动态微调开关.BackColor = Color.Green;
                动态微调开关.Text = "Dyn-Adjust On";
            }
            else
            {
                动态微调开关.BackColor = Color.SkyBlue;
                动态微调开关.Text = "Dyn-Adjust Off";
            }
            if (MainForm.Dynamic_Mode == 0)
            {
                比率模式.Checked = true;
                立即调整模式.Checked = false;
            }
            else
            {
                比率模式.Checked = false;
                立即调整模式.Checked = true;
            }
            微调比率.Text = MainForm.Dynamic_Rate.ToString();
            
            RenewDynamicSet(MainForm.DynaXSet,MainForm.DynaYSet,MainForm.DynaZSet);
            RenewDynamicReal(MainForm.DynaXReal, MainForm.DynaYReal, MainForm.DynaZReal);

			更新比率_Click(sender,e);
        }
    }
}
