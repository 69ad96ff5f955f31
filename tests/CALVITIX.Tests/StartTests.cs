using symetor;
using Xunit;

namespace CALVITIX.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainForm_FindsTheCardAndSendsPackedFrames()
        {
            using (Card card = new Card())
            {
                Assert.Equal(0xE000u, card.Main.hxComm.hxio_address);
                Assert.Equal(0xE000 + 136, card.Main.hxComm.hxio_reg_address);

                Card.Clear();
                card.Main.command_send(0xBC, 0x8006, 0x12345678);
                card.Main.hxComm.WaitCom(100);
                Assert.True(Card.Pump(() => Card.Frames().Length > 0));
                Assert.Equal(new[] { "BC 06 80 78 56 34 12 56" }, Card.Frames());
            }
        }
    }
}
