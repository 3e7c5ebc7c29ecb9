using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using QuanoVex;
using privedex.Properties;

namespace privedex
{
    public partial class frmNKM : Form
    {
        private static readonly int[] Speeds = { 9600, 19200, 38400, 57600, 115200, 230400, 460800, 921600 };

        private NKMTestResults _nkm_results;
        private CardTestResults _card_results;
        private List<Coord> _coords = new List<Coord>();
        private Coord _nav_true_value = new Coord();
        private volatile bool _nav_test_started;
        private NKMDeviceSTMF103 _device;

        public frmNKM()
        {
            InitializeComponent();
            _cb_speed.Items.AddRange(Speeds.Union(new[] { Settings.Default.DeviceSpeed }).OrderBy(s => s).Cast<object>().ToArray());
            _cb_speed.SelectedItem = Settings.Default.DeviceSpeed;
            _cb_type.SelectedIndex = 0;
            numTrueH.Value = Settings.Default.UserHeight;
            numTrueB.Value = Settings.Default.UserLatitude;
            numTrueL.Value = Settings.Default.UserLongitude;
            numCount.Value = Settings.Default.UserMesureCount;
            FormClosing += OnForm_Closing;
        }

        private void OnForm_Closing(object sender, FormClosingEventArgs e)
        {
            _nav_test_started = false;
            Settings.Default.UserHeight = numTrueH.Value;
            Settings.Default.UserLatitude = numTrueB.Value;
            Settings.Default.UserLongitude = numTrueL.Value;
            Settings.Default.UserMesureCount = numCount.Value;
            Settings.Default.Save();
            if (_device != null)
                _device.Close();
        }

        /// <summary>
        /// The device on Settings.DevicePort while ManualDeviceSetup is set, else the first that
        /// answers; null when none does. A closed device takes the selected interface and speed.
        /// </summary>
        private NKMDeviceSTMF103 SelectedDevice
        {
            get
            {
                if (_device == null)
                    _device = Settings.Default.ManualDeviceSetup
                        ? new NKMDeviceSTMF103(Settings.Default.DevicePort, (int)_cb_speed.SelectedItem)
                        : NKMDeviceSTMF103.GetDeviceList().FirstOrDefault();
                if (_device != null && !_device.IsOpen)
                {
                    _device.Mode = NKMDeviceOpenMode.Target;
                    _device.InterfaceType = (NKMCommunicationType)Enum.Parse(typeof(NKMCommunicationType), _cb_type.Text);
                    _device.Bitrate = (int)_cb_speed.SelectedItem;
                }
                return _device;
            }
        }

