using System.Linq;
using System.Windows.Forms;
using symetor;
using Xunit;

namespace CALVITIX.Tests
{
    public class LicenceTests
    {
        private const string AllowC46 = "9A 06 80 00 A5 46 00 0B";
        private const string BanC46 = "9A 06 80 00 A5 47 00 0C";
        private const string BanNC = "9A 06 80 00 A5 57 00 1C";

        [Fact]
        public void Start_WithTheErasedCard_IsExpiredAndBansTheNC()
        {
            using (Card card = new Card())
            {
                Assert.Equal(2, Encrypt.ExpireStatus_HW);
                Assert.Equal(new[] { AllowC46, BanC46, BanNC }, Card.Frames());
                Assert.Equal("65535", card.Main.getdat());

                using (Register register = new Register())
                {
                    Card.Call(register, "Register_Load");
                    Assert.StartsWith("Expire:", Card.Get<Label>(register, "剩余时间").Text);
                }
            }
        }

        [Fact]
        public void ProceeNewCode_RefusesAWrongCounterAndAWrongCode_AndLeavesTheEepromAsItWas()
        {
            using (Card card = new Card())
            {
                AT93c46 c46 = card.Main.at93c46;
                ushort[] before = Enumerable.Range(0, 64).Select(i => c46._93C46_Read((byte)i)).ToArray();

                foreach (byte[] dat in new[] { new byte[] { 0x00, 0x00 }, new byte[] { 0xFF, 0xFF } })
                {
                    Card.Clear();
                    Assert.Equal(1, Card.Answer(DialogResult.OK, () => card.Main.ProceeNewCode(new byte[10], dat)));
                    Assert.Equal(new[] { AllowC46, BanC46 }, Card.Frames());
                    Assert.Equal(before, Enumerable.Range(0, 64).Select(i => c46._93C46_Read((byte)i)).ToArray());
                }
            }
        }
    }
}
