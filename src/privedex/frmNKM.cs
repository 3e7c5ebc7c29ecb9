/*
 * Runs a full diagnostic of an NKM module reached through an interface device, showing each
 * verdict as a label and a colored box on the form and copying the same text into a fresh
 * NKMTestResults record. All the work sits in a delegate handed to PerformDeviceOperation, which
 * supplies the device and later receives the done callback that unlocks the two selectors. Screen
 * updates go through SetPropertyValueSafe, and operator answers come back through
 * GetPropertyValueSafe. The steps run in a fixed order: module serial, microcontroller and flash
 * checks, the status request that every later step depends on, certificates, serial number, clock,
 * a navigation poll, and finally a mutual authentication between the module and a tachograph card.
 * Flags decoded from the status response gate the later steps, and a refused status request ends
 * the whole run.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using QuanoVex;
using System.Globalization;

namespace privedex
{
    public partial class frmNKM : Form
    {
       /// <summary>
       /// Starts one diagnostic run. Each row on the form is a labelInfo/stiBox pair. Row 1 gets
       /// the hardware verdict, 2 initialization, 3 certificates, 4 serial number, 5 clock and
       /// backup battery, 6 card authentication, 11 the navigation receiver test and 12 flash
       /// storage.
       /// </summary>
       void OnButton_StartNCMDiagnostic(object sender, EventArgs e)
       {

           // Every row is reset to "..." with a transparent box first. A row the run never
           // reaches, for example after the status request throws, then does not keep the previous
           // run's verdict.
           labelInfo1.Text = "...";
           stiBox1.BackColor = Color.Transparent;

           labelInfo2.Text = "...";
           stiBox2.BackColor = Color.Transparent; 

           labelInfo3.Text = "...";
           stiBox3.BackColor = Color.Transparent;

           labelInfo4.Text = "...";
           stiBox4.BackColor = Color.Transparent;

           labelInfo5.Text = "...";
           stiBox5.BackColor = Color.Transparent;

           labelInfo6.Text = "...";
           stiBox6.BackColor = Color.Transparent;

           labelInfo11.Text = "...";
           stiBox11.BackColor = Color.Transparent;

           labelInfo12.Text = "...";
           stiBox12.BackColor = Color.Transparent;

           // The selectors stay locked until done runs. It is the operation's completed
           // callback, so it runs once after every exit, a thrown error included.
           _cb_type.Enabled = false;
           _cb_speed.Enabled = false;

           // done only re-enables the two selectors. It is passed as the last argument to
           // PerformDeviceOperation and does not touch the results record.
           Action done = () =>
           {
               _cb_type.Enabled = true;
               _cb_speed.Enabled = true;
           };
           
            // The delegate receives the device and a splash value it never uses. Each return
            // inside it only leaves this delegate, which skips every later step.
            PerformDeviceOperation(
            	(device, splash) => 
            	{
            		// A new record is made for each run, so no verdict carries over. LastException
            		// starts as an empty string because later steps append to it with +=.
            		// HWCryptoModule and HWNCM stay null unless an early step fills them, and the
            		// status step relies on that.
            		_nkm_results = new NKMTestResults();
            		_nkm_results.LastException = "";
            		_nkm_results.InterfaceDeviceSerialNumber = device.SerialNumber;
            		
                    // After the status request, activationResult holds that response's data. The
                    // card step reads its byte 0 flags from here, because command is reassigned
                    // many times in between.
                    CByte activationResult = 0;

                    // Called with only a response-code check. Offset 90 holds the module serial
                    // as 16 ASCII bytes.
                    NKMCommand command = ExecuteCommand(device, NKMCommandType.ACTIVATION_DATA_NKM, 0);
                    // This request and the STATUS, ACTIVATION_DATA_NKM and GET_DATETIME requests
                    // below are not inside a try, so an exception from any of them ends the run. A
                    // non-zero code here stores the crypto fault text, and the status step then
                    // keeps it instead of reading bit 2 of its own response.
                    if (command.ResponceCode == 0)
                    {
                        _nkm_results.SerialNumber = command.ResponceData[90, 16].ToString(Encoding.ASCII);
                    }
                    else
                    {
                        _nkm_results.HWCryptoModule = "Неисправность КС";
                    }
                    
                    // The seconds count since 1970-01-01 is taken from local DateTime.Now, not
                    // UTC, so it includes the PC's time zone offset.
                    double secs = (DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds;
                    // The four bytes of the truncated seconds count are written as hex, low byte
                    // first, and then "01" is appended. Example: secs = 0x65F4A3B2 gives "B2" "A3"
                    // "F4" "65" + "01" = "B2A3F46501". Each (byte) cast keeps only the low 8 bits
                    // of its shifted value.
                    CByte requestData = string.Format("{3:X2}{2:X2}{1:X2}{0:X2}{4}",
                        (byte)((int)secs >> 24),
                        (byte)((int)secs >> 16),
                        (byte)((int)secs >> 8),
                        (byte)((int)secs),
                        "01");
                    
                    // Проверим доступ к МК FLASH
                    try
                    {
                        // This is the same request that the navigation test repeats later. Here
                        // its data is ignored: only whether the module answers matters. A refusal
                        // and an exception both store the microcontroller fault text in HWNCM,
                        // which the status step then keeps.
                        command = ExecuteCommand(device, NKMCommandType.GET_NAV_POSITION, requestData);
                        if (command.ResponceCode != 0)
                        {
                            _nkm_results.HWNCM = "Неисправность микроконтроллера";
                        }
                    }
                    catch (Exception ex)
                    {
                        _nkm_results.HWNCM = "Неисправность микроконтроллера";
                        // Each LastException entry is a quoted tag followed by "=" and an
                        // exception message, or by "=R:" and the response code as two hex digits.
                        // Every entry ends with CRLF, so several entries can accumulate in one
                        // run.
                        _nkm_results.LastException += "'61'=" + ex.Message + "\r\n";
                    }

                    // Проверяем доступ к FLASH
                    try
                    {
                        // The request is the text "80" joined with the CByte 81. A zero response
                        // code counts as working flash. Row 12 is set at once, and this is the
                        // only step that writes it.
                        command = ExecuteCommand(device, NKMCommandType.ADD_FAULT_RECORD, "80" + (CByte)81);
                        if (command.ResponceCode != 0)
                        {
                            _nkm_results.LastException += "'57'=R:" + command.ResponceCode.ToString("X2") + "\r\n";
                            _nkm_results.HWStorage = "Неисправность флешь-памяти";
                            // Each row update is a lambda given to SetPropertyValueSafe. The same
                            // lambda copies the label text into the results field, so the record
                            // always matches what the row shows.
                            this.SetPropertyValueSafe(() =>
                                {
                                    labelInfo12.Text = _nkm_results.HWStorage;
                                    stiBox12.BackColor = Color.Red;
                                });
                        }
                        else
                        {
                            _nkm_results.HWStorage = "Норма";
                            this.SetPropertyValueSafe(() =>
                                {
                                    labelInfo12.Text = _nkm_results.HWStorage;
                                    stiBox12.BackColor = Color.Lime;
                                });
                        }
                    }
                    catch (Exception ex)
                    {
                        _nkm_results.LastException += "'57'=" + ex.Message + "\r\n";
                        _nkm_results.HWStorage = "Неисправность флешь-памяти";
                        this.SetPropertyValueSafe(() =>
                            {
                                labelInfo12.Text = _nkm_results.HWStorage;
                                stiBox12.BackColor = Color.Red;
                            });
                    }
                    
                    // получить статус инициализации
                    command = ExecuteCommand(device, NKMCommandType.STATUS, 0);
                    // A failed STATUS request throws out of the operation, and every later step is
                    // skipped.
                    if (command.ResponceCode != 0)
                    {
                        // The '32' entry is appended before the throw, so the record keeps it even
                        // though the run stops here. The exception text carries the command id and
                        // the response code in hex.
                        _nkm_results.LastException += "'32'=R:" + command.ResponceCode.ToString("X2") + "\r\n";
                        throw new STMF103Exception("Ошибка выполнения команды НКМ: CMD={0:X2}, RC={1:X2}".FormatArgs(command.CommandId, command.ResponceCode));
                    }

                    // анализ ответа
                    bool isInitialized = (command.ResponceData[0] & 1) > 0;
                    activationResult = command.ResponceData;

                    // The lambda captures the variable command, not its current value. It reads
                    // whatever command holds when it runs.
                    this.SetPropertyValueSafe(() =>
                        {
                            // Status byte 1 is a hardware bit mask: 1 navigation module, 2 crypto,
                            // 4 accelerometer, 8 clock, 16 microcontroller. A set bit gives
                            // "Норма" and a clear bit "Сбой".
                            _nkm_results.HWNavigationModule = (command.ResponceData[1] & 1) > 0 ? "Норма" : "Сбой";
                            // The crypto and microcontroller fields are taken from the mask only
                            // when still null or empty. A fault text stored by an earlier step
                            // therefore wins over a set bit.
                            if (_nkm_results.HWCryptoModule == null || _nkm_results.HWCryptoModule == "")
                                _nkm_results.HWCryptoModule = (command.ResponceData[1] & 2) > 0 ? "Норма" : "Сбой";
                            _nkm_results.HWAccelerometer = (command.ResponceData[1] & 4) > 0 ? "Норма" : "Сбой";
                            _nkm_results.HWClock = (command.ResponceData[1] & 8) > 0 ? "Норма" : "Сбой";
                            if (_nkm_results.HWNCM == null || _nkm_results.HWNCM == "") 
                                _nkm_results.HWNCM = (command.ResponceData[1] & 16) > 0 ? "Норма" : "Сбой";
                            
                            // The whole byte decides row 1, not only the five known bits. Only 31
                            // (0x1F, all five set and nothing else) can give "Норма". Example:
                            // 0x3F has all five bits plus bit 5, so it falls to default and shows
                            // a hardware fault. 0x0F lacks bit 16 and also fails.
                            switch (command.ResponceData[1])
                            {
                                case 31:
                                    // A failure that an earlier step stored in HWNCM or
                                    // HWCryptoModule still marks the row red.
                                    if (!(_nkm_results.HWNCM == "Норма" && _nkm_results.HWCryptoModule == "Норма")) 
                                    {
                                        labelInfo1.Text = "Сбой оборудования";
                                        stiBox1.BackColor = Color.Red;
                                    }
                                    else
                                    {
                                        labelInfo1.Text = "Норма";
                                        stiBox1.BackColor = Color.Lime;
                                    }
                                    break;
                                default:
                                    labelInfo1.Text = "Сбой оборудования";
                                    stiBox1.BackColor = Color.Red;
                                    break;
                            }
                            // HardwareResult is read from the label after the switch, so it is
                            // exactly the text row 1 shows.
                            _nkm_results.HardwareResult = labelInfo1.Text;

                            // Row 2 follows bit 0 of byte 0 alone. The other initialization flags
                            // below are stored in the record but color no row.
                            if ((command.ResponceData[0] & 1) > 0)
                            {
                                labelInfo2.Text = "Норма";
                                stiBox2.BackColor = Color.Lime;
                            }
                            else 
                            {
                                labelInfo2.Text = "НКМ не Инициализирован";
                                stiBox2.BackColor = Color.Red;
                            }

                            // Byte 0 flags are 1 initialized, 2 certificates loaded, 4 module
                            // activated, 8 vehicle activated and 16 blocked. Blocked is the only
                            // inverted flag: a clear bit means "Норма". Example: 0x07 reads
                            // initialized, certificates loaded, module activated, vehicle not
                            // activated, not blocked.
                            _nkm_results.InitState_Init = (command.ResponceData[0] & 1) > 0 ? "Норма" : "Не инициализирован";
                            _nkm_results.InitState_Certs = (command.ResponceData[0] & 2) > 0 ? "Норма" : "Не загружены";
                            _nkm_results.InitState_ModuleActivation = (command.ResponceData[0] & 4) > 0 ? "Норма" : "Не активирован";
                            _nkm_results.InitState_VehicleActivation = (command.ResponceData[0] & 8) > 0 ? "Норма" : "Не активирован";
                            _nkm_results.InitState_Blocked = (command.ResponceData[0] & 16) == 0 ? "Норма" : "Модуль блокирован";

                            _nkm_results.InitializationResult = labelInfo2.Text;
                        });
                        
                
                    // запрос сертификата
                    if (isInitialized && (command.ResponceData[0] & 4) > 0)
                    {
                        if ((command.ResponceData[0] & 2) > 0)
                        {
                            try
                            {
                                // The argument "00" requests the certificate that the labels call
                                // the CA key certificate, checked by its serial number. "01"
                                // requests the NKM key certificate, checked by its authority key
                                // identifier.
                                command = ExecuteCommand(device, NKMCommandType.GET_CERTIFICATE, "00");
                            }
                            catch (Exception ex)
                            {
                                _nkm_results.LastException += "'49'[00]=" + ex.Message + "\r\n";
                                // A local 255 sends the exception case into the error branch
                                // below, which then rewrites the label with RC=FF.
                                command.ResponceCode = 255;
                                this.SetPropertyValueSafe(() =>
                                    {
                                        labelInfo3.Text = "Ошибка чтения сертификата ключа УЦ";
                                        stiBox3.BackColor = Color.Red;
                                        _nkm_results.CertificatesResult = labelInfo3.Text;
                                    });
                            }
                            if (command.ResponceCode != 0)
                            {
                                _nkm_results.LastException += "'49'[00]=R:" + command.ResponceCode.ToString("X2") + "\r\n";
                                this.SetPropertyValueSafe(() =>
                                    {
                                        labelInfo3.Text = "Ошибка чтения сертификата ключа УЦ: RC={0:X2}".FormatArgs(command.ResponceCode);
                                        stiBox3.BackColor = Color.Red;
                                        _nkm_results.CertificatesResult = labelInfo3.Text;
                                    });
                            }
                            else
                            {
                                // The response data is converted to byte[] and parsed as an X.509
                                // certificate. A malformed answer makes the constructor throw
                                // outside any local try, which ends the run.
                                X509Certificate2 cert = new X509Certificate2((byte[])command.ResponceData);
                                // SerialNumber is hex text. Upper-casing it and trimming spaces
                                // lets it match the upper-case constant below. Any other serial
                                // turns row 3 red, and the second certificate is never requested.
                                string strCertCA = cert.SerialNumber.ToUpper().Trim(new char[] { ' ' });

                                if (strCertCA != "7A28902B")
                                {
                                    this.SetPropertyValueSafe(() =>
                                        {
                                            labelInfo3.Text =  "Неверный сертификат ключа УЦ";
                                            stiBox3.BackColor = Color.Red;
                                            _nkm_results.CertificatesResult = labelInfo3.Text;
                                        });
                                }
                                else
                                {
                                    try
                                    {
                                        // This second request is made only after the first
                                        // certificate's serial matched.
                                        command = ExecuteCommand(device, NKMCommandType.GET_CERTIFICATE, "01");
                                    }
                                    catch (Exception ex)
                                    {
                                        _nkm_results.LastException += "'49'[01]=" + ex.Message + "\r\n";
                                        command.ResponceCode = 255;
                                        this.SetPropertyValueSafe(() =>
                                            {
                                                labelInfo3.Text = "Ошибка чтения сертификата ключа НКМ";
                                                stiBox3.BackColor = Color.Red;
                                                _nkm_results.CertificatesResult = labelInfo3.Text;
                                            });
                                    }
                                    // The local 255 of an exception skips both branches: its error
                                    // is on the row already, and command still holds the CA
                                    // certificate.
                                    if (command.ResponceCode != 0 && command.ResponceCode != 255)
                                    {
                                        _nkm_results.LastException += "'49'[01]=R:" + command.ResponceCode.ToString("X2") + "\r\n";
                                        this.SetPropertyValueSafe(() =>
                                            {
                                                labelInfo3.Text = "Ошибка чтения сертификата ключа НКМ: RC={0:X2}".FormatArgs(command.ResponceCode);
                                                // A refusal of the second certificate is shown
                                                // yellow, while a refusal of the first was red.
                                                stiBox3.BackColor = Color.Yellow;
                                                _nkm_results.CertificatesResult = labelInfo3.Text;
                                            });
                                    }
                                    else if (command.ResponceCode == 0)
                                    {
                                        cert = new X509Certificate2((byte[])command.ResponceData);

                                        var extensions = cert.Extensions.OfType<X509Extension>().Where(ext => ext.Oid.Value == "2.5.29.35");
                                        if (extensions.Count() > 0)
                                        {
                                            BERObject auth_key_id = BERObject.Parse(extensions.First().RawData);
                                            if (auth_key_id.Children[0].Data.ToHexString() != "7A28902B")
                                            {
                                                this.SetPropertyValueSafe(() =>
                                                    {
                                                        labelInfo3.Text = "Неверный сертификат ключа НКМ";
                                                        stiBox3.BackColor = Color.Yellow;
                                                        _nkm_results.CertificatesResult = labelInfo3.Text;
                                                    });
                                            }
                                            else
                                            {
                                                this.SetPropertyValueSafe(() =>
                                                    {
                                                        labelInfo3.Text = "Норма";
                                                        stiBox3.BackColor = Color.Lime;
                                                        _nkm_results.CertificatesResult = labelInfo3.Text;
                                                    });
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            this.SetPropertyValueSafe(() =>
                                {
                                    labelInfo3.Text = "Предупреждение! Не загружены сертификаты";
                                    stiBox3.BackColor = Color.Yellow;
                                    _nkm_results.CertificatesResult = labelInfo3.Text;
                                });
                        }
                    }
                    else
                    {
                        this.SetPropertyValueSafe(() =>
                            {
                                labelInfo3.Text = "Предупреждение! НКМ не АКТИВИРОВАН!";
                                stiBox3.BackColor = Color.Yellow;
                                _nkm_results.CertificatesResult = labelInfo3.Text;
                            });
                    }

                    // activatedModule requires initialization plus bits 4 (module activated) and 2
                    // (certificates loaded) of the saved status byte 0. Example: 0x07 gives true.
                    // 0x05, with certificates missing, gives false, and the card step then asks
                    // for a master card.
                    bool activatedModule = isInitialized && ((activationResult[0] & 4) > 0) & ((activationResult[0] & 2) > 0);
                    // The activation data is read again only on an initialized module. Otherwise
                    // command keeps an older response, but each branch that reads it also requires
                    // isInitialized.
                    if (isInitialized)
                        command = ExecuteCommand(device, NKMCommandType.ACTIVATION_DATA_NKM, 0);

                    // анализ результата
                    if (isInitialized && command.ResponceCode != 0)
                    {
                        this.SetPropertyValueSafe(() =>
                        {
                            _nkm_results.LastException += "'33'=R:" + command.ResponceCode.ToString("X2") + "\r\n";
                            labelInfo4.Text = "Ошибка чтения серийного номера НКМ: RC={0:X2}".FormatArgs(command.ResponceCode);
                            stiBox4.BackColor = Color.Yellow;
                            _nkm_results.SerialNumber = labelInfo4.Text;
                        });
                    }
                    else if (isInitialized)
                    {
                        this.SetPropertyValueSafe(() =>
                        {
                            // Row 4 joins two 16-byte ASCII fields, from offsets 74 and 90, with a
                            // hyphen. SerialNumber is overwritten with this text, or with the
                            // error or not-initialized text, replacing the value read at the
                            // start.
                            string hwg_code = command.ResponceData[74, 16].ToString(Encoding.ASCII);
                            string hwg_sn = command.ResponceData[90, 16].ToString(Encoding.ASCII);
                            labelInfo4.Text = "{0}-{1}".FormatArgs(hwg_code, hwg_sn);
                            stiBox4.BackColor = Color.Lime;
                            _nkm_results.SerialNumber = labelInfo4.Text;
                        });
                    }
                    else
                    {
                        this.SetPropertyValueSafe(() =>
                        {
                            labelInfo4.Text = "НКМ не Инициализирован";
                            stiBox4.BackColor = Color.Red;
                            _nkm_results.SerialNumber = labelInfo4.Text;
                        });
                    }

                    // получить системные часы
                    command = ExecuteCommand(device, NKMCommandType.GET_DATETIME, 0);
                    // The device clock is in BCD: each byte's hex digits are read as decimal.
                    // Example: bytes 24 03 15 10 30 00 give 2024-03-15 10:30:00. It is MinValue
                    // when the clock was not read.
                    DateTime dev_date = command.ResponceCode != 0 ? DateTime.MinValue : new DateTime(
                        int.Parse("20" + command.ResponceData[0].ToString("X2")),
                        int.Parse(command.ResponceData[1].ToString("X2")),
                        int.Parse(command.ResponceData[2].ToString("X2")),
                        int.Parse(command.ResponceData[3].ToString("X2")),
                        int.Parse(command.ResponceData[4].ToString("X2")),
                        int.Parse(command.ResponceData[5].ToString("X2"))
                    );

                    // After this error there is no date to compare, and the error stays on the row.
                    if (command.ResponceCode != 0)
                    {
                        this.SetPropertyValueSafe(() =>
                        {
                            _nkm_results.LastException += "'04'=R:" + command.ResponceCode.ToString("X2") + "\r\n";
                            labelInfo5.Text = "Ошибка чтения данных  с НКМ: RC={0:X2}".FormatArgs(command.ResponceCode);
                            stiBox5.BackColor = Color.Yellow;
                            _nkm_results.BatteryResult = labelInfo5.Text;
                        });
                    }
                    // проверяем с PC времени
                    else if (Math.Abs((DateTime.UtcNow - dev_date).TotalMinutes) > 5)
                    {
                        this.SetPropertyValueSafe(() =>
                            {
                                labelInfo5.Text = "Неисправность батареи резервного питания или кварца 32768";
                                stiBox5.BackColor = Color.Yellow;
                                _nkm_results.BatteryResult = labelInfo5.Text;
                            });
                    }
                    else
                    {
                        this.SetPropertyValueSafe(() =>
                            {
                                labelInfo5.Text = "Норма";
                                stiBox5.BackColor = Color.Lime;
                                _nkm_results.BatteryResult = labelInfo5.Text;
                            });
                    }
                    
                    // Проверяем работу навигационного модуля

                    DialogResult dr = this.GetPropertyValueSafe(() => 
                    	ReportQuestion("Выполнить проверку навигационного приемника?\r\nВНИМАНИЕ!!! Убедитесь что к НКМ подключена антенна.", 
                                       "Тестирование навигационного приемника",
                            MessageBoxButtons.YesNo));

                    if (dr != DialogResult.Yes)
                    {
                        this.SetPropertyValueSafe(() =>
                            {
                                labelInfo11.Text = "Операция отменена!";
                                stiBox11.BackColor = Color.Yellow;
                                _nkm_results.HWNavigationModuleTest = labelInfo11.Text;
                            });
                    }
                    else
                    {
                        // Polling lasts up to 120 seconds, measured with DateTime.Now from here.
                        // Each pass rebuilds the time-stamped request because the seconds count
                        // moves between passes.
                        DateTime start_check = DateTime.Now;
                        while ((DateTime.Now - start_check).TotalSeconds < 120.0)
                        {
                            secs = (DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds;
                            requestData = string.Format("{3:X2}{2:X2}{1:X2}{0:X2}{4}",
                                (byte)((int)secs >> 24),
                                (byte)((int)secs >> 16),
                                (byte)((int)secs >> 8),
                                (byte)((int)secs),
                                "01");

                            try
                            {
                                // An exception ends polling at once. Its message goes on row 11 in
                                // red.
                                command = ExecuteCommand(device, NKMCommandType.GET_NAV_POSITION, requestData);
                            }
                            catch (Exception ex)
                            {
                                this.SetPropertyValueSafe(() =>
                                {
                                    labelInfo11.Text = ex.Message;
                                    stiBox11.BackColor = Color.Red;
                                    _nkm_results.HWNavigationModuleTest = labelInfo11.Text;
                                });
                                break;
                            }

                            // A non-zero response code is not a failure here, and neither is a
                            // first data byte of 0xA6. In both cases the loop pauses and asks
                            // again. Any other first byte on a zero code counts as success and
                            // leaves the loop.
                            if (command.ResponceCode == 0) 
                            { 
                                if (command.ResponceData[0] != 0xA6)
                                {
                                    this.SetPropertyValueSafe(() =>
                                    {
                                        DateTime time = DateTime.MinValue;
                                        DateTime? fix_time = null;

                                        // Only 0x95 can reach this point with a timestamp: bytes 1
                                        // to 6, read as hex digits, form yyMMddHHmmss. Any other
                                        // code leaves fix_time null, and there is nothing to compare.
                                        if ((command.ResponceData[0] == 0x95 || command.ResponceData[0] == 0xA6) &&
                                            DateTime.TryParseExact(command.ResponceData[1, 6].ToHexString(), "yyMMddHHmmss", null, DateTimeStyles.None, out time))
                                            {
                                                fix_time = time;
                                            }

                                        // The timestamp is compared with the device clock read
                                        // earlier, but only when both are known. A gap of 10
                                        // minutes or more either way turns row 5 red, overriding
                                        // its earlier verdict. Example: fix 10:45 against device
                                        // 10:30 is +15 and turns it red. A fix at 10:39 is +9 and
                                        // leaves row 5 as it was.
                                        if (fix_time.HasValue && dev_date != DateTime.MinValue &&
                                            (((fix_time.Value - dev_date).TotalMinutes <= -10) || ((fix_time.Value - dev_date).TotalMinutes >= 10)))
                                        {
                                            labelInfo5.Text = "Неисправность батареи резервного питания или кварца 32768";
                                            stiBox5.BackColor = Color.Red;
                                            _nkm_results.BatteryResult = labelInfo5.Text;
                                        }

                                        labelInfo11.Text = "Норма";
                                        stiBox11.BackColor = Color.Lime;
                                        _nkm_results.HWNavigationModuleTest = labelInfo11.Text;
                                    });
                                    break;
                                }
                            }
                            // The pause runs only after a pass that did not break out, before the
                            // next request.
                            this.Sleep(980);
                        }
                        
                        // The receiver-fault verdict comes from elapsed time alone. Reaching 120
                        // seconds marks the receiver or antenna path as faulty, however the last
                        // answer looked.
                        if ((DateTime.Now - start_check).TotalSeconds >= 120.0)
                        {
                            this.SetPropertyValueSafe(() =>
                                {
                                    labelInfo11.Text = "Неисправность навигационного приемника или антенного тракта";
                                    stiBox11.BackColor = Color.Red;
                                    _nkm_results.HWNavigationModuleTest = labelInfo11.Text;
                                });
                        }
                    }

                    // обращаемся к карте если активировано устройство
                    if (isInitialized & activatedModule)
                    {
                        dr = this.GetPropertyValueSafe(() => 
                        	ReportQuestion("Для выполнения проверки взаимодействия с картой\r\nВам потребуется карта тахографа ( любая )\r\nПродолжить?",
                                "Проверка взаимодействия с картой",
                                MessageBoxButtons.YesNo));
                    }
                    else if (isInitialized)
                    {
                        dr = this.GetPropertyValueSafe(() =>
                            ReportQuestion("Внимание! НКМ не активирован. Для выполнения проверки взаимодействия с картой\r\nВам потребуется карта карта мастера.\r\nПродолжить?", 
                                "Проверка взаимодействия с картой",
                                MessageBoxButtons.YesNo));
                    }

                    if (isInitialized && (dr != DialogResult.Yes))
                    {
                        this.SetPropertyValueSafe(() =>
                            {
                                labelInfo6.Text = "Операция отменена!";
                                stiBox6.BackColor = Color.Yellow;
                                _nkm_results.CardAuthentication = labelInfo6.Text;
                            });
                    }
                    else
                    {
                        // Without initialization the card step cannot run. Row 6 turns yellow and
                        // the delegate returns, so nothing below runs.
                        if (!isInitialized)
                        {
                            this.SetPropertyValueSafe(() =>
                                {
                                    labelInfo6.Text = "Выполнение операции невозможно";
                                    stiBox6.BackColor = Color.Yellow;
                                    _nkm_results.CardAuthentication = labelInfo6.Text;
                                });
                            
                            return;
                        }

                        // Карта тахографа
                        SmartCard.PCSC.Native.PCSCReadersManager mngr = new SmartCard.PCSC.Native.PCSCReadersManager();
                        NKMCard tachCard = SmartCardHelper.FindCard(
                            this,
                            ref mngr,
                            this,
                            (byte)(activatedModule ? 0 : 2),
                            false,
                            "",
                            false
                        );
                        
                        if (tachCard == null)
                        {
                            this.SetPropertyValueSafe(() =>
                                {
                                    labelInfo6.Text = "Карта не найдена!";
                                    stiBox6.BackColor = Color.Yellow;
                                    _nkm_results.CardAuthentication = labelInfo6.Text;
                                });
                            
                            return;
                        }

                        // The PIN dialog is shown modally, owned by the form, through
                        // GetPropertyValueSafe, and only OK continues. get_pin stays in scope so
                        // that its Password can be read later by the validation lambda and by
                        // BuildvuCardIWRecord.
                        frmGetCardPIN get_pin = new frmGetCardPIN();
                        DialogResult dr2 = this.GetPropertyValueSafe(() => get_pin.ShowDialog(this));

                        if (dr2 != DialogResult.OK)
                        {
                            tachCard.Disconnect();
                            this.SetPropertyValueSafe(() =>
                                {
                                    labelInfo6.Text = "Операция отменена!";
                                    stiBox6.BackColor = Color.Yellow;
                                    _nkm_results.CardAuthentication = labelInfo6.Text;
                                });
                        
                            return;
                        }

                        // The password is passed as a lambda, so GetIsCardValid reads it from the
                        // dialog when it needs it. The call's result is not checked here; the
                        // CheckCard call below is what can stop the run.
                        SmartCardHelper.GetIsCardValid(tachCard.Card, ref tachCard, 0, false, () => get_pin.Password);

                        try
                        {
                            // Any exception from CheckCard stops the run with a yellow row asking
                            // for a separate card diagnostic. This path and the cancel path above
                            // disconnect the card themselves because they lie outside the try
                            // whose finally does it.
                            CheckCard(tachCard);
                        }
                        catch
                        {
                            tachCard.Disconnect();
                            this.SetPropertyValueSafe(() =>
                                {
                                    labelInfo6.Text = "Ошибка проверки карты! Выполните диагностику карты";
                                    stiBox6.BackColor = Color.Yellow;
                                    _nkm_results.CardAuthentication = labelInfo6.Text;
                                });

                            return;
                        }

                        this.SetPropertyValueSafe(() =>
                            {
                                _status_label.Text = "Устройство сопряжения: Аутентификация НКМ и Карты...";
                            });

                        // records starts as 0, so the catch below can still send REMOVE_CARD if
                        // building the record fails before INSERT_CARD. Every return inside this
                        // try also runs the finally, which disconnects the card.
                        CByte records = 0;
                        try
                        {
                            CByte insert_indicator;
                            // BuildvuCardIWRecord returns the card record and, through
                            // insert_indicator, a prefix. That prefix leads every later request
                            // about this card: SELECT_KEY, VERIFY_CERTIFICATE,
                            // INTERNAL_AUTHENTICATE and EXTERNAL_AUTHENTICATE. Once INSERT_CARD
                            // succeeds, each failure below sends REMOVE_CARD with the same records
                            // before returning.
                            records = BuildvuCardIWRecord(tachCard, get_pin.Password, out insert_indicator, false);
                            command = ExecuteCommand(device, NKMCommandType.INSERT_CARD, records);
                            if (command.ResponceCode != 0)
                            {
                                _nkm_results.LastException += "'40'=R:" + command.ResponceCode.ToString("X2") + "\r\n";
                                this.SetPropertyValueSafe(() =>
                                {
                                    labelInfo6.Text = "Ошибка ввода карты в НКМ: RC={0:X2}".FormatArgs(command.ResponceCode);
                                    stiBox6.BackColor = Color.Red;
                                    _nkm_results.CardAuthentication = labelInfo6.Text;
                                });
                                return;
                            }

                            // The first 16 bytes of card file C201 are read as card_serial for the
                            // SELECT_KEY payload.
                            SmartCardHelper.SelectEF(tachCard.Card, "C201");
                            CByte card_serial = SmartCardHelper.BinaryRead(tachCard.Card, 0, 16);

                            try
                            {
                                // The SELECT_KEY payload is the indicator, then "80", then the
                                // card serial. A refusal is turned into an exception, so a refusal
                                // and a thrown error both reach the same fallback.
                                command = ExecuteCommand(device, NKMCommandType.SELECT_KEY, insert_indicator + "80" + card_serial);
                                if (command.ResponceCode != 0)
                                {
                                    _nkm_results.LastException += "'4A'=R:" + command.ResponceCode.ToString("X2") + "\r\n";
                                    throw new Exception("Error selecting CA key: 0x{0:X2}".FormatArgs(command.ResponceCode));
                                }
                            }
                            catch
                            {
                                // The fallback reads the ASN.1 object at offset 0 of card file
                                // C208 and has the NKM verify it with "00". On success it
                                // continues to the "01" verification below, the same path a
                                // successful SELECT_KEY takes. An exception inside this catch
                                // reaches the outer catch.
                                SmartCardHelper.SelectEF(tachCard.Card, "C208");
                                CByte ca_cert = SmartCardHelper.ReadASN1(tachCard.Card, 0);

                                command = ExecuteCommand(device, NKMCommandType.VERIFY_CERTIFICATE, insert_indicator + "00" + ca_cert);
                                if (command.ResponceCode != 0)
                                {
                                    _nkm_results.LastException += "'42'[00]=R:" + command.ResponceCode.ToString("X2") + "\r\n";
                                    ExecuteCommand(device, NKMCommandType.REMOVE_CARD, records);
                                    this.SetPropertyValueSafe(() =>
                                    {
                                        labelInfo6.Text = "Ошибка проверки сертификата CA в НКМ: RC={0:X2}".FormatArgs(command.ResponceCode);
                                        stiBox6.BackColor = Color.Red;
                                        _nkm_results.CardAuthentication = labelInfo6.Text;
                                    });
                                    return;
                                }
                            }

                            // Card file C200 is verified with "01" whichever way the previous step
                            // went. Its refusal removes the card and ends the run.
                            SmartCardHelper.SelectEF(tachCard.Card, "C200");
                            CByte tach_card_cert = SmartCardHelper.ReadASN1(tachCard.Card, 0);

                            command = ExecuteCommand(device, NKMCommandType.VERIFY_CERTIFICATE, insert_indicator + "01" + tach_card_cert);
                            if (command.ResponceCode != 0)
                            {
                                _nkm_results.LastException += "'42'[01]=R:" + command.ResponceCode.ToString("X2") + "\r\n";
                                ExecuteCommand(device, NKMCommandType.REMOVE_CARD, records);
                                this.SetPropertyValueSafe(() =>
                                {
                                    labelInfo6.Text = "Ошибка проверки сертификата CC в НКМ: RC={0:X2}".FormatArgs(command.ResponceCode);
                                    stiBox6.BackColor = Color.Red;
                                    _nkm_results.CardAuthentication = labelInfo6.Text;
                                });
                                return;
                            }

                            // получаем идентификаторы ключей
                            command = ExecuteCommand(device, NKMCommandType.GET_KEY_IDS, 0);
                            if (command.ResponceCode != 0)
                            {
                                _nkm_results.LastException += "'4B'=R:" + command.ResponceCode.ToString("X2") + "\r\n";
                                ExecuteCommand(device, NKMCommandType.REMOVE_CARD, records);
                                this.SetPropertyValueSafe(() =>
                                {
                                    labelInfo6.Text = "Ошибка получения идентификаторов ключей: RC={0:X2}".FormatArgs(command.ResponceCode);
                                    stiBox6.BackColor = Color.Red;
                                    _nkm_results.CardAuthentication = labelInfo6.Text;
                                });
                                return;
                            }

                            // выбираем ключ из карты
                            CByte keys = command.ResponceData;
                            try
                            {
                                // 00 22 is the ISO 7816-4 MANAGE SECURITY ENVIRONMENT command, and
                                // its data is tag 83, length 0x10, then one 16-byte identifier.
                                // The identifier at offset 0 is tried first. If the card rejects
                                // it, the fallbacks below hand the card more of the NKM's
                                // certificates before retrying it.
                                SmartCardHelper.ExecuteAPDU(tachCard.Card, "00 22 C1 B6", "83 10" + keys[0, 16]);
                            }
                            catch (Exception)
                            {
                                try
                                {
                                    // The second stage sets the identifier at offset 16 and sends
                                    // the NKM's "01" certificate to the card with 00 2A 00 AE
                                    // through ExecuteChain. It then retries the identifier at
                                    // offset 0.
                                    SmartCardHelper.ExecuteAPDU(tachCard.Card, "00 22 C1 B6", "83 10" + keys[16, 16]);

                                    command = ExecuteCommand(device, NKMCommandType.GET_CERTIFICATE, "01");
                                    if (command.ResponceCode != 0)
                                    {
                                        ExecuteCommand(device, NKMCommandType.REMOVE_CARD, records);
                                        this.SetPropertyValueSafe(() =>
                                        {
                                            _nkm_results.LastException += "'41'=R:" + command.ResponceCode.ToString("X2") + "\r\n";
                                            labelInfo6.Text = "Ошибка чтения сертификата НКМ: RC={0:X2}".FormatArgs(command.ResponceCode);
                                            stiBox6.BackColor = Color.Red;
                                            _nkm_results.CardAuthentication = labelInfo6.Text;
                                        });
                                        return;
                                    }

                                    CByte module_cert = command.ResponceData;
                                    SmartCardHelper.ExecuteChain(tachCard.Card, "00 2A 00 AE", module_cert, 240, null, 0x0000, 0x9000);
                                    SmartCardHelper.ExecuteAPDU(tachCard.Card, "00 22 C1 B6", "83 10" + keys[0, 16]);
                                }
                                catch (Exception)
                                {
                                    // The third stage starts one level higher, with the identifier
                                    // at offset 32 and the "00" certificate. It then repeats the
                                    // second stage's steps before retrying offset 0. Nothing
                                    // catches a failure here locally, so it goes to the outer
                                    // catch, which removes the card.
                                    SmartCardHelper.ExecuteAPDU(tachCard.Card, "00 22 C1 B6", "83 10" + keys[32, 16]);

                                    command = ExecuteCommand(device, NKMCommandType.GET_CERTIFICATE, "00");
                                    if (command.ResponceCode != 0)
                                    {
                                        _nkm_results.LastException += "'49'[00]=R:" + command.ResponceCode.ToString("X2") + "\r\n";
                                        ExecuteCommand(device, NKMCommandType.REMOVE_CARD, records);
                                        this.SetPropertyValueSafe(() =>
                                        {
                                            labelInfo6.Text = "Ошибка чтения сертификата НКМ: RC={0:X2}".FormatArgs(command.ResponceCode);
                                            stiBox6.BackColor = Color.Red;
                                            _nkm_results.CardAuthentication = labelInfo6.Text;
                                        });
                                        return;
                                    }

                                    CByte module_ca_cert = command.ResponceData;
                                    SmartCardHelper.ExecuteChain(tachCard.Card, "00 2A 00 AE", module_ca_cert, 240, null, 0x0000, 0x9000);
                                    SmartCardHelper.ExecuteAPDU(tachCard.Card, "00 22 C1 B6", "83 10" + keys[16, 16]);

                                    command = ExecuteCommand(device, NKMCommandType.GET_CERTIFICATE, "01");
                                    if (command.ResponceCode != 0)
                                    {
                                        _nkm_results.LastException += "'49'[01]=R:" + command.ResponceCode.ToString("X2") + "\r\n";
                                        ExecuteCommand(device, NKMCommandType.REMOVE_CARD, records);
                                        this.SetPropertyValueSafe(() =>
                                        {
                                            labelInfo6.Text = "Ошибка чтения сертификата НКМ: RC={0:X2}".FormatArgs(command.ResponceCode);
                                            stiBox6.BackColor = Color.Red;
                                            _nkm_results.CardAuthentication = labelInfo6.Text;
                                        });
                                        return;
                                    }

                                    CByte module_cert = command.ResponceData;
                                    SmartCardHelper.ExecuteChain(tachCard.Card, "00 2A 00 AE", module_cert, 240, null, 0x0000, 0x9000);
                                    SmartCardHelper.ExecuteAPDU(tachCard.Card, "00 22 C1 B6", "83 10" + keys[0, 16]);
                                }
                            }

                            // запрашиваем задачу у НКМ
                            CByte challenge = SmartCardHelper.ExecuteAPDU(tachCard.Card, "00 84 00 00", 0, 16);

                            command = ExecuteCommand(device, NKMCommandType.INTERNAL_AUTHENTICATE, insert_indicator + challenge);
                            if (command.ResponceCode != 0)
                            {
                                _nkm_results.LastException += "'43'=R:" + command.ResponceCode.ToString("X2") + "\r\n";
                                ExecuteCommand(device, NKMCommandType.REMOVE_CARD, records);
                                this.SetPropertyValueSafe(() =>
                                {
                                    labelInfo6.Text = "Ошибка аутентификации НКМ: RC={0:X2}".FormatArgs(command.ResponceCode);
                                    stiBox6.BackColor = Color.Red;
                                    _nkm_results.CardAuthentication = labelInfo6.Text;
                                });
                                return;
                            }
                            CByte module_answer = command.ResponceData;

                            // отсылаем ответ в карту
                            CByte card_answer = SmartCardHelper.ExecuteAPDU(tachCard.Card, "00 82 00 00", module_answer);

                            // аутентификация в карте
                            command = ExecuteCommand(device, NKMCommandType.EXTERNAL_AUTHENTICATE, insert_indicator + card_answer);
                            if (command.ResponceCode != 0)
                            {
                                _nkm_results.LastException += "'44'=R:" + command.ResponceCode.ToString("X2") + "\r\n";
                                ExecuteCommand(device, NKMCommandType.REMOVE_CARD, records);
                                this.SetPropertyValueSafe(() =>
                                {
                                    labelInfo6.Text = "Ошибка аутентификации НКМ: RC={0:X2}".FormatArgs(command.ResponceCode);
                                    stiBox6.BackColor = Color.Red;
                                    _nkm_results.CardAuthentication = labelInfo6.Text;
                                });
                                return;
                            }
                            else
                            {
                                // Row 6 shows "Норма" only after EXTERNAL_AUTHENTICATE returns
                                // zero. REMOVE_CARD still follows on this path.
                                this.SetPropertyValueSafe(() =>
                                {
                                    labelInfo6.Text = "Норма";
                                    stiBox6.BackColor = Color.Lime;
                                    _nkm_results.CardAuthentication = labelInfo6.Text;
                                });
                            }

                            // REMOVE CARD COMMAND
                            ExecuteCommand(device, NKMCommandType.REMOVE_CARD, records);
                        }
                        catch (Exception ex)
                        {
                            // The exception message is logged and briefly shown, then replaced by
                            // the generic card-error text, so that is what the row and
                            // CardAuthentication end with. REMOVE_CARD is sent with records, which
                            // is 0 if building the record failed. If REMOVE_CARD throws, the
                            // exception leaves this catch and the finally still runs.
                            this.SetPropertyValueSafe(() =>
                                {
                                    labelInfo6.Text = ex.Message;
                                    stiBox6.BackColor = Color.Red;
                                    _nkm_results.CardAuthentication = labelInfo6.Text;
                                });

                            _nkm_results.LastException += ex.Message + "\r\n";
                            ExecuteCommand(device, NKMCommandType.REMOVE_CARD, records);
                            this.SetPropertyValueSafe(() =>
                                {
                                    labelInfo6.Text = "ОШИБКА ПРИ РАБОТЕ С КАРТОЙ!";
                                    stiBox6.BackColor = Color.Red;
                                    _nkm_results.CardAuthentication = labelInfo6.Text;
                                });
                        }
                        finally
                        {
                            // The finally runs on every path through the try, including each
                            // return, so the card is always disconnected.
                            tachCard.Disconnect();
                        }
                    }
            	},
            	true,
            	true,
            	done
            );
        }
    }
}
