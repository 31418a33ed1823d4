using System;
using System.Drawing;
using System.Windows.Forms;

namespace RalveLia
{
    /// <summary>
    /// A drop-down list of the named colours; each item is a Color, drawn as a swatch and its name.
    /// Set DrawMode to OwnerDrawFixed for the swatches.
    /// </summary>
    public class ColorComboBox : ComboBox
    {
        /// <summary>
        /// Fills the list with the named colours that are not system colours.
        /// </summary>
        public void InitColors()
        {
            Items.Clear();
            foreach (KnownColor k in Enum.GetValues(typeof(KnownColor)))
            {
                Color c = Color.FromKnownColor(k);
                if (!c.IsSystemColor && c.A == 255)
                {
                    Items.Add(c);
                }
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                Color c = (Color)Items[e.Index];
                Rectangle swatch = new Rectangle(e.Bounds.Left + 2, e.Bounds.Top + 2, 20, e.Bounds.Height - 4);
                using (SolidBrush brush = new SolidBrush(c))
                {
                    e.Graphics.FillRectangle(brush, swatch);
                }
                e.Graphics.DrawRectangle(Pens.Black, swatch);
                TextRenderer.DrawText(e.Graphics, c.Name, e.Font, new Point(swatch.Right + 4, e.Bounds.Top + 1), e.ForeColor);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
