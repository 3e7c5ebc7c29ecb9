/*
 * Lays out a diagnostic report in code. Each subclass passes a title and a table of field rows.
 * InitializeRows adds a title label to the first detail band, then a caption label and a value
 * label for each row, stacking them downward and sizing the band to fit. Each row is a field name,
 * a caption and an optional format.
 */
using System.Drawing;
using System.Linq;
using DevExpress.XtraReports.UI;

namespace privedex
{
    /// <summary>
    /// A diagnostic report: a title, then one row for each result field, its caption beside a
    /// "$[Field]$" label that ReportData binds to the field. A Tag gives the field's format.
    /// </summary>
    public abstract class DiagnoseRpt : ReportData
    {
        private const float RowHeight = 23F;

        protected void InitializeRows(string title, string[][] rows)
        {
            // First throws InvalidOperationException when the report has no detail band.
            var detail = Bands.Cast<Band>().OfType<DetailBand>().First();
            var header = new XRLabel
            {
                Name = "titleLabel",
                Text = title,
                Font = new Font("DejaVu Sans", 12F, FontStyle.Bold),
                LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F),
                SizeF = new SizeF(627F, 30F)
            };
            detail.Controls.Add(header);
            // Rows start 10 units below the 30-high title.
            float y = 40F;
            foreach (var row in rows)
            {
                // The LastException row is four rows tall, at 92; every other row is 23.
                float height = row[0] == "LastException" ? RowHeight * 4 : RowHeight;
                // The caption sits on the left and is 260 wide. The value label starts at 260 and
                // is 367 wide, so it ends at 627, like the title.
                detail.Controls.Add(new XRLabel
                {
                    Name = row[0] + "Caption",
                    Text = row[1],
                    LocationFloat = new DevExpress.Utils.PointFloat(0F, y),
                    Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F),
                    SizeF = new SizeF(260F, height)
                });
                // Control names come from the field name, so each row's field gives a pair of
                // names ending in Caption and Label.
                detail.Controls.Add(new XRLabel
                {
                    Name = row[0] + "Label",
                    Text = "$[" + row[0] + "]$",
                    Tag = row.Length > 2 ? row[2] : null,
                    LocationFloat = new DevExpress.Utils.PointFloat(260F, y),
                    Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F),
                    SizeF = new SizeF(367F, height)
                });
                y += height;
            }
            // In the card report, 13 rows of 23 give y = 40 + 299 = 339, so the band is 349 high.
            // In the NKM report, 26 plain rows plus LastException give 40 + 598 + 92 = 730, so the
            // band is 740 high.
            detail.HeightF = y + 10F;
        }
    }

    /// <summary>
    /// Report of an NKM diagnostic, over NKMTestResults.
    /// </summary>
    public class NKMDiagnoseRpt : DiagnoseRpt
    {
        public NKMDiagnoseRpt()
        {
            // Only ReportDate has a format here, and LastException is the one taller row.
            InitializeRows("Результаты диагностики модуля НКМ", new[]
            {
                new[] { "ReportDate", "Дата отчёта", "{0:dd.MM.yyyy HH:mm}" },
                new[] { "FIO", "Ф.И.О." },
                new[] { "InterfaceDeviceSerialNumber", "Серийный номер устройства сопряжения" },
                new[] { "SWVersion", "Версия ПО" },
                new[] { "TachographModel", "Модель тахографа" },
                new[] { "TachographSerialNumber", "Серийный номер тахографа" },
                new[] { "LifeCycle", "Жизненный цикл" },
                new[] { "ExtSigns", "Внешние признаки" },
                new[] { "SerialNumber", "Серийный номер НКМ" },
                new[] { "HardwareResult", "Готовность оборудования" },
                new[] { "HWNavigationModule", "Навигационный модуль" },
                new[] { "HWNavigationModuleTest", "Проверка приемника" },
                new[] { "HWCryptoModule", "Криптографический модуль" },
                new[] { "HWAccelerometer", "Акселерометр" },
                new[] { "HWClock", "Часы" },
                new[] { "HWNCM", "Микроконтроллер" },
                new[] { "HWStorage", "Архив НКМ" },
                new[] { "InitializationResult", "Статус инициализации" },
                new[] { "InitState_Init", "Инициализация" },
                new[] { "InitState_Certs", "Сертификаты загружены" },
                new[] { "InitState_ModuleActivation", "Активация модуля" },
                new[] { "InitState_VehicleActivation", "Активация в ТС" },
                new[] { "InitState_Blocked", "Блокировка" },
                new[] { "CertificatesResult", "Статус сертификатов" },
                new[] { "BatteryResult", "Состояние батареи питания" },
                new[] { "CardAuthentication", "Статус взаимодействия с картой" },
                new[] { "LastException", "Ошибки" },
            });
        }
    }

    /// <summary>
    /// Report of a card diagnostic, over CardTestResults.
    /// </summary>
    public class CardDiagnoseRpt : DiagnoseRpt
    {
        public CardDiagnoseRpt()
        {
            // Three rows carry a format: ReportDate with hours and minutes, and ValidFrom and
            // ValidTo with the date alone.
            InitializeRows("Результаты диагностики карты тахографа", new[]
            {
                new[] { "ReportDate", "Дата отчёта", "{0:dd.MM.yyyy HH:mm}" },
                new[] { "SerialNumber", "Номер карты" },
                new[] { "CardType", "Тип карты" },
                new[] { "CardTypeResult", "Проверка типа карты" },
                new[] { "ValidFrom", "Действительна с", "{0:dd.MM.yyyy}" },
                new[] { "ValidTo", "Действительна по", "{0:dd.MM.yyyy}" },
                new[] { "Validity", "Срок действия" },
                new[] { "RootCertificate", "Сертификат УЦ" },
                new[] { "RootCertificateSN", "Серийный номер сертификата УЦ" },
                new[] { "CardCertificate", "Сертификат карты" },
                new[] { "CardCertificateSN", "Серийный номер сертификата карты" },
                new[] { "FileStructure", "Структура файлов" },
                new[] { "DriverActivityData", "Данные о деятельности водителя" },
            });
        }
    }
}
