using System;
using System.IO;
using System.Windows.Forms;
using symetor;
using Xunit;

namespace CALVITIX.Tests
{
    public class SettingTests
    {
        private static void Type(Setting setting, string box, string text)
        {
            Card.Get<TextBox>(setting, box).Text = text;
        }

        [Fact]
        public void RenewAllIntoCard_SendsTheFiveFrames_AndYesShutsTheNcAndTheComputerDown()
        {
            string log = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("CMD_LOG", log);
            using (Card card = new Card())
            using (Setting setting = new Setting())
            {
                Card.Get<CheckBox>(setting, "ck脉冲极性Y").Checked = false;
                Card.Get<CheckBox>(setting, "ck脉冲极性Z").Checked = false;
                Card.Call(setting, "脉冲设置为倒相_Click");
                Card.Get<CheckBox>(setting, "ck方向极性X").Checked = false;
                Card.Get<CheckBox>(setting, "ck方向极性Z").Checked = false;
                Card.Call(setting, "方向设置为倒相_Click");
                Card.Call(setting, "禁用平滑函数_Click");
                Type(setting, "缓冲区大小输入", "40");
                Card.Call(setting, "更新缓冲区_Click");
                Type(setting, "PCI延迟", "30");
                Type(setting, "脉冲补偿", "50");
                Type(setting, "占空比", "60");

                Card.Clear();
                Assert.Equal(1, Card.Answer(DialogResult.Yes, () => Card.Call(setting, "更新到板卡并保存_Click")));
                Assert.Equal(new[]
                {
                    "BC 06 80 0B 00 00 00 4D",
                    "BB 06 80 32 99 15 21 42",
                    "A6 06 80 00 00 1E 00 4A",
                    "A5 06 80 00 00 00 28 53",
                    "9D 06 80 00 00 00 00 23",
                    "9A 06 80 00 A5 57 00 1C",
                }, Card.Frames());
                Assert.False(MainForm.IsNormalClose);
                Assert.Equal(new[] { "shutdown -s -t 0", "exit" }, File.ReadAllLines(log));
            }
            MainForm.IsNormalClose = true;
            MainForm.PlsXPolInv = MainForm.DirYPolInv = false;
            MainForm.UseSmth = true;
            MainForm.CmdBufferSize = 30;
            MainForm.PCIextraDly = 20;
            MainForm.ArrComp = 40;
            MainForm.PlsPWM = 50;
        }

        [Fact]
        public void RenewAllIntoCard_WithADelayCompensationOrDutyOutOfRange_SendsNothing()
        {
            using (Card card = new Card())
            using (Setting setting = new Setting())
            {
                foreach (string[] bad in new[] { new[] { "PCI延迟", "101" }, new[] { "脉冲补偿", "24" }, new[] { "占空比", "91" } })
                {
                    Type(setting, "PCI延迟", "20");
                    Type(setting, "脉冲补偿", "40");
                    Type(setting, "占空比", "50");
                    Type(setting, bad[0], bad[1]);
                    Card.Clear();
                    Assert.Equal(1, Card.Answer(DialogResult.OK, () => Card.Call(setting, "更新到板卡并保存_Click")));
                    Assert.Empty(Card.Frames());
                }
                Type(setting, "占空比", "50");
            }
        }
    }
}
