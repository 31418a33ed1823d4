using System.Drawing;
using System.Windows.Forms;

namespace VerticalFlow
{
    /// <summary>
    /// Lays its panels out top to bottom, starting a new column to the right when the next one
    /// doesn't fit below the last. As with docking, the panel added last comes first.
    /// </summary>
    public class VerticalFlowPanel : Panel
    {
        /// <summary>
        /// Space around and between the panels.
        /// </summary>
        const int Gap = 8;

        public VerticalFlowPanel()
        {
            AutoScroll = true;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            Point origin = AutoScrollPosition;
            int x = Gap, y = Gap, columnWidth = 0;
            for (int i = Controls.Count - 1; i >= 0; i--)
            {
                Control c = Controls[i];
                if (!c.Visible)
                    continue;
                if (y > Gap && y + c.Height + Gap > ClientSize.Height)
                {
                    x += columnWidth + Gap;
                    y = Gap;
                    columnWidth = 0;
                }
                c.Location = new Point(origin.X + x, origin.Y + y);
                y += c.Height + Gap;
                columnWidth = System.Math.Max(columnWidth, c.Width);
            }
        }
    }
}
