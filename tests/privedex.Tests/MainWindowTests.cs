/*
 * Opens frmNKM and checks its three diagnostic pages and the connection type and speed selectors,
 * whose chosen values come from Properties.Settings.Default. The second test checks that the true
 * height survives a close and a reopen through the stored settings, and restores the old value
 * afterwards.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace privedex.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void OpensWithPagesAndConnectionSelectors()
        {
            using (var form = new frmNKM())
            {
                form.Show();
                var pages = form.Field<TabControl>("tabControl1").TabPages.Cast<TabPage>().Select(p => p.Text);
                Assert.Equal(new[] { "Диагностика НКМ", "Диагностика карты тахографа", "Диагностика НП" }, pages);
                var type = form.Field<ComboBox>("_cb_type");
                // The interface types appear in exactly this order, and one is already selected
                // when the form is shown.
                Assert.Equal(new object[] { "I2C", "SPI", "UART" }, type.Items.Cast<object>());
                Assert.NotNull(type.SelectedItem);
                var speed = form.Field<ComboBox>("_cb_speed");
                Assert.Contains(9600, speed.Items.Cast<int>());
                Assert.Equal(Properties.Settings.Default.DeviceSpeed, speed.SelectedItem);
                Assert.Equal(Properties.Settings.Default.UserMesureCount, form.Field<NumericUpDown>("numCount").Value);
            }
        }
    
        [Fact]
        public void TrueValuesAreSavedOnCloseAndLoadedAtStart()
        {
            var settings = Properties.Settings.Default;
            // The old height is kept so that the finally block can restore it, because closing the
            // form writes the value into the user's saved settings.
            decimal height = settings.UserHeight;
            try
            {
                using (var form = new frmNKM())
                {
                    form.Show();
                    form.Field<NumericUpDown>("numTrueH").Value = 250;
                    form.Close();
                }
                // Reload drops the in-memory values, so the assertion sees what Close actually
                // saved.
                settings.Reload();
                Assert.Equal(250, settings.UserHeight);
                // This second form is never shown, so the value must already be loaded by the
                // constructor.
                using (var form = new frmNKM())
                    Assert.Equal(250, form.Field<NumericUpDown>("numTrueH").Value);
            }
            finally
            {
                settings.UserHeight = height;
                settings.Save();
            }
        }
    }
}
