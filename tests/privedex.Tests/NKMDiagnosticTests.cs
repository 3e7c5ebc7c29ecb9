/*
 * TestForm subclasses the main window so tests can drive it unattended. Questions return a set
 * answer, errors are collected instead of shown, PIN and file dialogs are answered by timers, and
 * rows and colour boxes are read from private fields. NKMDiagnosticTests runs the module
 * diagnostic on button1 against StandIn.Device, optionally with a StandIn.Card card. It checks row
 * texts, colours and NKMTestResults for one device condition per test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace privedex.Tests
{
    /// <summary>
    /// The main window with its questions answered and its errors kept instead of shown.
    /// </summary>
    class TestForm : frmNKM
    {
        /// <summary>
        /// Every question the form asks gets this answer. With the default No the card step is
        /// declined, which is why rows 6 and 11 show the cancellation message when no card is used.
        /// </summary>
        public DialogResult Answer = DialogResult.No;
        /// <summary>
        /// Holds the message of every ReportError call in order; Diagnose requires it to stay
        /// empty.
        /// </summary>
        public readonly List<string> Errors = new List<string>();

        public override DialogResult ReportQuestion(string message, string title, MessageBoxButtons buttons = MessageBoxButtons.YesNo)
        {
            return Answer;
        }

        public override void ReportError(Exception exception, string title = "Ошибка")
        {
            Errors.Add(exception.Message);
        }

        public override void ReportError(string message, string title = "Ошибка")
        {
            Errors.Add(message);
        }

        /// <summary>
        /// Row and Box build designer field names from the index, so Row(8) and Box(8) read
        /// labelInfo8 and stiBox8.
        /// </summary>
        public string Row(int index)
        {
            return this.Field<Label>("labelInfo" + index).Text;
        }

        public Color Box(int index)
        {
            return this.Field<PictureBox>("stiBox" + index).BackColor;
        }

        /// <summary>
        /// Clicks a button and waits until the device operation has ended.
        /// </summary>
        public void Run(string button)
        {
            Show();
            this.Field<Button>(button).PerformClick();
            // The run counts as over only when both hold at once: the status label shows the idle
            // text and the type selector is enabled again. FailedRunFreesTheSelectors relies on
            // this after an error.
            Assert.True(StandIn.WaitFor(() => this.Field<ToolStripStatusLabel>("_status_label").Text == "Устройство сопряжения: Ожидание..."
                && this.Field<ComboBox>("_cb_type").Enabled));
        }

        /// <summary>
        /// Answers the next PIN dialog with the PIN, or cancels it when the PIN is null.
        /// </summary>
        public void AnswerPin(string pin)
        {
            // A Windows Forms Timer ticks on the UI thread, so it keeps polling inside a modal
            // dialog's message loop. It stops itself at the first dialog found, so it answers one
            // dialog only and must be armed before the action that opens it.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                var dialog = Application.OpenForms.OfType<frmGetCardPIN>().FirstOrDefault();
                if (dialog == null)
                    return;
                timer.Stop();
                // The first TextBox is taken as the PIN field, and setting DialogResult on a modal
                // form closes it with that result.
                dialog.Controls.OfType<TextBox>().First().Text = pin ?? "";
                dialog.DialogResult = pin == null ? DialogResult.Cancel : DialogResult.OK;
            };
            timer.Start();
        }

        /// <summary>
        /// Answers the next file dialog (Mono's own) with the path.
        /// </summary>
        public void AnswerFile(string path)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // The dialog is found by its runtime type name alone.
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm");
                if (dialog == null)
                    return;
                timer.Stop();
                // The file-name box is the ComboBox whose text shows no filter pattern. Pressing
                // whichever of Save or Open exists lets one helper serve both kinds of dialog.
                dialog.Controls.OfType<ComboBox>().First(c => !c.Text.Contains("(*.")).Text = path;
                dialog.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            };
            timer.Start();
        }

        public NKMTestResults Results
        {
            // Returns the NKMTestResults the form filled during the run.
            get { return this.Field<NKMTestResults>("_nkm_results"); }
        }
    }

    public class NKMDiagnosticTests
    {
        private static TestForm Diagnose(string arguments, string card = null)
        {
            // The device scope is opened before the form, and the card scope only when card is
            // given. A using block over null disposes nothing, which keeps the card optional.
            using (StandIn.Device(arguments))
            using (card == null ? null : StandIn.Card(card))
            {
                var form = new TestForm();
                if (card != null)
                {
                    // With a card, the question is answered Yes so the form goes on to the card
                    // step, and its PIN dialog gets 1234.
                    form.Answer = DialogResult.Yes;
                    form.AnswerPin("1234");
                }
                form.Run("button1");
                // Diagnose demands an error-free run, so a test expecting an error calls Run
                // itself, as FailedRunFreesTheSelectors does.
                Assert.Empty(form.Errors);
                return form;
            }
        }

        [Fact]
        public void GoodModule()
        {
            using (var form = Diagnose(""))
            {
                // Rows 1 to 6 in order. Row 4 holds two serial numbers joined by a hyphen, and row
                // 6 shows cancellation because no card was used and the question was answered No.
                Assert.Equal(new[] { "Норма", "Норма", "Норма", "HWG0000000000017-NKM0000000000042", "Норма", "Операция отменена!" },
                    Enumerable.Range(1, 6).Select(form.Row));
                Assert.Equal(Color.Lime, form.Box(1));
                Assert.Equal("Операция отменена!", form.Row(11));
                Assert.Equal("Норма", form.Row(12));
                var r = form.Results;
                Assert.Equal("0000000000000000", r.InterfaceDeviceSerialNumber);
                // The joined pair from row 4 is stored whole as SerialNumber, while the interface
                // device number comes out as all zeros here.
                Assert.Equal("HWG0000000000017-NKM0000000000042", r.SerialNumber);
                Assert.Equal(new[] { "Норма", "Норма", "Норма", "Норма", "Норма", "Норма", "Норма" },
                    new[] { r.HardwareResult, r.HWNavigationModule, r.HWCryptoModule, r.HWAccelerometer, r.HWClock, r.HWNCM, r.HWStorage });
                // On a good module, vehicle activation is the only init state not reported as
                // normal.
                Assert.Equal(new[] { "Норма", "Норма", "Норма", "Не активирован", "Норма" },
                    new[] { r.InitState_Init, r.InitState_Certs, r.InitState_ModuleActivation, r.InitState_VehicleActivation, r.InitState_Blocked });
                Assert.Equal("Норма", r.CertificatesResult);
                Assert.Equal("Норма", r.BatteryResult);
                Assert.Equal("Операция отменена!", r.CardAuthentication);
                // After a clean run LastException is the empty string, not null.
                Assert.Equal("", r.LastException);
            }
        }

        [Fact]
        public void ModuleNotInitialized()
        {
            // With --init 0 the uninitialized state shows up in several rows: row 2 in red, a
            // warning in row 3, the same text in row 4 in place of the serial, and row 6 saying
            // the operation cannot run.
            using (var form = Diagnose("--init 0"))
            {
                Assert.Equal("НКМ не Инициализирован", form.Row(2));
                Assert.Equal(Color.Red, form.Box(2));
                Assert.Equal("Предупреждение! НКМ не АКТИВИРОВАН!", form.Row(3));
                Assert.Equal("НКМ не Инициализирован", form.Row(4));
                Assert.Equal("Выполнение операции невозможно", form.Row(6));
                Assert.Equal("Не инициализирован", form.Results.InitState_Init);
            }
        }

        [Fact]
        public void FlashFault()
        {
            using (var form = Diagnose("--fault flash"))
            {
                Assert.Equal("Неисправность флешь-памяти", form.Row(12));
                Assert.Equal(Color.Red, form.Box(12));
                Assert.Equal("Неисправность флешь-памяти", form.Results.HWStorage);
                // Besides row 12, the fault is kept in LastException, whose text includes the
                // failed exchange '57'=R:6F.
                Assert.Contains("'57'=R:6F", form.Results.LastException);
            }
        }

        [Fact]
        public void HardwareBitMissing()
        {
            // With --hw 1D only the crypto module is reported as failed while navigation stays
            // normal, and row 1 sums this up as a hardware failure in red.
            using (var form = Diagnose("--hw 1D"))
            {
                Assert.Equal("Сбой оборудования", form.Row(1));
                Assert.Equal(Color.Red, form.Box(1));
                Assert.Equal("Сбой", form.Results.HWCryptoModule);
                Assert.Equal("Норма", form.Results.HWNavigationModule);
            }
        }

        [Fact]
        public void CryptoFailureOfAnEarlierStepMarksTheHardwareRow()
        {
            // An activation fault from an earlier step is still recorded against the crypto
            // module, and it turns row 1 red.
            using (var form = Diagnose("--fault activation"))
            {
                Assert.Equal("Сбой оборудования", form.Row(1));
                Assert.Equal(Color.Red, form.Box(1));
                Assert.Equal("Неисправность КС", form.Results.HWCryptoModule);
            }
        }

        [Fact]
        public void ClockNotRead()
        {
            using (var form = Diagnose("--fault datetime"))
            {
                // An unreadable clock gives a yellow warning, not red. The double space in the
                // expected text is part of the form's message, and BatteryResult carries the same
                // text.
                Assert.Equal("Ошибка чтения данных  с НКМ: RC=6F", form.Row(5));
                Assert.Equal(Color.Yellow, form.Box(5));
                Assert.Equal(form.Row(5), form.Results.BatteryResult);
            }
        }

        [Fact]
        public void FailedRunFreesTheSelectors()
        {
            // Run still returns after the failure because the selectors are enabled again, and
            // exactly one error is reported.
            using (StandIn.Device("--fault status"))
            using (var form = new TestForm())
            {
                form.Run("button1");
                Assert.Equal("301-Отказ комплектующих элементов РНПАК", Assert.Single(form.Errors));
            }
        }

        [Fact]
        public void ClockTenMinutesOff()
        {
            // A clock ten minutes off is blamed on the backup battery or the crystal, in yellow,
            // with the text copied to BatteryResult as for an unreadable clock.
            using (var form = Diagnose("--clock-offset -10"))
            {
                Assert.Equal("Неисправность батареи резервного питания или кварца 32768", form.Row(5));
                Assert.Equal(Color.Yellow, form.Box(5));
                Assert.Equal(form.Row(5), form.Results.BatteryResult);
            }
        }
    
        [Fact]
        public void CardInteractionWithAValidCard()
        {
            // An empty card argument gives the default card. With Yes and PIN 1234 the card step
            // succeeds, so rows 6 and 11 and CardAuthentication all report normal.
            using (var form = Diagnose("", ""))
            {
                Assert.Equal("Норма", form.Row(6));
                Assert.Equal(Color.Lime, form.Box(6));
                Assert.Equal("Норма", form.Row(11));
                Assert.Equal("Норма", form.Results.CardAuthentication);
            }
        }

        [Fact]
        public void CardRefusedByCheckCard()
        {
            // A card that fails the module's check gives a yellow warning in row 6 pointing to the
            // card diagnostic, and the run still reports no errors.
            using (var form = Diagnose("", "--broken-chain"))
            {
                Assert.Equal("Ошибка проверки карты! Выполните диагностику карты", form.Row(6));
                Assert.Equal(Color.Yellow, form.Box(6));
            }
        }
    }
}
