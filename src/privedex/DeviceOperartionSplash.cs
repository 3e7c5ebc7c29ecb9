/*
 * Builds a fixed-size owned dialog with one centred label. It has no taskbar entry and no control
 * box, so it shows no close button.
 */
using System.Drawing;
using System.Windows.Forms;

namespace privedex
{
    /// <summary>
    /// A small window that says a device operation is running.
    /// </summary>
    public class DeviceOperartionSplash : Form
    {
        public DeviceOperartionSplash(Form owner)
        {
            Owner = owner;
            Text = "Устройство сопряжения";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            // CenterParent positions the window against its parent form when it is shown as a
            // dialog.
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 70);
            Controls.Add(new Label
            {
                Text = "Выполняется операция с устройством.\r\nПожалуйста, подождите...",
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter
            });
        }
    }
}
