using System.IO;
using System.Windows.Forms;
using symetor;
using Xunit;

namespace CALVITIX.Tests
{
    public class ReportTests
    {
        private static string FramesFile(params string[] frames)
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, frames);
            return path;
        }

        [Fact]
        public void CardFrames_SetTheActualOffsetsInMainFormAndDynamicAdj()
        {
            MainForm.DynaXReal = MainForm.DynaYReal = MainForm.DynaZReal = 0;
            string frames = FramesFile("C8 06 80 E8 03 00 00 39", "C9 06 80 0C FE FF FF 57", "CA 06 80 D0 07 00 00 27");
            using (Card card = new Card(frames))
            {
                Card.Call(card.Main, "手轮_Click");
                DynamicAdj dn = MainForm.dnform;
                Assert.True(Card.Pump(() => MainForm.DynaZReal == 2000));
                Assert.Equal(1000, MainForm.DynaXReal);
                Assert.Equal(-500, MainForm.DynaYReal);
                Assert.Equal(" X: 1.000", Card.Get<TextBox>(dn, "实际X").Text);
                Assert.Equal(" Y: -0.500", Card.Get<TextBox>(dn, "实际Y").Text);
                Assert.Equal(" Z: 1.000", Card.Get<TextBox>(dn, "实际Z").Text);
                Assert.Equal("Offset(mm)  X: 1.000  Y: -0.500  Z: 1.000", Card.Get<Label>(card.Main, "手轮偏移").Text);
                dn.Close();
            }
        }

        [Fact]
        public void CardFrame_WithAWrongChecksum_ChangesNothing()
        {
            MainForm.DynaXReal = 7;
            using (Card card = new Card(FramesFile("C8 06 80 E8 03 00 00 38", "9B 06 80 00 00 00 00 21")))
            {
                Assert.True(Card.Pump(() => card.Main.hxComm.rxfifo.outptr == 2));
                Assert.Equal(7, MainForm.DynaXReal);
                Assert.Equal("Offset(mm)  X: 0.000  Y: 0.000  Z: 0.000", Card.Get<Label>(card.Main, "手轮偏移").Text);
            }
        }
    }
}
