// Stand-in for DevExpress (LookAndFeel, XtraEditors, Utils, XtraPrinting): the members the project calls.
using System.Windows.Forms;

namespace DevExpress.LookAndFeel
{
    /// <summary>
    /// The skin settings of a form; the stand-in draws with the system's look.
    /// </summary>
    public class UserLookAndFeel
    {
        public UserLookAndFeel(object owner)
        {
            Owner = owner;
        }

        public object Owner { get; private set; }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A Windows Forms form with its own look and feel.
    /// </summary>
    public class XtraForm : Form
    {
        public XtraForm()
        {
            LookAndFeel = new DevExpress.LookAndFeel.UserLookAndFeel(this);
        }

        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; private set; }
    }
}

namespace DevExpress.Utils
{
    /// <summary>
    /// A point in report units (hundredths of an inch).
    /// </summary>
    public struct PointFloat
    {
        public PointFloat(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }
        public float Y { get; set; }
    }
}

namespace DevExpress.XtraPrinting
{
    /// <summary>
    /// Padding of a control, in units of dpi (100 = hundredths of an inch).
    /// </summary>
    public struct PaddingInfo
    {
        public PaddingInfo(int left, int right, int top, int bottom, float dpi)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
            Dpi = dpi;
        }

        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public float Dpi { get; set; }
    }
}
