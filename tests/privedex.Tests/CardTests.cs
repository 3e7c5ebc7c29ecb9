using System;
using System.Text;
using QuanoVex;
using SmartCard.PCSC.Native;
using Xunit;

namespace privedex.Tests
{
    public class CardTests
    {
        private static NKMCard Find(TestForm form)
        {
            var manager = new PCSCReadersManager();
            return SmartCardHelper.FindCard(form, ref manager, form, 0, false, "", false);
        }

        [Fact]
        public void FindsTheCardAndReadsItWithThePin()
        {
            using (StandIn.Card())
            using (var form = new TestForm())
            {
                var card = Find(form);
                Assert.NotNull(card);
                Assert.Equal(1, card.CardType);
                Assert.True(SmartCardHelper.GetIsCardValid(card.Card, ref card, 0, false, () => "1234"));
                Assert.Equal("RUD0000012345000", card.EF_Identification[1, 16].ToString(Encoding.ASCII));
                Assert.True(card.ValidTo > DateTime.Now);
                Assert.Equal(13780, card.DriverActivityData.Length);
                Assert.Equal("CN=Card CA, O=Tachograph Test CA, C=RU", card.CACertificate.Subject);
                card.Disconnect();
            }
        }

        [Fact]
        public void WrongPinIsRefusedWithTheTriesLeft()
        {
            using (StandIn.Card())
            using (var form = new TestForm())
            {
                form.Show();
                var card = Find(form);
                Assert.False(SmartCardHelper.GetIsCardValid(card.Card, ref card, 0, false, () => "9999"));
                var manager = new PCSCReadersManager();
                Assert.Null(SmartCardHelper.FindCard(form, ref manager, form, 0, true, "9999", false));
                Assert.True(StandIn.WaitFor(() => form.Errors.Count > 0, 5));
                Assert.Contains("Неверный ПИН-код. Осталось попыток: 1", form.Errors[0]);
            }
        }

        [Fact]
        public void NoCardGivesNull()
        {
            using (var form = new TestForm())
                Assert.Null(Find(form));
        }
    }
}
