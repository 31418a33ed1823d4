namespace renteBex.Core.UI
{
    using System;
    using System.Windows.Forms;
    using Vintasoft.Imaging.UI;

    /// <summary>
    /// Shows the pages of a PDF; the context menu turns the pages and opens the file in the
    /// system's viewer. A double click on the page reaches the control's DoubleClick handlers.
    /// </summary>
    public class PdfViewerControl : UserControl
    {
        private ImageViewer viewer;
        private ContextMenuStrip menu;
        private string filePath = "";

        public PdfViewerControl()
        {
            viewer = new ImageViewer { Dock = DockStyle.Fill, SizeMode = ImageSizeMode.BestFit };
            viewer.DoubleClick += (s, e) => OnDoubleClick(e);
            menu = new ContextMenuStrip();
            viewer.ContextMenuStrip = menu;
            Controls.Add(viewer);
        }

        public string FilePath
        {
            get { return filePath; }
        }

        /// <summary>
        /// The viewer's own menu: previous and next page, and the system's viewer.
        /// </summary>
        public void ConfigureContextMenu()
        {
            menu.Items.Clear();
            menu.Items.Add("<", null, (s, e) => { if (viewer.FocusedIndex > 0) viewer.FocusedIndex--; });
            menu.Items.Add(">", null, (s, e) => { if (viewer.FocusedIndex < viewer.Images.Count - 1) viewer.FocusedIndex++; });
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add("PDF", null, (s, e) => ProcessOpenDoubleClick());
        }

        /// <summary>
        /// A preview with the first page fitted in and an empty menu that the caller fills.
        /// </summary>
        public void SetSimplePreview()
        {
            menu.Items.Clear();
            viewer.SizeMode = ImageSizeMode.BestFit;
        }

        public void AddContextMenuItem(ToolStripItem item)
        {
            menu.Items.Add(item);
        }

        public void OpenDocument(string filePath)
        {
            CloseDocument();
            viewer.Images.Add(filePath);
            this.filePath = filePath;
        }

        public void CloseDocument()
        {
            viewer.Images.ClearAndDisposeItems();
            filePath = "";
        }

        /// <summary>
        /// Opens the shown document in the system's PDF viewer.
        /// </summary>
        public void ProcessOpenDoubleClick()
        {
            if (!string.IsNullOrEmpty(filePath))
                NETCommon.Shell.FileName.SafeLaunchFile(filePath);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                CloseDocument();
            base.Dispose(disposing);
        }
    }
}