        /// <summary>
        /// Runs the operation on a worker thread with the device opened (and powered up) and the
        /// splash shown; an exception is reported, and the device is closed at the end. completed
        /// runs last on the UI thread, also when no device is found.
        /// </summary>
        private void PerformDeviceOperation(Action<NKMDeviceSTMF103, DeviceOperartionSplash> operation, bool open_device, bool power_up, Action completed)
        {
            var device = SelectedDevice;
            if (device == null)
            {
                ReportError("Устройство сопряжения не найдено.", "Ошибка");
                if (completed != null)
                    completed();
                return;
            }
            var splash = new DeviceOperartionSplash(this);
            splash.Show(this);
            _status_label.Text = "Устройство сопряжения: Выполнение операции...";
            var thread = new Thread(() =>
            {
                try
                {
                    if (open_device)
                        device.Open(power_up);
                    operation(device, splash);
                }
                catch (Exception ex)
                {
                    BeginInvoke((Action)(() => ReportError(ex, "Ошибка")));
                }
                finally
                {
                    device.Close();
                    BeginInvoke((Action)(() =>
                    {
                        // Disposed, not closed: a Close while another dialog is modal is ignored.
                        splash.Dispose();
                        _status_label.Text = "Устройство сопряжения: Ожидание...";
                        if (completed != null)
                            completed();
                    }));
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Sends a module command, opening and powering the device first when it is closed.
        /// </summary>
        private NKMCommand ExecuteCommand(NKMDeviceSTMF103 device, NKMCommandType type, CByte data)
        {
            if (!device.IsOpen)
                device.Open(true);
            return device.ExecuteCommand(type, data);
        }

        /// <summary>
        /// Throws when the card would fail the card diagnostic: outside its validity, or its
        /// certificate not issued by the CA certificate of the card.
        /// </summary>
        private void CheckCard(NKMCard card)
        {
            string error = GetValidityError(card) ?? (IsIssuedBy(card.Certificate, card.CACertificate) ? null : "Цепочка сертификатов карты нарушена");
            if (error != null)
                throw new NORBELIOCardException(error);
        }

        private static string GetValidityError(NKMCard card)
        {
            if (DateTime.UtcNow < card.ValidFrom)
                return "Срок действия карты не наступил";
            if (DateTime.UtcNow > card.ValidTo)
                return "Срок действия карты истёк";
            return null;
        }

        /// <summary>
        /// Whether the CA certificate signed the certificate: the issuer names match and the
        /// signature over the certificate's TBS part verifies with the CA's key.
        /// </summary>
        private static bool IsIssuedBy(X509Certificate2 certificate, X509Certificate2 ca)
        {
            if (certificate == null || ca == null || certificate.Issuer != ca.Subject)
                return false;
            var parts = BERObject.Parse(certificate.RawData).Children;
            CByte signature = parts[2].Data;
            HashAlgorithmName hash;
            switch (certificate.SignatureAlgorithm.Value)
            {
                case "1.2.840.113549.1.1.5": hash = HashAlgorithmName.SHA1; break;
                case "1.2.840.113549.1.1.11": hash = HashAlgorithmName.SHA256; break;
                case "1.2.840.113549.1.1.12": hash = HashAlgorithmName.SHA384; break;
                case "1.2.840.113549.1.1.13": hash = HashAlgorithmName.SHA512; break;
                default: return false;
            }
            using (var rsa = ca.GetRSAPublicKey())
                // The BIT STRING's first byte counts unused bits; the signature follows it.
                return rsa != null && rsa.VerifyData(parts[0].RawValue, signature[1, signature.Length - 1], hash, RSASignaturePadding.Pkcs1);
        }

        /// <summary>
        /// Builds the card insertion record (VuCardIWRecord) that INSERT_CARD carries: holder
        /// name (72 bytes), full card number (type, member state, 16-byte number), expiry date,
        /// insertion time, odometer at insertion, slot, withdrawal time, odometer at withdrawal,
        /// previous vehicle (19 bytes) and the manual input flag. What the card does not give is
        /// FF ("no value"). insert_indicator is the slot byte that later card commands start with.
        /// </summary>
        private CByte BuildvuCardIWRecord(NKMCard card, string pin, out CByte insert_indicator, bool co_driver_slot)
        {
            byte slot = (byte)(co_driver_slot ? 1 : 0);
            insert_indicator = new CByte(slot);
            double insertion = (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
            return GetHolderName(card, pin)
                + new CByte(card.CardType, card.EF_Identification[0]) + card.EF_Identification[1, 16]
                + card.EF_Identification[61, 4]
                + new CByte((byte)((uint)insertion >> 24), (byte)((uint)insertion >> 16), (byte)((uint)insertion >> 8), (byte)insertion)
                + new CByte(3, 0xFF)
                + new CByte(slot)
                + new CByte(4, 0xFF)
                + new CByte(3, 0xFF)
                + new CByte(19, 0xFF)
                + new CByte(0);
        }

        /// <summary>
        /// The holder's surname and first names from EF 0520: after the card identification (65
        /// bytes) for a driver card, after the workshop or control body name and address for a
        /// workshop or control card. A company card has none.
        /// </summary>
        private static CByte GetHolderName(NKMCard card, string pin)
        {
            int offset = card.CardType == 1 ? 65 : card.CardType == 2 || card.CardType == 3 ? 137 : 0;
            if (offset == 0)
                return new CByte(72, 0xFF);
            card.Card.SelectEF("0520");
            try
            {
                return card.Card.BinaryRead(offset, 72);
            }
            catch
            {
                card.Card.Verify(pin);
                return card.Card.BinaryRead(offset, 72);
            }
        }

        private void OnTestPage_Changing(object sender, EventArgs e)
        {
            if (_nav_test_started && tabControl1.SelectedTab != tabTestNP)
                tabControl1.SelectedTab = tabTestNP;
        }

        private void OnButton_ShowReport_Click(object sender, EventArgs e)
        {
            // Dated as the PDF export dates them; with no diagnostic yet, the results are empty.
            ReportViewer viewer;
            if ((string)((Control)sender).Tag == "0")
            {
                _nkm_results = _nkm_results ?? new NKMTestResults();
                _nkm_results.ReportDate = DateTime.Now;
                viewer = new ReportViewer(new NKMDiagnoseRpt(), new List<NKMTestResults> { _nkm_results }) { Text = "Отчет - Результаты диагностики модуля НКМ" };
            }
            else
            {
                _card_results = _card_results ?? new CardTestResults();
                _card_results.ReportDate = DateTime.Now;
                viewer = new ReportViewer(new CardDiagnoseRpt(), new List<CardTestResults> { _card_results }) { Text = "Отчет - Результаты диагностики карты" };
            }
            using (viewer)
                viewer.ShowDialog(this);
        }
    }
}
