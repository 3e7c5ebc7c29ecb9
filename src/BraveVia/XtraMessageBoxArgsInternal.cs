/*
 * Carries the settings of a message box: owner window, text, caption, buttons as DialogResult
 * values, icon, default button index and an optional look and feel. The parameterless constructor
 * gives empty text and caption, no buttons, no owner or icon, and index 0. The six-argument
 * constructor leaves the look and feel null.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace BraveVia {
	#region XtraMessageBoxArgsInternal
	internal class XtraMessageBoxArgsInternal {
		private IWin32Window owner;
		private string text;
		private string caption;
		private DialogResult[] buttons;
		private Image icon;
		private int defaultButtonIndex;
		private UserLookAndFeel lookAndFeel;
		public XtraMessageBoxArgsInternal() : this(null, string.Empty, string.Empty, new DialogResult[] { }, null, 0) {
		}
		public XtraMessageBoxArgsInternal(IWin32Window owner, string text, string caption, DialogResult[] buttons, Image icon, int defaultButtonIndex)
			: this(null, owner, text, caption, buttons, icon, defaultButtonIndex) {
		}
		public XtraMessageBoxArgsInternal(UserLookAndFeel lookAndFeel, IWin32Window owner, string text, string caption, DialogResult[] buttons, Image icon, int defaultButtonIndex) {
			this.lookAndFeel = lookAndFeel;
			this.owner = owner;
			this.text = text;
			this.caption = caption;
			this.buttons = buttons;
			this.icon = icon;
			this.defaultButtonIndex = defaultButtonIndex;
		}
		public UserLookAndFeel LookAndFeel { 
			get { return lookAndFeel; } 
			set { lookAndFeel = value; } 
		}
		/// <summary>
		/// Returns the look and feel set here; otherwise the owner's when the owner is an XtraForm;
		/// otherwise null.
		/// </summary>
		public UserLookAndFeel GetLookAndFeel() {
			if(LookAndFeel != null) return LookAndFeel;
			DevExpress.XtraEditors.XtraForm form = Owner as DevExpress.XtraEditors.XtraForm;
			if(form != null) return form.LookAndFeel;
			return null;
		}
		public Image Icon { 
			get { return icon; } 
			set { icon = value; }
		}
		public string Caption { 
			get { return caption; } 
			set { caption = value; } 
		}
		public string Text { 
			get { return text; } 
			set { text = value; } 
		}
		/// <summary>
		/// Not checked against Buttons, so an index past the end of the array is stored as given.
		/// </summary>
		public int DefaultButtonIndex {
			get { return defaultButtonIndex; } 
			set { defaultButtonIndex = value; } 
		}
		public IWin32Window Owner { 
			get { return owner; } 
			set { owner = value; }
		}
		public DialogResult[] Buttons { 
			get { return buttons; } 
			set { buttons = value; }
		}
	}
	#endregion
}
