/*
 * Drives the card diagnostic page of the main window with a card from StandIn.Card. It then checks
 * the result rows, their colour boxes and the CardTestResults object the form fills. The tests
 * differ only in the card arguments and the PIN answered.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace privedex.Tests
{
    public class CardDiagnosticTests
    {
        /// <summary>
        /// The PIN answer is armed before the click so that its timer is already polling when the
        /// dialog opens. Page index 1 is the card page, and the wait for button6 to be enabled
        /// marks the end of the run. The form is returned after the card scope closes, so callers
        /// only read what was already collected.
        /// </summary>
        private static TestForm Diagnose(string card, string pin = "1234")
        {
            using (StandIn.Card(card))
            {
                var form = new TestForm();
                form.Show();
                form.AnswerPin(pin);
                form.Field<TabControl>("tabControl1").SelectedIndex = 1;
                form.Field<Button>("button6").PerformClick();
                Assert.True(StandIn.WaitFor(() => form.Field<Button>("button6").Enabled));
                return form;
            }
        }

        [Fact]
        public void ValidCard()
        {
            using (var form = Diagnose("--type 2"))
            {
                Assert.Equal("Карта мастерской", form.Row(7));
                Assert.StartsWith("Действительна до ", form.Row(8));
                Assert.Equal("Норма", form.Row(9));
                Assert.Equal("Норма", form.Row(10));
                // On a valid card, rows 7 to 10 all turn Lime together.
                foreach (var box in new[] { 7, 8, 9, 10 })
                    Assert.Equal(Color.Lime, form.Box(box));
                var r = form.Field<CardTestResults>("_card_results");
                Assert.Equal("RUD0000012345000", r.SerialNumber);
                Assert.Equal("Норма", r.CardTypeResult);
                Assert.Equal("CN=Card CA, O=Tachograph Test CA, C=RU", r.RootCertificate);
                Assert.Equal("0200", r.CardCertificateSN);
                // This is 496 long, unlike the 13780 that CardTests reads from the card given by
                // StandIn.Card with no arguments.
                Assert.Equal(496, r.DriverActivityData.Length);
            }
        }

        [Fact]
        public void ExpiredCard()
        {
            // The validity window ends in 2024, before the present date, so row 8 reports expiry
            // in red and ValidTo still holds the card's end date.
            using (var form = Diagnose("--valid-from 2019-01-01 --valid-to 2024-01-01"))
            {
                Assert.Equal("Срок действия карты истёк", form.Row(8));
                Assert.Equal(Color.Red, form.Box(8));
                Assert.Equal(new DateTime(2024, 1, 1), form.Field<CardTestResults>("_card_results").ValidTo);
            }
        }

        [Fact]
        public void WrongPin()
        {
            // An empty argument gives the default card. The wrong PIN 0000 stops the reading: row
            // 8 says the card was not read and box 10 turns red, while row 7 still names the card
            // type.
            using (var form = Diagnose("", "0000"))
            {
                Assert.Equal("Карта водителя", form.Row(7));
                Assert.Equal("Карта не прочитана: неверный ПИН-код или ошибка чтения", form.Row(8));
                Assert.Equal(Color.Red, form.Box(10));
            }
        }

        [Fact]
        public void CancelledPin()
        {
            // A null PIN makes AnswerPin cancel the dialog, and the cancellation message lands in
            // row 7.
            using (var form = Diagnose("", null))
                Assert.Equal("Операция отменена!", form.Row(7));
        }
    }
}
