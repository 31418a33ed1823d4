/*
 * Lets the user pick which actions of a batch run on a PDF and previews the result. The
 * constructor builds the action collection from the batch and stores the page range and flags.
 * OnLoad fills the checkbox list, builds a preview, may disable Advanced, and starts a one-second
 * timer that clears TopMost. Preview copies the file to a temporary PDF, may delete the batch
 * pages, runs the enabled stationery actions on the copy and shows it. Each new preview, and
 * closing the form, deletes the previous temporary file. Checking a list item toggles its action's
 * Enabled flag. Advanced opens ActionListEditorFrm on the same collection, then reloads the list
 * and previews again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

using renteBex.Core;
using renteBex.Core.UI;
using renteBex.Actions;

using NETCommon.UI.Controls;

namespace renteBex.UI
{
	/// <summary>
	/// Summary description for AskBatchOptionsFrm.
	/// </summary>
	public class AskBatchOptionsFrm : System.Windows.Forms.Form
	{
		private Batch batch;
		string filePath;
		ActionCollection actions;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

    private System.Windows.Forms.Button btnAdvanced;
    private renteBex.Core.UI.PdfViewerControl pdfViewer;
    private GroupHeaderControl groupHeaderControl2;
    private GroupHeaderControl hdrStationery;
    private System.Windows.Forms.CheckBox chkAutoPreview;

    /// <summary>
    /// Page-deletion flag and page range, used only by Preview.
    /// </summary>
    private bool deleteActionPages = false;
    private bool autoPreview = false;
    private int startPage = 0;
    private int endPage = 0;
    private System.Windows.Forms.ColumnHeader colActionRel;
		/// <summary>
		/// Path of the current temporary preview file, or empty when there is none.
		/// </summary>
		private string currentPreview = "";
		/// <summary>
		/// Set from construction until OnLoad, so the CheckedChanged raised by the constructor's
		/// checkbox assignment reaches Preview and returns early. LoadActions also uses it as a
		/// reentrancy guard.
		/// </summary>
		private bool loading = false;
    /// <summary>
    /// Stops listView1_ItemChecked from re-entering when it changes Checked on other items.
    /// </summary>
    private bool isChecking = false;
		private System.ComponentModel.IContainer components = null;

    public AskBatchOptionsFrm(string filePath, Batch batch, bool deleteActionPages, bool autoPreview, int startPage, int endPage)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

      // The form starts on top; the timer started in OnLoad clears this after one second.
      TopMost = true;
      loading = true;
      pdfViewer.SetSimplePreview();
      this.deleteActionPages = deleteActionPages;
      this.autoPreview = autoPreview;
      this.startPage = startPage;
      this.endPage = endPage;
			// Column widths split the client width minus 25 into one third and two thirds.
			// Example: a width of 325 gives 100 and 200.
			listView1.Columns[0].Width = (listView1.ClientRectangle.Width-25)/3;
			listView1.Columns[1].Width = 2*(listView1.ClientRectangle.Width-25)/3;
			listView1.FullRowSelect = true;

			this.filePath = filePath;
			this.batch = batch;
      
			// batch is dereferenced here, so the constructor needs a non-null batch.
			actions = new ActionCollection (batch.CreateActions());
			chkAutoPreview.Checked = autoPreview;
		}

		private void LoadActions()
		{
			if (loading) return;
			loading = true;
			try
			{
				listView1.Items.Clear();
				foreach(IAction action in actions)
				{
					ActionItem item = new ActionItem(action);
					listView1.Items.Add(item);
				}
			}
			finally
			{
				loading = false;				
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// loading must be cleared first, otherwise LoadActions and Preview would return at
			// once.
			loading = false;
			LoadActions();
      Preview();

      // Advanced can be disabled by the application config, or by the batch settings when
      // DisableAdvanced is defined there. Neither path enables it again.
      if(Core.Application.Current.Config.DisableAdvanced) btnAdvanced.Enabled = false;
      // if the client machine will not allow this action it is false already
      if(batch!=null && batch.Settings!=null && batch.Settings.DisableAdvanced && batch.Settings.IsDisableAdvancedDefined)
      {
          btnAdvanced.Enabled = false;
      }

      // A one-shot timer: the handler stops and disposes it on the first tick, after 1000 ms.
      Timer t = new Timer();
			t.Tick += new System.EventHandler (t_Tick);
			t.Interval = 1000;
			t.Start ();
		}

		private void t_Tick (object sender, EventArgs e)
		{
			(sender as System.Windows.Forms.Timer).Stop ();
			(sender as System.Windows.Forms.Timer).Dispose ();
			this.TopMost = false;

		}

    private void btnAdvanced_Click(object sender, System.EventArgs e)
    {
      this.TopMost = false;
      try
      {
        // Each permission takes the batch setting when it is defined there, and otherwise falls
        // back to the application config.
        bool addremoveAllowed = (batch!=null&&batch.Settings!=null && batch.Settings.IsAllowAddRemoveDefined) ? batch.Settings.AllowAddRemove : Core.Application.Current.Config.AllowAddRemove;
        bool changeOrderAllowed = (batch!=null&&batch.Settings!=null && batch.Settings.IsAllowChangeOrderDefined) ? batch.Settings.AllowChangeOrder : Core.Application.Current.Config.AllowChangeOrder;
        bool allowImport = (batch!=null&&batch.Settings!=null && batch.Settings.IsAllowImportDefined) ? batch.Settings.AllowImport : Core.Application.Current.Config.AllowImport;
        ActionListEditorFrm frmAdvanced = new ActionListEditorFrm(actions, addremoveAllowed, changeOrderAllowed, allowImport);
        frmAdvanced.ShowDialog();
        LoadActions();
        Preview();
      }
      finally
      {
        // TopMost is turned off while the child dialog is open and restored even if it throws.
        this.TopMost = true;
      }
    }

    private void ClosePreview()
    {
      //Close old preview
      pdfViewer.CloseDocument();
      // The viewer's document is closed before the temporary file is deleted.
      if(!string.IsNullOrEmpty(currentPreview))
      {
        NETCommon.Shell.FileName.SafeDeleteFile(currentPreview);
      }
      currentPreview = "";
    }

    private void Preview()
    {
      // The old preview is cleared before the guards, so turning auto preview off empties the
      // viewer.
      ClosePreview();


      if (loading) return;
      if (!autoPreview) return;
      // Both the field and the checkbox must be true; chkAutoPreview_CheckedChanged keeps them in
      // step.
      if (!chkAutoPreview.Checked) return;

      try
      {
        //Save a copy of the file and run the actions giving files without interaction
        currentPreview = NETCommon.Shell.FileName.GetTempFile("pdf");
        // Actions run on a temporary copy, so the source file is left unchanged.
        NETCommon.Shell.FileName.SafeCopyFile(filePath, currentPreview, true);
        if (deleteActionPages)
        {
          renteBex.Core.Application.DeleteBatchPages(currentPreview, startPage, endPage);
        }
        ActionContext context = new ActionContext();
        context.IsBatch =false;
        context.Stationeries = renteBex.Core.Application.Current.Stationeries;

        // Only enabled stationery actions run. A failing action is skipped, and a failure anywhere
        // else leaves currentPreview set, so ClosePreview still deletes that file later.
        foreach(IAction action in actions.GetActionsByName("stationery"))
        {
          if(!action.Enabled)
          {
            continue;
          }

          try
          {
            action.Run(currentPreview, context);
          }
          catch(Exception)
          {
          }
        }
        pdfViewer.OpenDocument(currentPreview);
      }
      catch(Exception)
      {
      }
    }

    private void listView1_ItemChecked(object sender, System.Windows.Forms.ItemCheckedEventArgs e)
    {
      if (isChecking) return;
      isChecking = true;
      try
      {
        // Assumes every list item is an ActionItem.
        ActionItem item = e.Item as ActionItem;
        item.Action.Enabled = e.Item.Checked;
        if(item.Action.Name.ToLower()=="stationery")
        {
          Preview();
        }
        // In exclusive mode, checking one item unchecks and disables every other item; the nested
        // ItemChecked events are ignored through isChecking.
        if(item.Checked && renteBex.Core.Application.Current.Config.ExclusiveAct)
        {
          foreach (ActionItem ei in listView1.Items)
          {
            if (ei != item)
            {
              ei.Action.Enabled = false;
              ei.Checked = false;
            }
            else
            {
              ei.Action.Enabled = true;
              ei.Checked = true;
            }
          }
        }
      }
      finally
      {
        isChecking = false;
      }
    }

    private void pdfViewer_DoubleClick(object sender, System.EventArgs e)
    {
      this.TopMost = false;
      try
      {
        // The full viewer opens only when a preview file exists.
        if(!string.IsNullOrEmpty(currentPreview))
        {
          PdfViewerForm.ViewPdf(currentPreview, filePath,"","");
        }
      }
      finally
      {
        this.TopMost = true;
      }
    }

    private void AskBatchOptionsFrm_Load(object sender, System.EventArgs e)
    {
    
    }

    private void chkAutoPreview_CheckedChanged(object sender, System.EventArgs e)
    {
      // The field follows the checkbox so that Preview honors the new state.
      autoPreview = chkAutoPreview.Checked;
      Preview();
    }

    private void btnOK_Click(object sender, System.EventArgs e)
    {
      this.DialogResult = DialogResult.OK;
    }

    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
      base.OnClosing (e);
      // The temporary preview is deleted after the base closing logic runs.
      ClosePreview();
    }

    /// <summary>
    /// Returns the same collection this dialog edited, including the Enabled changes made through
    /// the check boxes.
    /// </summary>
    public ActionCollection ClientActions
		{
			get
			{
				return actions;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AskBatchOptionsFrm));
      this.listView1 = new System.Windows.Forms.ListView();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.colActionRel = new System.Windows.Forms.ColumnHeader();
      this.btnOK = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnAdvanced = new System.Windows.Forms.Button();
      this.pdfViewer = new renteBex.Core.UI.PdfViewerControl();
      this.groupHeaderControl2 = new NETCommon.UI.Controls.GroupHeaderControl();
      this.hdrStationery = new NETCommon.UI.Controls.GroupHeaderControl();
      this.chkAutoPreview = new System.Windows.Forms.CheckBox();
      this.SuspendLayout();
      // 
      // listView1
      // 
      this.listView1.AccessibleDescription = null;
      this.listView1.AccessibleName = null;
      resources.ApplyResources(this.listView1, "listView1");
      this.listView1.BackgroundImage = null;
      this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.listView1.CheckBoxes = true;
      this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.colActionRel});
      this.listView1.Font = null;
      this.listView1.MultiSelect = false;
      this.listView1.Name = "listView1";
      this.listView1.ShowItemToolTips = true;
      this.listView1.UseCompatibleStateImageBehavior = false;
      this.listView1.View = System.Windows.Forms.View.Details;
      this.listView1.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView1_ItemChecked);
      // 
      // columnHeader1
      // 
      resources.ApplyResources(this.columnHeader1, "columnHeader1");
      // 
      // colActionRel
      // 
      resources.ApplyResources(this.colActionRel, "colActionRel");
      // 
      // btnOK
      // 
      this.btnOK.AccessibleDescription = null;
      this.btnOK.AccessibleName = null;
      resources.ApplyResources(this.btnOK, "btnOK");
      this.btnOK.BackgroundImage = null;
      this.btnOK.Font = null;
      this.btnOK.Name = "btnOK";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.AccessibleDescription = null;
      this.btnCancel.AccessibleName = null;
      resources.ApplyResources(this.btnCancel, "btnCancel");
      this.btnCancel.BackgroundImage = null;
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Font = null;
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      // 
      // btnAdvanced
      // 
      this.btnAdvanced.AccessibleDescription = null;
      this.btnAdvanced.AccessibleName = null;
      resources.ApplyResources(this.btnAdvanced, "btnAdvanced");
      this.btnAdvanced.BackgroundImage = null;
      this.btnAdvanced.Font = null;
      this.btnAdvanced.Name = "btnAdvanced";
      this.btnAdvanced.UseVisualStyleBackColor = true;
      this.btnAdvanced.Click += new System.EventHandler(this.btnAdvanced_Click);
      // 
      // pdfViewer
      // 
      this.pdfViewer.AccessibleDescription = null;
      this.pdfViewer.AccessibleName = null;
      resources.ApplyResources(this.pdfViewer, "pdfViewer");
      this.pdfViewer.BackgroundImage = null;
      this.pdfViewer.Font = null;
      this.pdfViewer.Name = "pdfViewer";
      this.pdfViewer.DoubleClick += new System.EventHandler(this.pdfViewer_DoubleClick);
      // 
      // groupHeaderControl2
      // 
      this.groupHeaderControl2.AccessibleDescription = null;
      this.groupHeaderControl2.AccessibleName = null;
      resources.ApplyResources(this.groupHeaderControl2, "groupHeaderControl2");
      this.groupHeaderControl2.BackgroundImage = null;
      this.groupHeaderControl2.Name = "groupHeaderControl2";
      // 
      // hdrStationery
      // 
      this.hdrStationery.AccessibleDescription = null;
      this.hdrStationery.AccessibleName = null;
      resources.ApplyResources(this.hdrStationery, "hdrStationery");
      this.hdrStationery.BackgroundImage = null;
      this.hdrStationery.Name = "hdrStationery";
      // 
      // chkAutoPreview
      // 
      this.chkAutoPreview.AccessibleDescription = null;
      this.chkAutoPreview.AccessibleName = null;
      resources.ApplyResources(this.chkAutoPreview, "chkAutoPreview");
      this.chkAutoPreview.BackgroundImage = null;
      this.chkAutoPreview.Font = null;
      this.chkAutoPreview.Name = "chkAutoPreview";
      this.chkAutoPreview.UseVisualStyleBackColor = true;
      this.chkAutoPreview.CheckedChanged += new System.EventHandler(this.chkAutoPreview_CheckedChanged);
      // 
      // AskBatchOptionsFrm
      // 
      this.AcceptButton = this.btnOK;
      this.AccessibleDescription = null;
      this.AccessibleName = null;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackgroundImage = null;
      this.CancelButton = this.btnCancel;
      this.Controls.Add(this.chkAutoPreview);
      this.Controls.Add(this.groupHeaderControl2);
      this.Controls.Add(this.hdrStationery);
      this.Controls.Add(this.pdfViewer);
      this.Controls.Add(this.btnAdvanced);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.listView1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = null;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "AskBatchOptionsFrm";
      this.ShowIcon = false;
      this.Load += new System.EventHandler(this.AskBatchOptionsFrm_Load);
      this.ResumeLayout(false);
      this.PerformLayout();

		}

		#endregion
	}
}
