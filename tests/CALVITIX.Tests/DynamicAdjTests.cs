using System.Windows.Forms;
using symetor;
using Xunit;

namespace CALVITIX.Tests
{
    public class DynamicAdjTests
    {
        [Fact]
        public void UpdateSetting_SendsTheRatioAndTheInstantState()
        {
            MainForm.Dynamic_Mode = 0;
            using (Card card = new Card())
            using (DynamicAdj dn = new DynamicAdj())
            {
                Card.Get<TextBox>(dn, "微调比率").Text = "30";
                Card.Clear();
                Card.Call(dn, "更新比率_Click");
                Card.Get<CheckBox>(dn, "立即调整模式").Checked = true;
                Card.Call(dn, "更新比率_Click");
                Assert.True(Card.Pump(() => Card.Frames().Length == 2));
                Assert.Equal(new[] { "BE 06 80 03 00 01 02 4A", "BE 06 80 1E 00 00 02 64" }, Card.Frames());
                Assert.False(Card.Get<CheckBox>(dn, "比率模式").Checked);
            }
            MainForm.Dynamic_Mode = 0;
            MainForm.Dynamic_Rate = 10;
        }

        [Fact]
        public void UpdateSetting_WithARateOutOfRangeOrNotANumber_SendsNothing()
        {
            using (Card card = new Card())
            using (DynamicAdj dn = new DynamicAdj())
            {
                foreach (string rate in new[] { "0", "101", "x" })
                {
                    Card.Clear();
                    Assert.Equal(2, Card.Answer(DialogResult.OK, () =>
                    {
                        Card.Get<TextBox>(dn, "微调比率").Text = rate;
                        Card.Call(dn, "更新比率_Click");
                    }));
                    Assert.Empty(Card.Frames());
                }
                Assert.Equal(10, MainForm.Dynamic_Rate);
            }
        }

        [Fact]
        public void Closing_ReenablesTheHandwheelButtonAndSwitchesDynamicAdjustOff()
        {
            using (Card card = new Card())
            {
                Card.Call(card.Main, "手轮_Click");
                DynamicAdj dn = MainForm.dnform;
                Assert.False(Card.Get<Button>(card.Main, "手轮").Enabled);
                Card.Call(dn, "动态微调开关_Click");
                Assert.Equal(2, MainForm.WHELL_MODE);

                dn.Close();
                Assert.Equal(0, MainForm.WHELL_MODE);
                Assert.Null(MainForm.dnform);
                Assert.True(Card.Get<Button>(card.Main, "手轮").Enabled);
            }
        }
    }
}
