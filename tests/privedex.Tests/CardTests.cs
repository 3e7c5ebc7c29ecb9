/*
 * Exercises SmartCardHelper and the PC/SC card classes directly, without the diagnostic page. The
 * tests cover finding a card, checking it with a PIN, refusing a wrong PIN, reconnecting and the
 * case with no card. The TestForm is passed twice to FindCard, and errors raised during the search
 * end up in its Errors list.
 */
using System;
using System.Text;
using SmartCard.PCSC;
using SmartCard.PCSC.Native;
using Xunit;

namespace privedex.Tests
{
    public class CardTests
    {
        /// <summary>
        /// Each call builds a fresh PCSCReadersManager. Here the fifth and sixth arguments are
        /// false and empty; WrongPinIsRefusedWithTheTriesLeft passes true with a PIN instead, and
        /// that makes FindCard refuse the card.
        /// </summary>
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
                // GetIsCardValid takes the PIN through a callback; the reads below are made once
                // it has accepted the right PIN.
                Assert.True(SmartCardHelper.GetIsCardValid(card.Card, ref card, 0, false, () => "1234"));
                // The indexer takes a start and a count, so this is the 16 bytes from index 1,
                // read as ASCII.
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
                // After two wrong tries, FindCard returns null and reports that one attempt is
                // left. The wait allows for the report reaching Errors after the call returns.
                Assert.Null(SmartCardHelper.FindCard(form, ref manager, form, 0, true, "9999", false));
                Assert.True(StandIn.WaitFor(() => form.Errors.Count > 0, 5));
                Assert.Contains("Неверный ПИН-код. Осталось попыток: 1", form.Errors[0]);
            }
        }

        [Fact]
        public void DisconnectKeepsTheCardAsAskedAndReleasingTheHandleDisconnects()
        {
            using (StandIn.Card())
            using (var form = new TestForm())
            {
                var card = (PCSCCard)Find(form).Card;
                card.Verify("1234");
                // LEAVE_CARD leaves the card in place, so Connect can reopen it in exclusive T=0
                // mode and read EF 0520 without searching again.
                card.Disconnect(SCARDDISPOSITION.LEAVE_CARD);
                card.Connect(SCARDSHAREMODE.SHARE_EXCLUSIVE, SCARDPROTOCOL.PROTOCOL_T0);
                card.SelectTachograph();
                card.SelectEF("0520");
                Assert.Equal(65, card.BinaryRead(0, 65).Length);

                // An answer longer than two short ones.
                card.SelectEF("0504");
                // A short ISO 7816 answer is capped at 256 bytes, yet all 1000 bytes must come
                // back in a single Data.
                Assert.Equal(1000, card.RunCommandExtended(0x00, 0xB0, 0, 0, 0, 1000, null).Data.Length);

                // Disposing the underlying handle must release the card, otherwise the second Find
                // could not reach it.
                card.Card.Dispose();
                var again = Find(form);
                Assert.NotNull(again);
                again.Disconnect();
            }
        }

        [Fact]
        public void NoCardGivesNull()
        {
            // Without a StandIn.Card scope no card is present, and FindCard returns null rather
            // than throwing.
            using (var form = new TestForm())
                Assert.Null(Find(form));
        }
    }
}
