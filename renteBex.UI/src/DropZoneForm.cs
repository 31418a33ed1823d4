using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace renteBex.UI
{
	/// <summary>
	/// A small window that stays on top: PDF files dropped on it are received by the client as if
	/// they had been printed. It can be dragged by its face and closed from its menu.
	/// </summary>
	public class DropZoneForm : Form
	{
		private MainFormClient mainForm;
		private Label label;
		private NETCommon.DragDropHandler handler;
		private Point dragStart;

		public DropZoneForm(MainFormClient mainForm)
		{
			this.mainForm = mainForm;
			label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = "renteBex.NET\r\nPDF", BackColor = Color.SteelBlue, ForeColor = Color.White };
			label.MouseDown += (s, e) => dragStart = e.Location;
			label.MouseMove += (s, e) =>
			{
				if (e.Button == MouseButtons.Left)
					Location = new Point(Location.X + e.X - dragStart.X, Location.Y + e.Y - dragStart.Y);
			};
			label.ContextMenuStrip = new ContextMenuStrip();
			label.ContextMenuStrip.Items.Add("Close", null, (s, e) => this.mainForm.HideDropZone());
			Controls.Add(label);
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Size = new Size(96, 96);
			Rectangle area = Screen.PrimaryScreen.WorkingArea;
			Location = new Point(area.Right - Width - 16, area.Bottom - Height - 16);
			Text = "renteBex.NET";

			handler = new NETCommon.DragDropHandler(label, new string[] { "pdf" });
			handler.Drop += (s, e) => this.mainForm.ReceiveFilesUI(e.Files.ToArray());
		}
	}
}
