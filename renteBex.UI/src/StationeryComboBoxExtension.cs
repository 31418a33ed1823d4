/*
 * Fills a ComboBox with one entry per stationery, plus one entry for each of its colour,
 * black-and-white and logo-only variants, and draws those entries itself. Setting the ComboBox,
 * through the property or the constructor, switches it to owner drawing and attaches the measure
 * and draw handlers. Only the constructor also loads the items. In the drop-down list, variant
 * entries are indented under their base entry, but in the edit field they are not.
 */
using System;
using System.Windows.Forms;
using renteBex.Actions.Stationery;
using renteBex.Core;
using System.Drawing;
using NETCommon.DataAccessLayer;
namespace renteBex.UI
{
    class StationeryComboBoxExtension
    {
        /// <summary>
        /// Each assignment attaches another pair of handlers and loads no items, so call
        /// LoadStationeries afterwards.
        /// </summary>
        public ComboBox ComboBox { get { return comboBox; } set { comboBox = value; SetupEvent(); } }

        ComboBox comboBox;


        /// <summary>
        /// Leaves ComboBox unset, so LoadStationeries throws until the property is assigned.
        /// </summary>
        public StationeryComboBoxExtension()
        {
        }



        public StationeryComboBoxExtension(ComboBox comboBox) : this()
        {
            this.comboBox = comboBox;

            SetupEvent();
            LoadStationeries();
        }

        /// <summary>
        /// Appends items without clearing the list. For example, a stationery whose FormName is
        /// "Letter" and which has colour and black-and-white variants adds "Letter", "Letter -
        /// color" and "Letter - bw".
        /// </summary>
        public void LoadStationeries()
        {
            if (ComboBox == null)
                throw new InvalidOperationException("The ComboBox property was not set.");

            foreach (Stationery stat in renteBex.Core.Application.Current.Stationeries)
            {
                StationeryComboBoxItem item = new StationeryComboBoxItem(stat, "");
                comboBox.Items.Add(item);
                if (stat.HasColor)
                {
                    StationeryComboBoxItem item2 = new StationeryComboBoxItem(stat, "color");
                    comboBox.Items.Add(item2);
                }
                if (stat.HasBW)
                {
                    StationeryComboBoxItem item2 = new StationeryComboBoxItem(stat, "bw");
                    comboBox.Items.Add(item2);
                }
                if (stat.HasLogoOnly)
                {
                    StationeryComboBoxItem item2 = new StationeryComboBoxItem(stat, "logo");
                    comboBox.Items.Add(item2);
                }
            
            }


        }

        /// <summary>
        /// Throws when no ComboBox is set, because the handlers have nothing to attach to.
        /// </summary>
        private void SetupEvent()
        {
            if (ComboBox == null)
                throw new InvalidOperationException("The ComboBox property was not set.");

            ComboBox.DrawMode = DrawMode.OwnerDrawFixed;

            ComboBox.DrawItem += new DrawItemEventHandler(comboBox_DrawItem);
            ComboBox.MeasureItem += new MeasureItemEventHandler(ComboBox_MeasureItem);
        }

        /// <summary>
        /// Index -1 means there is no item. Variant entries get 20 extra pixels of width to cover
        /// the indent, and every entry gets 2 extra pixels of height.
        /// </summary>
        private void ComboBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            if (e.Index == -1) return;
            StationeryComboBoxItem item = ComboBox.Items[e.Index] as StationeryComboBoxItem;

             StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;
            SizeF size = e.Graphics.MeasureString(item.ToString(), ComboBox.Font);
            if (!string.IsNullOrEmpty(item.Subtype)) size.Width += 20;
            
            e.ItemWidth = (int)size.Width;
            e.ItemHeight = (int)size.Height+2;
        }
        /// <summary>
        /// Fills the whole bounds before drawing text so the previous content is erased. Selected
        /// items use the highlight brushes.
        /// </summary>
        void comboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            int index = e.Index;
            if (index == -1)
                return;
           
                StationeryComboBoxItem item = ComboBox.Items[index] as StationeryComboBoxItem;
                string text = item.ToString();
                bool indent = !string.IsNullOrEmpty(item.Subtype);
                int subtypeIndent = 10;
                Graphics g = e.Graphics;
                Rectangle bounds = e.Bounds;
                StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Center;

                Brush text_brush;
                Brush background_brush;

                Font f = ComboBox.Font;

                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    text_brush = SystemBrushes.HighlightText; ;
                    background_brush = SystemBrushes.MenuHighlight;
                }
                else
                {
                    text_brush = SystemBrushes.WindowText;

                    background_brush = SystemBrushes.Window;
                }

                // draw background
                g.FillRectangle(background_brush, bounds);

                // shrink the bounds
                if (indent && !((e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit))
                {
                    // Variant entries move 10 pixels right only in the list. In the edit field
                    // (ComboBoxEdit state) they are drawn flush left.
                    bounds.X += subtypeIndent;
                    bounds.Width -= subtypeIndent;
                }

                g.DrawString(text, f, text_brush,
                  bounds, format);

                Console.WriteLine(string.Format("{1}: {0}",
                  e.State, e.Index));
          

            
        }
    }

    /// <summary>
    /// Pairs a stationery with a variant name, where an empty subtype marks the base entry.
    /// </summary>
    class StationeryComboBoxItem
    {
        public Stationery Stationery { get; set; }
        public string Subtype { get; set; }
        public StationeryComboBoxItem(Stationery stat, string subtype)
        {
            this.Stationery = stat;
            Subtype = subtype;
        }
        public StationeryComboBoxItem()
        {
            this.Stationery = null;
            Subtype = "";
        }
        /// <summary>
        /// Text is FormName, followed by " - " and the subtype for variants. This needs a non-null
        /// Stationery.
        /// </summary>
        public override string ToString()
        {
            string x = Stationery.FormName;
            if (!string.IsNullOrEmpty(Subtype))
            {
                x = x + " - "+Subtype;
            }

            return x;
        }
    }
}
