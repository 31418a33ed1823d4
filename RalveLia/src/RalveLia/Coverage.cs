/*
 * A read-only dialog that the constructor fills once with one row per page, from 1 to the engine's
 * PageCount. Each row shows GetCoverage's result for the given limit: the coverage, whether the
 * page has text and whether it was detected. The limit also appears in the title.
 */
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using VintaPlugin;

namespace RalveLia
{
    /// <summary>
    /// Shows, page by page, how much of an opened document is covered, whether the page has text,
    /// and whether it counts as blank under the template's coverage limit (in percent).
    /// </summary>
    public class Coverage : Form
    {
        ListView listViewPages;

        public Coverage(VintaEngine engine, float perc)
        {
            InitializeComponent();
            Text = "Coverage (blank under " + perc.ToString(CultureInfo.CurrentCulture) + " %)";
            for (int page = 1; page <= engine.PageCount; page++)
            {
                PageCoverage pc = engine.GetCoverage(page, perc);
                ListViewItem item = new ListViewItem(page.ToString());
                // "0.###" keeps up to three decimals and drops trailing zeros, so 12.5 shows as
                // "12.5 %", with the current culture's separator.
                item.SubItems.Add(pc.coverage.ToString("0.###", CultureInfo.CurrentCulture) + " %");
                item.SubItems.Add(pc.hasText ? "Yes" : "No");
                item.SubItems.Add(pc.detected ? "Yes" : "No");
                listViewPages.Items.Add(item);
            }
        }

        private void InitializeComponent()
        {
            listViewPages = new ListView { Location = new Point(12, 12), Size = new Size(360, 300), View = View.Details, FullRowSelect = true };
            listViewPages.Columns.Add("Page", 60);
            listViewPages.Columns.Add("Coverage", 110);
            listViewPages.Columns.Add("Text", 80);
            listViewPages.Columns.Add("Blank", 80);
            Button buttonClose = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Location = new Point(297, 322) };

            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(384, 357);
            AcceptButton = CancelButton = buttonClose;
            Controls.AddRange(new Control[] { listViewPages, buttonClose });
        }
    }
}
