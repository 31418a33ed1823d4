using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NETCommon.UI
{
	/// <summary>
	/// The program's icon in the notification area. A click shows Form (or, without a form, the
	/// context menu); a double click raises DoubleClick.
	/// </summary>
	public class TrayIcon : Component
	{
		private Form form;

		public TrayIcon()
		{
			Nif = new NotifyIcon();
			Nif.MouseClick += (s, e) => { if (e.Button == MouseButtons.Left) ProcessClick(); };
			Nif.DoubleClick += (s, e) => { if (DoubleClick != null) DoubleClick(this, e); };
		}

		public TrayIcon(IContainer container) : this()
		{
			container.Add(this);
		}

		public event EventHandler DoubleClick;

		public NotifyIcon Nif { get; private set; }

		public Form Form
		{
			get { return form; }
			set { form = value; }
		}

		public ContextMenuStrip ContextMenuStrip
		{
			get { return Nif.ContextMenuStrip; }
			set { Nif.ContextMenuStrip = value; }
		}

		public Icon Icon
		{
			get { return Nif.Icon; }
			set
			{
				Nif.Icon = value;
				Nif.Visible = value != null;
			}
		}

		/// <summary>
		/// The tooltip; cut to the 63 characters a notification icon can show.
		/// </summary>
		public string Text
		{
			get { return Nif.Text; }
			set { Nif.Text = value != null && value.Length > 63 ? value.Substring(0, 63) : value; }
		}

		public void ProcessClick()
		{
			if (form != null)
			{
				form.Show();
				if (form.WindowState == FormWindowState.Minimized) form.WindowState = FormWindowState.Normal;
				form.Activate();
			}
			else if (ContextMenuStrip != null)
				ContextMenuStrip.Show(Cursor.Position);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && Nif != null)
			{
				Nif.Visible = false;
				Nif.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
