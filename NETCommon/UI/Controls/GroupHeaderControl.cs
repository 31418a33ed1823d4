/*
 * Draws a bold caption with a separator line under it, and repaints when the text changes or the
 * control is resized.
 */
using System.Drawing;
using System.Windows.Forms;

namespace NETCommon.UI.Controls
{
	/// <summary>
	/// A section title: the text in bold with a line under it.
	/// </summary>
	public class GroupHeaderControl : Control
	{
		public GroupHeaderControl()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
			TabStop = false;
		}

		protected override void OnTextChanged(System.EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (Font bold = new Font(Font, FontStyle.Bold))
			{
				Size size = TextRenderer.MeasureText(e.Graphics, Text, bold);
				TextRenderer.DrawText(e.Graphics, Text, bold, new Point(0, 0), ForeColor);
				// The line sits one pixel below the text but stays inside the control, e.g. text
				// 15 pixels high in a 12-pixel control draws the line at y 11.
				int y = System.Math.Min(size.Height + 1, Height - 1);
				e.Graphics.DrawLine(SystemPens.ControlDark, 0, y, Width, y);
			}
		}
	}
}
