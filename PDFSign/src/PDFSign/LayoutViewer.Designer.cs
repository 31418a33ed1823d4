namespace PDFSign
{
    partial class LayoutViewer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayoutViewer));
            Vintasoft.Imaging.Utils.WinFormsSystemClipboard winFormsSystemClipboard1 = new Vintasoft.Imaging.Utils.WinFormsSystemClipboard();
            Vintasoft.Imaging.UI.ThumbnailAppearance thumbnailAppearance1 = new Vintasoft.Imaging.UI.ThumbnailAppearance();
            Vintasoft.Imaging.UI.ThumbnailAppearance thumbnailAppearance2 = new Vintasoft.Imaging.UI.ThumbnailAppearance();
            Vintasoft.Imaging.UI.ThumbnailAppearance thumbnailAppearance3 = new Vintasoft.Imaging.UI.ThumbnailAppearance();
            Vintasoft.Imaging.UI.ThumbnailAppearance thumbnailAppearance4 = new Vintasoft.Imaging.UI.ThumbnailAppearance();
            Vintasoft.Imaging.UI.ThumbnailAppearance thumbnailAppearance5 = new Vintasoft.Imaging.UI.ThumbnailAppearance();
            Vintasoft.Imaging.UI.ThumbnailCaption thumbnailCaption1 = new Vintasoft.Imaging.UI.ThumbnailCaption();
            Vintasoft.Imaging.Codecs.Decoders.RenderingSettings renderingSettings1 = new Vintasoft.Imaging.Codecs.Decoders.RenderingSettings();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.thumbnailViewer1 = new Vintasoft.Imaging.UI.ThumbnailViewer();
            this.contextMenuStripThumb = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addSignatureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeSignatureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageViewer1 = new Vintasoft.Imaging.UI.ImageViewer();
            this.contextMenuStripViewer = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuFirstPage = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPrevPage = new System.Windows.Forms.ToolStripMenuItem();
            this.menuNextPage = new System.Windows.Forms.ToolStripMenuItem();
            this.menuLastPage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuActualView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuBestFit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFitWidth = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFitHeight = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuZoomIn = new System.Windows.Forms.ToolStripMenuItem();
            this.menuZoomOut = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem18 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabelDoc = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxPdf = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripButtonPdf = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelPage = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxPage = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabelTPages = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonPrev = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNext = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabelPages = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelZoom = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonZoomIn = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonZoomOut = new System.Windows.Forms.ToolStripButton();
            this.toolStripTextBoxZoom = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSplitButtonZoom = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMenuItem25 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem33 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem50 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem75 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem100 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem125 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem150 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem200 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem300 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem400 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemBestFit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFitWidth = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFitHeight = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonBestFit = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFitWidth = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFitHeight = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonActual = new System.Windows.Forms.ToolStripButton();
            this.checkBoxRuntime = new System.Windows.Forms.CheckBox();
            this.checkBoxPage = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.contextMenuStripThumb.SuspendLayout();
            this.contextMenuStripViewer.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.thumbnailViewer1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.imageViewer1);
            // 
            // thumbnailViewer1
            // 
            this.thumbnailViewer1.AllowDrop = true;
            resources.ApplyResources(this.thumbnailViewer1, "thumbnailViewer1");
            this.thumbnailViewer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.thumbnailViewer1.Clipboard = winFormsSystemClipboard1;
            this.thumbnailViewer1.ContextMenuStrip = this.contextMenuStripThumb;
            thumbnailAppearance1.BackColor = System.Drawing.Color.FromArgb(170, 238, 253);
            thumbnailAppearance1.BorderColor = System.Drawing.Color.Gray;
            thumbnailAppearance1.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            thumbnailAppearance1.BorderWidth = 1;
            this.thumbnailViewer1.FocusedThumbnailAppearance = thumbnailAppearance1;
            thumbnailAppearance2.BackColor = System.Drawing.Color.FromArgb(170, 238, 253);
            thumbnailAppearance2.BorderColor = System.Drawing.Color.Gray;
            thumbnailAppearance2.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Dotted;
            thumbnailAppearance2.BorderWidth = 1;
            this.thumbnailViewer1.HoveredThumbnailAppearance = thumbnailAppearance2;
            this.thumbnailViewer1.ImageRotationAngle = 0;
            this.thumbnailViewer1.MasterViewer = this.imageViewer1;
            this.thumbnailViewer1.MultiSelect = false;
            this.thumbnailViewer1.Name = "thumbnailViewer1";
            thumbnailAppearance3.BackColor = System.Drawing.Color.Transparent;
            thumbnailAppearance3.BorderColor = System.Drawing.Color.Gray;
            thumbnailAppearance3.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            thumbnailAppearance3.BorderWidth = 1;
            this.thumbnailViewer1.NotReadyThumbnailAppearance = thumbnailAppearance3;
            thumbnailAppearance4.BackColor = System.Drawing.Color.Transparent;
            thumbnailAppearance4.BorderColor = System.Drawing.Color.FromArgb(170, 238, 253);
            thumbnailAppearance4.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            thumbnailAppearance4.BorderWidth = 1;
            this.thumbnailViewer1.SelectedThumbnailAppearance = thumbnailAppearance4;
            thumbnailAppearance5.BackColor = System.Drawing.Color.Transparent;
            thumbnailAppearance5.BorderColor = System.Drawing.Color.Gray;
            thumbnailAppearance5.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            thumbnailAppearance5.BorderWidth = 1;
            this.thumbnailViewer1.ThumbnailAppearance = thumbnailAppearance5;
            thumbnailCaption1.CaptionFormat = "Page {PageNumber}";
            thumbnailCaption1.IsVisible = true;
            thumbnailCaption1.Padding = new Vintasoft.Imaging.PaddingF(0F, 0F, 0F, 0F);
            thumbnailCaption1.TextColor = System.Drawing.Color.Black;
            this.thumbnailViewer1.ThumbnailCaption = thumbnailCaption1;
            this.thumbnailViewer1.ThumbnailContextMenuStrip = this.contextMenuStripThumb;
            this.thumbnailViewer1.ThumbnailImagePadding = new Vintasoft.Imaging.PaddingF(0F, 0F, 0F, 16F);
            this.thumbnailViewer1.ThumbnailMargin = new System.Windows.Forms.Padding(3);
            this.thumbnailViewer1.ThumbnailSize = new System.Drawing.Size(140, 156);
            this.thumbnailViewer1.ThumbnailPainted += new System.EventHandler<Vintasoft.Imaging.UI.ThumbnailPaintEventArgs>(this.thumbnailViewer1_ThumbnailPainted);
            // 
            // contextMenuStripThumb
            // 
            this.contextMenuStripThumb.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addSignatureToolStripMenuItem,
            this.removeSignatureToolStripMenuItem});
            this.contextMenuStripThumb.Name = "contextMenuStripViewer";
            resources.ApplyResources(this.contextMenuStripThumb, "contextMenuStripThumb");
            this.contextMenuStripThumb.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.contextMenuStripThumb_Closed);
            this.contextMenuStripThumb.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripThumb_Opening);
            this.contextMenuStripThumb.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStripThumb_ItemClicked);
            // 
            // addSignatureToolStripMenuItem
            // 
            resources.ApplyResources(this.addSignatureToolStripMenuItem, "addSignatureToolStripMenuItem");
            this.addSignatureToolStripMenuItem.Name = "addSignatureToolStripMenuItem";
            // 
            // removeSignatureToolStripMenuItem
            // 
            resources.ApplyResources(this.removeSignatureToolStripMenuItem, "removeSignatureToolStripMenuItem");
            this.removeSignatureToolStripMenuItem.Name = "removeSignatureToolStripMenuItem";
            // 
            // imageViewer1
            // 
            this.imageViewer1.AllowDrop = true;
            this.imageViewer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.imageViewer1.CatchVisualToolExceptions = true;
            this.imageViewer1.Clipboard = winFormsSystemClipboard1;
            this.imageViewer1.ContextMenuStrip = this.contextMenuStripViewer;
            resources.ApplyResources(this.imageViewer1, "imageViewer1");
            this.imageViewer1.ImageRenderingSettings = renderingSettings1;
            this.imageViewer1.ImageRotationAngle = 0;
            this.imageViewer1.Name = "imageViewer1";
            this.imageViewer1.FocusedIndexChanged += new System.EventHandler<Vintasoft.Imaging.UI.FocusedIndexChangedEventArgs>(this.imageViewer1_FocusedIndexChanged);
            // 
            // contextMenuStripViewer
            // 
            this.contextMenuStripViewer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFirstPage,
            this.menuPrevPage,
            this.menuNextPage,
            this.menuLastPage,
            this.toolStripMenuItem1,
            this.menuActualView,
            this.menuBestFit,
            this.menuFitWidth,
            this.menuFitHeight,
            this.toolStripMenuItem2,
            this.menuZoomIn,
            this.menuZoomOut,
            this.zoomToolStripMenuItem,
            this.toolStripMenuItem18});
            this.contextMenuStripViewer.Name = "contextMenuStripViewer";
            resources.ApplyResources(this.contextMenuStripViewer, "contextMenuStripViewer");
            // 
            // menuFirstPage
            // 
            resources.ApplyResources(this.menuFirstPage, "menuFirstPage");
            this.menuFirstPage.Name = "menuFirstPage";
            this.menuFirstPage.Click += new System.EventHandler(this.menuFirstPage_Click);
            // 
            // menuPrevPage
            // 
            resources.ApplyResources(this.menuPrevPage, "menuPrevPage");
            this.menuPrevPage.Name = "menuPrevPage";
            this.menuPrevPage.Click += new System.EventHandler(this.menuPrevPage_Click);
            // 
            // menuNextPage
            // 
            resources.ApplyResources(this.menuNextPage, "menuNextPage");
            this.menuNextPage.Name = "menuNextPage";
            this.menuNextPage.Click += new System.EventHandler(this.menuNextPage_Click);
            // 
            // menuLastPage
            // 
            resources.ApplyResources(this.menuLastPage, "menuLastPage");
            this.menuLastPage.Name = "menuLastPage";
            this.menuLastPage.Click += new System.EventHandler(this.menuLastPage_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // menuActualView
            // 
            resources.ApplyResources(this.menuActualView, "menuActualView");
            this.menuActualView.Name = "menuActualView";
            this.menuActualView.Click += new System.EventHandler(this.menuActualView_Click);
            // 
            // menuBestFit
            // 
            resources.ApplyResources(this.menuBestFit, "menuBestFit");
            this.menuBestFit.Name = "menuBestFit";
            this.menuBestFit.Click += new System.EventHandler(this.menuBestFit_Click);
            // 
            // menuFitWidth
            // 
            resources.ApplyResources(this.menuFitWidth, "menuFitWidth");
            this.menuFitWidth.Name = "menuFitWidth";
            this.menuFitWidth.Click += new System.EventHandler(this.menuFitWidth_Click);
            // 
            // menuFitHeight
            // 
            resources.ApplyResources(this.menuFitHeight, "menuFitHeight");
            this.menuFitHeight.Name = "menuFitHeight";
            this.menuFitHeight.Click += new System.EventHandler(this.menuFitHeight_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // menuZoomIn
            // 
            resources.ApplyResources(this.menuZoomIn, "menuZoomIn");
            this.menuZoomIn.Name = "menuZoomIn";
            this.menuZoomIn.Click += new System.EventHandler(this.menuZoomIn_Click);
            // 
            // menuZoomOut
            // 
            resources.ApplyResources(this.menuZoomOut, "menuZoomOut");
            this.menuZoomOut.Name = "menuZoomOut";
            this.menuZoomOut.Click += new System.EventHandler(this.menuZoomOut_Click);
            // 
            // zoomToolStripMenuItem
            // 
            this.zoomToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem5,
            this.toolStripMenuItem14,
            this.toolStripMenuItem6,
            this.toolStripMenuItem7,
            this.toolStripMenuItem8,
            this.toolStripMenuItem9,
            this.toolStripMenuItem10,
            this.toolStripMenuItem11,
            this.toolStripMenuItem12,
            this.toolStripMenuItem13,
            this.toolStripMenuItem15});
            this.zoomToolStripMenuItem.Name = "zoomToolStripMenuItem";
            resources.ApplyResources(this.zoomToolStripMenuItem, "zoomToolStripMenuItem");
            this.zoomToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.zoomToolStripMenuItem_DropDownItemClicked);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            // 
            // toolStripMenuItem14
            // 
            this.toolStripMenuItem14.Name = "toolStripMenuItem14";
            resources.ApplyResources(this.toolStripMenuItem14, "toolStripMenuItem14");
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            resources.ApplyResources(this.toolStripMenuItem10, "toolStripMenuItem10");
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            resources.ApplyResources(this.toolStripMenuItem11, "toolStripMenuItem11");
            // 
            // toolStripMenuItem12
            // 
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            resources.ApplyResources(this.toolStripMenuItem12, "toolStripMenuItem12");
            // 
            // toolStripMenuItem13
            // 
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            resources.ApplyResources(this.toolStripMenuItem13, "toolStripMenuItem13");
            // 
            // toolStripMenuItem15
            // 
            this.toolStripMenuItem15.Name = "toolStripMenuItem15";
            resources.ApplyResources(this.toolStripMenuItem15, "toolStripMenuItem15");
            // 
            // toolStripMenuItem18
            // 
            this.toolStripMenuItem18.Name = "toolStripMenuItem18";
            resources.ApplyResources(this.toolStripMenuItem18, "toolStripMenuItem18");
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelDoc,
            this.toolStripTextBoxPdf,
            this.toolStripButtonPdf,
            this.toolStripSeparator9,
            this.toolStripLabelPage,
            this.toolStripTextBoxPage,
            this.toolStripLabelTPages,
            this.toolStripButtonPrev,
            this.toolStripButtonNext,
            this.toolStripLabelPages,
            this.toolStripSeparator1,
            this.toolStripLabelZoom,
            this.toolStripButtonZoomIn,
            this.toolStripButtonZoomOut,
            this.toolStripTextBoxZoom,
            this.toolStripSplitButtonZoom,
            this.toolStripButtonBestFit,
            this.toolStripButtonFitWidth,
            this.toolStripButtonFitHeight,
            this.toolStripButtonActual});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripLabelDoc
            // 
            this.toolStripLabelDoc.Name = "toolStripLabelDoc";
            resources.ApplyResources(this.toolStripLabelDoc, "toolStripLabelDoc");
            // 
            // toolStripTextBoxPdf
            // 
            this.toolStripTextBoxPdf.AcceptsReturn = true;
            resources.ApplyResources(this.toolStripTextBoxPdf, "toolStripTextBoxPdf");
            this.toolStripTextBoxPdf.Name = "toolStripTextBoxPdf";
            this.toolStripTextBoxPdf.ReadOnly = true;
            // 
            // toolStripButtonPdf
            // 
            this.toolStripButtonPdf.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonPdf, "toolStripButtonPdf");
            this.toolStripButtonPdf.Name = "toolStripButtonPdf";
            this.toolStripButtonPdf.Click += new System.EventHandler(this.toolStripButtonPdf_Click_1);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // toolStripLabelPage
            // 
            resources.ApplyResources(this.toolStripLabelPage, "toolStripLabelPage");
            this.toolStripLabelPage.Name = "toolStripLabelPage";
            // 
            // toolStripTextBoxPage
            // 
            resources.ApplyResources(this.toolStripTextBoxPage, "toolStripTextBoxPage");
            this.toolStripTextBoxPage.Name = "toolStripTextBoxPage";
            this.toolStripTextBoxPage.Leave += new System.EventHandler(this.toolStripTextBoxPage_Leave);
            this.toolStripTextBoxPage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.toolStripTextBoxPage_KeyPress);
            // 
            // toolStripLabelTPages
            // 
            this.toolStripLabelTPages.Name = "toolStripLabelTPages";
            resources.ApplyResources(this.toolStripLabelTPages, "toolStripLabelTPages");
            // 
            // toolStripButtonPrev
            // 
            this.toolStripButtonPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonPrev, "toolStripButtonPrev");
            this.toolStripButtonPrev.Name = "toolStripButtonPrev";
            this.toolStripButtonPrev.Click += new System.EventHandler(this.toolStripButtonPrev_Click_1);
            // 
            // toolStripButtonNext
            // 
            this.toolStripButtonNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonNext, "toolStripButtonNext");
            this.toolStripButtonNext.Name = "toolStripButtonNext";
            this.toolStripButtonNext.Click += new System.EventHandler(this.toolStripButtonNext_Click_1);
            // 
            // toolStripLabelPages
            // 
            this.toolStripLabelPages.Name = "toolStripLabelPages";
            resources.ApplyResources(this.toolStripLabelPages, "toolStripLabelPages");
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripLabelZoom
            // 
            resources.ApplyResources(this.toolStripLabelZoom, "toolStripLabelZoom");
            this.toolStripLabelZoom.Name = "toolStripLabelZoom";
            // 
            // toolStripButtonZoomIn
            // 
            this.toolStripButtonZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonZoomIn, "toolStripButtonZoomIn");
            this.toolStripButtonZoomIn.Name = "toolStripButtonZoomIn";
            this.toolStripButtonZoomIn.Click += new System.EventHandler(this.toolStripButtonZoomIn_Click);
            // 
            // toolStripButtonZoomOut
            // 
            this.toolStripButtonZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonZoomOut, "toolStripButtonZoomOut");
            this.toolStripButtonZoomOut.Name = "toolStripButtonZoomOut";
            this.toolStripButtonZoomOut.Click += new System.EventHandler(this.toolStripButtonZoomOut_Click);
            // 
            // toolStripTextBoxZoom
            // 
            resources.ApplyResources(this.toolStripTextBoxZoom, "toolStripTextBoxZoom");
            this.toolStripTextBoxZoom.Name = "toolStripTextBoxZoom";
            this.toolStripTextBoxZoom.Enter += new System.EventHandler(this.toolStripTextBoxZoom_Enter);
            this.toolStripTextBoxZoom.Leave += new System.EventHandler(this.toolStripTextBoxZoom_Leave);
            this.toolStripTextBoxZoom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.toolStripTextBoxZoom_KeyPress);
            // 
            // toolStripSplitButtonZoom
            // 
            this.toolStripSplitButtonZoom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButtonZoom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem25,
            this.toolStripMenuItem33,
            this.toolStripMenuItem50,
            this.toolStripMenuItem75,
            this.toolStripMenuItem100,
            this.toolStripMenuItem125,
            this.toolStripMenuItem150,
            this.toolStripMenuItem200,
            this.toolStripMenuItem300,
            this.toolStripMenuItem400,
            this.toolStripMenuItem3,
            this.toolStripMenuItemBestFit,
            this.toolStripMenuItemFitWidth,
            this.toolStripMenuItemFitHeight});
            resources.ApplyResources(this.toolStripSplitButtonZoom, "toolStripSplitButtonZoom");
            this.toolStripSplitButtonZoom.Name = "toolStripSplitButtonZoom";
            this.toolStripSplitButtonZoom.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripSplitButtonZoom_DropDownItemClicked);
            // 
            // toolStripMenuItem25
            // 
            this.toolStripMenuItem25.Name = "toolStripMenuItem25";
            resources.ApplyResources(this.toolStripMenuItem25, "toolStripMenuItem25");
            // 
            // toolStripMenuItem33
            // 
            this.toolStripMenuItem33.Name = "toolStripMenuItem33";
            resources.ApplyResources(this.toolStripMenuItem33, "toolStripMenuItem33");
            // 
            // toolStripMenuItem50
            // 
            this.toolStripMenuItem50.Name = "toolStripMenuItem50";
            resources.ApplyResources(this.toolStripMenuItem50, "toolStripMenuItem50");
            // 
            // toolStripMenuItem75
            // 
            this.toolStripMenuItem75.Name = "toolStripMenuItem75";
            resources.ApplyResources(this.toolStripMenuItem75, "toolStripMenuItem75");
            // 
            // toolStripMenuItem100
            // 
            this.toolStripMenuItem100.Name = "toolStripMenuItem100";
            resources.ApplyResources(this.toolStripMenuItem100, "toolStripMenuItem100");
            // 
            // toolStripMenuItem125
            // 
            this.toolStripMenuItem125.Name = "toolStripMenuItem125";
            resources.ApplyResources(this.toolStripMenuItem125, "toolStripMenuItem125");
            // 
            // toolStripMenuItem150
            // 
            this.toolStripMenuItem150.Name = "toolStripMenuItem150";
            resources.ApplyResources(this.toolStripMenuItem150, "toolStripMenuItem150");
            // 
            // toolStripMenuItem200
            // 
            this.toolStripMenuItem200.Name = "toolStripMenuItem200";
            resources.ApplyResources(this.toolStripMenuItem200, "toolStripMenuItem200");
            // 
            // toolStripMenuItem300
            // 
            this.toolStripMenuItem300.Name = "toolStripMenuItem300";
            resources.ApplyResources(this.toolStripMenuItem300, "toolStripMenuItem300");
            // 
            // toolStripMenuItem400
            // 
            this.toolStripMenuItem400.Name = "toolStripMenuItem400";
            resources.ApplyResources(this.toolStripMenuItem400, "toolStripMenuItem400");
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // toolStripMenuItemBestFit
            // 
            resources.ApplyResources(this.toolStripMenuItemBestFit, "toolStripMenuItemBestFit");
            this.toolStripMenuItemBestFit.Name = "toolStripMenuItemBestFit";
            // 
            // toolStripMenuItemFitWidth
            // 
            resources.ApplyResources(this.toolStripMenuItemFitWidth, "toolStripMenuItemFitWidth");
            this.toolStripMenuItemFitWidth.Name = "toolStripMenuItemFitWidth";
            // 
            // toolStripMenuItemFitHeight
            // 
            resources.ApplyResources(this.toolStripMenuItemFitHeight, "toolStripMenuItemFitHeight");
            this.toolStripMenuItemFitHeight.Name = "toolStripMenuItemFitHeight";
            // 
            // toolStripButtonBestFit
            // 
            this.toolStripButtonBestFit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonBestFit, "toolStripButtonBestFit");
            this.toolStripButtonBestFit.Name = "toolStripButtonBestFit";
            this.toolStripButtonBestFit.Click += new System.EventHandler(this.toolStripButtonBestFit_Click);
            // 
            // toolStripButtonFitWidth
            // 
            this.toolStripButtonFitWidth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonFitWidth, "toolStripButtonFitWidth");
            this.toolStripButtonFitWidth.Name = "toolStripButtonFitWidth";
            this.toolStripButtonFitWidth.Click += new System.EventHandler(this.toolStripButtonFitWidth_Click);
            // 
            // toolStripButtonFitHeight
            // 
            this.toolStripButtonFitHeight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonFitHeight, "toolStripButtonFitHeight");
            this.toolStripButtonFitHeight.Name = "toolStripButtonFitHeight";
            this.toolStripButtonFitHeight.Click += new System.EventHandler(this.toolStripButtonFitHeight_Click);
            // 
            // toolStripButtonActual
            // 
            this.toolStripButtonActual.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonActual, "toolStripButtonActual");
            this.toolStripButtonActual.Name = "toolStripButtonActual";
            this.toolStripButtonActual.Click += new System.EventHandler(this.toolStripButtonActual_Click);
            // 
            // checkBoxRuntime
            // 
            resources.ApplyResources(this.checkBoxRuntime, "checkBoxRuntime");
            this.checkBoxRuntime.Name = "checkBoxRuntime";
            this.checkBoxRuntime.UseVisualStyleBackColor = true;
            // 
            // checkBoxPage
            // 
            resources.ApplyResources(this.checkBoxPage, "checkBoxPage");
            this.checkBoxPage.Name = "checkBoxPage";
            this.checkBoxPage.UseVisualStyleBackColor = true;
            this.checkBoxPage.CheckedChanged += new System.EventHandler(this.checkBoxPage_CheckedChanged);
            // 
            // LayoutViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxPage);
            this.Controls.Add(this.checkBoxRuntime);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.MinimizeBox = false;
            this.Name = "LayoutViewer";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.contextMenuStripThumb.ResumeLayout(false);
            this.contextMenuStripViewer.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Vintasoft.Imaging.UI.ImageViewer imageViewer1;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabelDoc;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxPdf;
        private System.Windows.Forms.ToolStripButton toolStripButtonPdf;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripLabel toolStripLabelPage;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxPage;
        private System.Windows.Forms.ToolStripButton toolStripButtonPrev;
        private System.Windows.Forms.ToolStripButton toolStripButtonNext;
        private System.Windows.Forms.ToolStripLabel toolStripLabelPages;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabelZoom;
        private System.Windows.Forms.ToolStripButton toolStripButtonZoomIn;
        private System.Windows.Forms.ToolStripButton toolStripButtonZoomOut;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxZoom;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButtonZoom;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem25;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem33;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem50;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem75;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem100;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem125;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem150;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem200;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem300;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem400;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemBestFit;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFitWidth;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFitHeight;
        private System.Windows.Forms.ToolStripButton toolStripButtonBestFit;
        private System.Windows.Forms.ToolStripButton toolStripButtonFitWidth;
        private System.Windows.Forms.ToolStripButton toolStripButtonFitHeight;
        private System.Windows.Forms.ToolStripButton toolStripButtonActual;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripViewer;
        private System.Windows.Forms.ToolStripMenuItem menuFirstPage;
        private System.Windows.Forms.ToolStripMenuItem menuPrevPage;
        private System.Windows.Forms.ToolStripMenuItem menuNextPage;
        private System.Windows.Forms.ToolStripMenuItem menuLastPage;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem menuActualView;
        private System.Windows.Forms.ToolStripMenuItem menuBestFit;
        private System.Windows.Forms.ToolStripMenuItem menuFitWidth;
        private System.Windows.Forms.ToolStripMenuItem menuFitHeight;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem menuZoomIn;
        private System.Windows.Forms.ToolStripMenuItem menuZoomOut;
        private System.Windows.Forms.ToolStripMenuItem zoomToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem14;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem12;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem13;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem15;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem18;
        private System.Windows.Forms.ToolStripLabel toolStripLabelTPages;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Vintasoft.Imaging.UI.ThumbnailViewer thumbnailViewer1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripThumb;
        private System.Windows.Forms.ToolStripMenuItem addSignatureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeSignatureToolStripMenuItem;
        private System.Windows.Forms.CheckBox checkBoxRuntime;
        private System.Windows.Forms.CheckBox checkBoxPage;
    }
}
