using System.Windows.Forms;

namespace VerticalFlow
{
    /// <summary>
    /// A panel of a <see cref="VerticalFlowPanel"/>. When vertical resizing is allowed, its
    /// bottom edge can be dragged to change its height; the flow then lays the panels out again.
    /// </summary>
    public class ResizingPanel : Panel
    {
        /// <summary>
        /// Height of the band along the bottom edge that can be dragged.
        /// </summary>
        const int Grip = 5;

        int dragStart = -1;
        int startHeight;

        /// <summary>
        /// Whether the bottom edge can be dragged.
        /// </summary>
        public bool AllowVerticalresize { get; set; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (AllowVerticalresize && e.Button == MouseButtons.Left && e.Y >= Height - Grip)
            {
                dragStart = e.Y;
                startHeight = Height;
                Capture = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragStart >= 0)
            {
                Height = System.Math.Max(MinimumSize.Height, System.Math.Max(Grip * 2, startHeight + e.Y - dragStart));
            }
            else
            {
                Cursor = AllowVerticalresize && e.Y >= Height - Grip ? Cursors.SizeNS : Cursors.Default;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragStart = -1;
            Capture = false;
        }
    }
}
