/*
 * Runs a long test of a device's navigation receiver from a WinForms form: the UI thread locks the
 * input controls and clears the statistics, then a background thread asks the device for
 * activation data once and polls its position, pausing with this.Sleep(1000) between polls, until
 * stopped or the requested count is reached. Each successful answer is posted with BeginInvoke to
 * the UI thread, which parses time, speed and coordinates into _coords and updates counters. On
 * every tenth point and at the end, mean, bias against _nav_true_value and spread are recomputed.
 * The loop depends on the shared _nav_test_started flag, and the_end restores the controls.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using QuanoVex;

namespace privedex
{
    public partial class frmNKM : Form
    {
        #region Tests
        /// <summary>
        /// Длительное тестирование навигационного приемника.
        /// </summary>
        private void NavigationTest()
        {
            // These locals are captured by the delegates below and used from both threads: the
            // worker changes cycle_counter and fault_counter, the UI thread changes the rest
            // inside update_last_command.
            DateTime start_date              = DateTime.Now;
            DateTime last_command_time       = DateTime.MinValue;
            bool     _last_command_was_valid = false;
            int      loose_cnt               = 0;
            decimal  fault_counter           = 0;
            decimal  cycle_counter           = 0;
            // The test length is fixed at start; numCount is disabled while the test runs.
            decimal  max_number_of_tests     = numCount.Value;
            // Puts the form back into its idle state; Save is enabled and the result reads success
            // only if points were collected. After a polling error it runs twice, once via
            // exception and once at the end of nav_test.
            Action the_end = delegate()
            {
                _cb_type.Enabled        = true;
                _cb_speed.Enabled       = true;
                _btn_nav_save.Enabled   = _coords.Count > 0;
                _btn_nav_open.Enabled   = true;
                _nav_test_started       = false;
                _btn_nav_stop.Enabled   = false;
                _btn_nav_start.Enabled  = true;
                _res3.Text              = _coords.Count > 0 ? "Успешно" : "Не успешно";
                cbNotUserHeight.Enabled = true;
                numCount.Enabled = numTrueH.Enabled = numTrueB.Enabled = numTrueL.Enabled = true;
            };
            // Error handler for the worker: it ignores the exception and only ends the test; the
            // message is shown separately through rep_error.
            Action<Exception> exception = delegate(Exception ex)
            {
                the_end();
            };
            Action<Exception, string> rep_error = delegate(Exception ex, string caption)
            {
                ReportError(ex, caption);
            };
            #region Статистика
            // Empties the collected points and every statistics field; called at start and
            // whenever a valid fix is lost.
            Action clear_stat = delegate
            {
                _coords.Clear();
                _res6.Text   = "";
                _res7.Text   = "";
                _res8.Text   = "";
                txtTime.Text = "";
                txtVelo.Text = "";
                txtH.Text    = "";
                txtB.Text    = "";
                txtL.Text    = "";
                midH.Text    = "";
                midB.Text    = "";
                midL.Text    = "";
                deltaX.Text  = "";
                deltaY.Text  = "";
                deltaZ.Text  = "";
                sigmaX.Text  = "";
                sigmaY.Text  = "";
                sigmaZ.Text  = "";
                _res9.Text   = "";
            };
            Action update_info = delegate
            {
                // At least two points are needed, since the spread divides by Count - 1.
                if (_coords.Count > 1)
                {
                    double dx     = 0;
                    double dy     = 0;
                    double dz     = 0;
                    double mid_x  = _coords.Average(q => q.x);
                    double mid_y  = _coords.Average(q => q.y);
                    double mid_z  = _coords.Average(q => q.z);
                    // Bias of the mean against the reference point _nav_true_value, per axis.
                    dx            = mid_x - _nav_true_value.x;
                    dy            = mid_y - _nav_true_value.y;
                    dz            = mid_z - _nav_true_value.z;
                    double sum_x  = 0;
                    double sum_y  = 0;
                    double sum_z  = 0;
                    foreach (Coord coord in _coords)
                    {
                        sum_x    += Math.Pow(coord.x - mid_x, 2);
                        sum_y    += Math.Pow(coord.y - mid_y, 2);
                        sum_z    += Math.Pow(coord.z - mid_z, 2);
                    }
                    // Sample standard deviation per axis. Example: x values 1 and 3 give mean 2,
                    // squared deviations 1 + 1 = 2 and sigma sqrt(2 / 1) ≈ 1.414.
                    double sigma_x      = Math.Sqrt(sum_x / (_coords.Count - 1));
                    double sigma_y      = Math.Sqrt(sum_y / (_coords.Count - 1));
                    double sigma_z      = Math.Sqrt(sum_z / (_coords.Count - 1));
                    // Plan error adds the length of the horizontal bias to the combined horizontal
                    // spread; height error adds the absolute vertical bias to sigma_z. Example: dx
                    // 3, dy 4 and both sigmas 0 give a plan error of 5.
                    double delta_plan   = Math.Sqrt(dx * dx + dy * dy);
                    double sigma_plan   = Math.Sqrt(Math.Pow(sigma_x, 2) + Math.Pow(sigma_y, 2));
                    double error_plan   = delta_plan + sigma_plan;
                    double error_height = Math.Abs(dz) + sigma_z;
                    // All values are formatted with the NavMeasurementAccuracy setting as the
                    // format string.
                    _res7.Text          = error_plan.ToString(Properties.Settings.Default.NavMeasurementAccuracy);
                    _res8.Text          = error_height.ToString(Properties.Settings.Default.NavMeasurementAccuracy);
                    txtCoordCount.Text  = _coords.Count.ToString();
                    midH.Text           = _coords.Average(q => q.H).ToString(Properties.Settings.Default.NavMeasurementAccuracy);
                    midB.Text           = _coords.Average(q => q.B).ToString(Properties.Settings.Default.NavMeasurementAccuracy);
                    midL.Text           = _coords.Average(q => q.L).ToString(Properties.Settings.Default.NavMeasurementAccuracy);
                    deltaX.Text         = dx.ToString(Properties.Settings.Default.NavMeasurementAccuracy);
                    deltaY.Text         = dy.ToString(Properties.Settings.Default.NavMeasurementAccuracy);
                    deltaZ.Text         = dz.ToString(Properties.Settings.Default.NavMeasurementAccuracy);
                    sigmaX.Text         = sigma_x.ToString(Properties.Settings.Default.NavMeasurementAccuracy);
                    sigmaY.Text         = sigma_y.ToString(Properties.Settings.Default.NavMeasurementAccuracy);
                    sigmaZ.Text         = sigma_z.ToString(Properties.Settings.Default.NavMeasurementAccuracy);
                }
            };
            Action<NKMCommand> update_last_command = delegate(NKMCommand cmd)
            {
                DateTime time      = DateTime.MinValue;
                DateTime? cmd_time = null;
                // Only answers whose first byte is 149 or 166 carry a time: bytes 1 to 6 become a
                // hex string whose digit pairs are read as year, month, day, hour, minute and
                // second. An unparsable time leaves cmd_time null.
                if ((cmd.ResponceData[0] == 149 || cmd.ResponceData[0] == 166) &&
                    DateTime.TryParseExact(cmd.ResponceData[1, 6].ToHexString(), "yyMMddHHmmss", null, DateTimeStyles.None, out time))
                {
                    cmd_time = time;
                }
                // Only a first byte of 149 counts as a valid fix; 166 updates the time fields but
                // adds no point.
                bool valid = cmd.ResponceData[0] == 149;
                _res2.Text = (DateTime.Now - start_date).ToString();
                // A change from valid to invalid counts as a loss and discards all collected
                // statistics, so the averages cover only the current unbroken run of fixes.
                if (!valid && _last_command_was_valid)
                {
                    loose_cnt++;
                    clear_stat();
                }
                _res4.Text              = loose_cnt.ToString();
                _last_command_was_valid = valid;
                if (cmd_time.HasValue)
                {
                    // _res5 keeps the first time seen, _res6 the latest.
                    _res5.Text = string.IsNullOrEmpty(_res5.Text) ? cmd_time.ToString() : _res5.Text;
                    _res6.Text = cmd_time.ToString();
                }
                if (valid && cmd_time.HasValue)
                {
                    // Layout after the time: byte 7 speed, bytes 8-9 height, bytes 10-17 B and
                    // 18-25 L, each with its byte order reversed before conversion, and B and L
                    // divided by 1e8.
                    last_command_time = cmd_time.Value;
                    txtVelo.Text      = cmd.ResponceData[7, 1][0].ToString();
                    CByte data        = cmd.ResponceData;
                    Coord coord       = new Coord();
                    // With cbNotUserHeight checked, the device height is replaced by the entered
                    // reference height numTrueH.
                    if (cbNotUserHeight.Checked)
                        coord.H = Convert.ToDouble(numTrueH.Value);
                    else coord.H = BinaryOperations.FromArray<ushort>(data[8, 2].Reverse(), 0, 2);
                    coord.B           = BinaryOperations.FromArray<double>(data[10, 8].Reverse(), 0, 8) / 100000000;
                    coord.L           = BinaryOperations.FromArray<double>(data[18, 8].Reverse(), 0, 8) / 100000000;
                    // Transform is called before storing the point; update_info later averages the
                    // x, y and z values of the stored points.
                    coord.Transform();
                    _coords.Add(coord);
                    txtH.Text         = coord.H.ToString();
                    txtB.Text         = coord.B.ToString(Properties.Settings.Default.NavMeasurementAccuracy);
                    txtL.Text         = coord.L.ToString(Properties.Settings.Default.NavMeasurementAccuracy);
                }
                // Statistics are refreshed on every tenth stored point; a count of 0 after a reset
                // also matches, but update_info does nothing below two points.
                if (_coords.Count % 10 == 0) update_info();
            };
            #endregion
            #region Тест НАВ
            Action<NKMDeviceSTMF103, DeviceOperartionSplash> nav_test = delegate(NKMDeviceSTMF103 device, DeviceOperartionSplash splash)
            {
                // nav_test runs on the worker thread, so control changes are posted to the UI
                // thread.
                BeginInvoke((Action)delegate
                {
                    _btn_nav_start.Enabled = false;
                    _btn_nav_stop.Enabled  = true;
                });
                NKMCommand command = null;
                try
                {
                    // A failure to read activation data ends the test before polling starts.
                    command = ExecuteCommand(device, NKMCommandType.ACTIVATION_DATA_NKM, 0);
                }
                catch (Exception ex)
                {
                    BeginInvoke(exception, ex);
                    BeginInvoke(rep_error, ex, "Тестирование навигационного приемника");
                    return;
                }
                // On response code 0 the serial shown in _res1 is taken as ASCII from 16 bytes
                // starting at byte 90 of the answer; any other code leaves it blank and polling
                // still starts.
                if (command.ResponceCode == 0)
                {
                    string cs_sn = command.ResponceData[90, 16].ToString(Encoding.ASCII);
                    this.SetPropertyValueSafe(delegate
                    {
                        _res1.Text = cs_sn;
                    });
                }
                // Stops when _nav_test_started is cleared or after max_number_of_tests polls;
                // faulty answers count toward the limit too.
                while (_nav_test_started && cycle_counter < max_number_of_tests)
                {
                    // The whole seconds since 1970 are sent as four bytes, least significant
                    // first, followed by the byte 01, the same layout as GetDeviceDateNow with one
                    // extra byte. Example: 0x12345678 seconds gives 78 56 34 12 01.
                    double timestamp = (DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds;
                    CByte utime       = string.Format("{3:X2}{2:X2}{1:X2}{0:X2}{4}",
                        (byte)((int)timestamp >> 24),
                        (byte)((int)timestamp >> 16),
                        (byte)((int)timestamp >> 8),
                        (byte)((int)timestamp),
                        "01");
                    try
                    {
                        command = ExecuteCommand(device, NKMCommandType.GET_NAV_POSITION, utime);
                    }
                    catch (Exception ex)
                    {
                        // The test ends, as exception does, so the last answer is not taken
                        // for a new one.
                        BeginInvoke(exception, ex);
                        BeginInvoke(rep_error, ex, "Тестирование навигационного приемника");
                        break;
                    }
                    if (command.ResponceCode == 0)
                    {
                        this.SetPropertyValueSafe(delegate
                        {
                            _status_label.Text = "Устройство сопряжения: Тестирование навигационного приемника...";
                        });
                        // The answer is handed to update_last_command on the UI thread without
                        // waiting, while the loop goes on polling.
                        BeginInvoke(update_last_command, command);
                    }
                    else
                    {
                        this.SetPropertyValueSafe(delegate
                        {
                            _status_label.Text = "Устройство сопряжения: ОШИБКА УСТРОЙСТВА RC=0x{0:X2}".FormatArgs(command.ResponceCode);
                        });
                        // Non-zero response codes count as faults and add no point.
                        fault_counter++;
                        this.SetPropertyValueSafe(delegate
                        {
                            _res9.Text = fault_counter.ToString();
                        });
                    }
                    this.Sleep(1000);
                    cycle_counter++;
                    this.SetPropertyValueSafe(delegate
                    {
                        txtCoordCount.Text = cycle_counter.ToString();
                    });
                }
                // Final statistics and restoring the controls are queued in this order on the UI
                // thread, behind any update_last_command calls already queued.
                BeginInvoke(update_info);
                BeginInvoke(the_end);
            };
            #endregion
            // Set before the thread starts so the polling loop's first check passes; the_end
            // clears it again.
            _nav_test_started = true;
            _cb_type.Enabled = _cb_speed.Enabled = _btn_nav_save.Enabled = _btn_nav_open.Enabled = cbNotUserHeight.Enabled = false;
            numCount.Enabled = numTrueH.Enabled = numTrueB.Enabled = numTrueL.Enabled = false;
            clear_stat();
            // The device is read from the form here on the UI thread and passed to the worker.
            NKMDeviceSTMF103 selected_device = SelectedDevice;
            DeviceOperartionSplash splash_form = new DeviceOperartionSplash(this);
            Thread thread = new Thread(delegate()
            {
                try
                {
                    nav_test(selected_device, splash_form);
                }
                catch (Exception ex)
                {
                    BeginInvoke(exception, ex);
                }
            });
            // A background thread does not keep the process alive when the form closes; any
            // exception escaping nav_test still ends the test through exception.
            thread.IsBackground = true;
            thread.Start();
        }
        #endregion
    }
}
