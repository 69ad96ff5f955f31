using System;
using System.Linq;
using System.Windows.Forms;
using symetor;
using Xunit;

namespace CALVITIX.Tests
{
    public class EepromTests
    {
        private static ushort[] Words(AT93c46 c46)
        {
            return Enumerable.Range(0, 64).Select(i => c46._93C46_Read((byte)i)).ToArray();
        }

        private static void Write(AT93c46 c46, byte addr, ushort value)
        {
            c46._93C46_EnableWrite(true);
            c46._93C46_Write(addr, value);
            c46._93C46_EnableWrite(false);
        }

        [Fact]
        public void LicenceRecord_WithNoTimeLeft_ReadsBack_AndASpoiledCopyIsRepaired()
        {
            using (Card card = new Card())
            {
                AT93c46 c46 = card.Main.at93c46;
                c46.WrC46Code(new byte[] { 0, 0, 0, 0, 0, 0, 0x34, 0x12, 0x44, 0xFB, 0, 0 });
                ushort[] written = Words(c46);
                Assert.Equal(written.Skip(AT93c46.C46_ADDR1).Take(6), written.Skip(AT93c46.C46_ADDR2).Take(6));

                foreach (byte spoiled in new[] { AT93c46.C46_ADDR1, AT93c46.C46_ADDR2 })
                {
                    Write(c46, spoiled, (ushort)~written[spoiled]);
                    byte[] rd1 = new byte[12], rd2 = new byte[12], uid = new byte[2], mfrs = new byte[2];
                    ushort times = 1;
                    uint sec = 1;
                    bool good = false;
                    Assert.Equal(1, Card.Answer(DialogResult.OK, () => good = c46.RdC46Code(ref rd1, ref rd2, ref times, ref sec, ref uid, ref mfrs)));
                    Assert.True(good);
                    Assert.Equal(0, times);
                    Assert.Equal(0u, sec);
                    Assert.Equal(new byte[] { 0x34, 0x12 }, uid);
                    Assert.Equal(new byte[] { 0x44, 0xFB }, mfrs);
                    Assert.Equal(written, Words(c46));
                }
            }
        }

        [Fact]
        public void WriteAll_ThenErase_ChangeTheWords()
        {
            using (Card card = new Card())
            {
                AT93c46 c46 = card.Main.at93c46;
                c46._93C46_WriteAll(0x1234);
                Assert.All(Words(c46), w => Assert.Equal(0x1234, w));

                c46._93C46_EnableWrite(true);
                c46._93C46_Erase(5);
                c46._93C46_EnableWrite(false);
                ushort[] words = Words(c46);
                Assert.Equal(0xFFFF, words[5]);
                Assert.Equal(63, words.Count(w => w == 0x1234));
            }
        }

        [Fact]
        public void AutoRcdDateC46_RaisesTheYear_StampsTheSystemTime_OrLeavesTheDate()
        {
            using (Card card = new Card())
            {
                AT93c46 c46 = card.Main.at93c46;
                foreach (uint stored in new uint[] { 3, 5, 6 })
                {
                    byte[] tm = new byte[4];
                    Encrypt.GetTimeBytes(ref tm, stored, 7, 21, 13, 45);
                    Write(c46, 0x2c, (ushort)(tm[0] | (tm[1] << 8)));
                    Write(c46, 0x2d, (ushort)(tm[2] | (tm[3] << 8)));

                    c46.AutoRcdDateC46(5);

                    ushort lo = c46._93C46_Read(0x2c), hi = c46._93C46_Read(0x2d);
                    byte[] back = { (byte)lo, (byte)(lo >> 8), (byte)hi, (byte)(hi >> 8) };
                    uint year = 0, month = 0, day = 0, hour = 0, minute = 0;
                    Encrypt.GetTimeStr(back, ref year, ref month, ref day, ref hour, ref minute);
                    if (stored == 5)
                    {
                        Assert.Equal((uint)DateTime.Now.Year, year);
                        Assert.Equal((uint)DateTime.Now.Month, month);
                    }
                    else
                    {
                        Assert.Equal(stored == 3 ? 4u : 6u, year);
                        Assert.Equal(new uint[] { 7, 21, 13, 45 }, new[] { month, day, hour, minute });
                    }
                }
            }
        }
    }
}
