/*
 * Edits an action collection inside a dialog. The constructor gives the caller's collection to the
 * settings control together with the editing limits, and clears attachment fields on any action
 * named "Attachments". Pressing OK saves the profile and loads the actions as XML into the
 * application's client actions. It then checks the list, and the dialog closes with OK only if no
 * warning was raised. Closing the dialog without OK still saves the profile if it changed.
 */
using System;
using System.Text;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

using renteBex.Core.UI;

namespace renteBex.UI
{
	/// <summary>
	/// Summary description for ActionListEditorFrm.
	/// </summary>
	public class ActionListEditorFrm : System.Windows.Forms.Form
	{
		ActionSettingsControl actionSettingsControl1;
		System.Windows.Forms.Button btnOK;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set when OK is clicked. OK has already saved, so OnClosed skips its own save even when a
		/// warning kept the dialog open and it is later closed another way.
		/// </summary>
		private bool okPressed = false;
		public ActionListEditorFrm(renteBex.Core.ActionCollection actions, bool allowAddRemove, bool allowChangeOrder, bool allowImport)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();


			actionSettingsControl1.ExclusiveAct = renteBex.Core.Application.Current.Config.ExclusiveAct;
	
			
			actionSettingsControl1.DisableEditing(allowAddRemove, allowChangeOrder, allowImport);

			// InitializeComponent sets this to true, so it is switched off before Actions is
			// assigned.
			actionSettingsControl1.LoadDefaultActions = false;
			actionSettingsControl1.Actions = actions;
			foreach(renteBex.Actions.IAction action in actionSettingsControl1.Actions)
			{
				if (action.Name == "Attachments")
				{
					// ClearAttFields is invoked by reflection as a public instance method with no
					// arguments; InvokeMember throws if the action's runtime type lacks it.
					Type t = ((Object)action).GetType();
					t.InvokeMember("ClearAttFields", BindingFlags.Instance | BindingFlags.Public  | BindingFlags.InvokeMethod ,null, action, null);
				}
			}

		}

		protected override void OnClosed(EventArgs e)
		{
			// The profile is saved on close only when it changed and OK was not the path taken.
			if(actionSettingsControl1.IsProfileChanged && !okPressed)
			{
				ActionSettingsControl settings = actionSettingsControl1;
				settings.SaveCurrentProfile();

				// The collection is serialized to XML and loaded into the application's client
				// actions; the result of the later ToXml call is discarded.
				string str = settings.Actions.ToXml();
				renteBex.Core.Application.Current.ClientActions.FromXml(str);
				settings.Actions.ToXml();
			}
			base.OnClosed(e);
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			okPressed = true;
			ActionSettingsControl settings = actionSettingsControl1;
			settings.SaveCurrentProfile();
			string str = settings.Actions.ToXml();
			renteBex.Core.Application.Current.ClientActions.FromXml(str);
			settings.Actions.ToXml();

      // A PDF/A level above zero forbids security. An enabled "security" action counts, and so
      // does an enabled "sign2" action whose IsSecurityEnabled property is true. Names are
      // compared in lower case.
      if(renteBex.Core.Application.Current.Config.PdfALevel>0)
      {
        bool hasSecurity = false;
        for(int i=0;i<settings.Actions.Count;i++)
        {
          renteBex.Actions.IAction act = settings.Actions[i];
          if (!act.Enabled) continue;

          if(act.Name.ToLower()=="security")
          {
            hasSecurity = true;
            break;
          }
          else if(act.Name.ToLower()=="sign2")
          {
            // The property value is unboxed to bool, so a null or non-bool value throws here.
            bool isSecurityEnabled = (bool)act.GetProperty("IsSecurityEnabled");
            if(isSecurityEnabled)
            {
              hasSecurity = true;
              break;
            }
          }
        }
          
        // Returning without setting DialogResult keeps the dialog open, but the client actions
        // have already been updated above.
        if(hasSecurity)
        {
          NETCommon.UI.Utils.AppMessageBox.DisplayWarning(renteBex.Core.Application.GetPDFASecurityWarning());
          return;
        }
      }

			string strWarn = renteBex.UI.Properties.Resources.strSortActionWarning;
			StringBuilder sb = new StringBuilder();
			// Every enabled action is compared with each earlier enabled action that has a higher
			// SortOrder. Example: enabled actions A, B, C with SortOrder 5, 3, 4 give two
			// warnings, (B, A) and (C, A), since 5>3 and 5>4 but 3<4.
			for(int index=0;index<settings.Actions.Count;index++)
			{
				renteBex.Actions.IAction action = settings.Actions[index];
				if (!action.Enabled ) continue;

				for(int index1 = index-1;index1>=0;index1--)
				{
					renteBex.Actions.IAction action1 = settings.Actions[index1];
					if (!action1.Enabled ) continue;
					if (action1.SortOrder>action.SortOrder)
					{
						string strTemp = string.Format(strWarn, action.DisplayName, action1.DisplayName);
						sb.AppendLine(strTemp);
					}
				}
			}
			// Any sort warning keeps the dialog open; only a clean list sets DialogResult to OK
			// and closes it.
			if (sb.Length>0)
			{
				NETCommon.UI.Utils.AppMessageBox.DisplayWarning(sb.ToString());
			}
			else
				DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Passed straight through to the settings control.
		/// </summary>
		public bool IgnoreStationeryAction
		{
			get
			{
				return actionSettingsControl1.IgnoreStationeryAction;
			}
			set
			{
				actionSettingsControl1.IgnoreStationeryAction=value;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionListEditorFrm));
			this.btnOK = new System.Windows.Forms.Button();
			this.actionSettingsControl1 = new renteBex.Core.UI.ActionSettingsControl();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// actionSettingsControl1
			// 
			resources.ApplyResources(this.actionSettingsControl1, "actionSettingsControl1");
			this.actionSettingsControl1.IgnoreStationeryAction = false;
			this.actionSettingsControl1.IsServer = false;
			this.actionSettingsControl1.LoadDefaultActions = true;
			this.actionSettingsControl1.Name = "actionSettingsControl1";
			// 
			// ActionListEditorFrm
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.actionSettingsControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ActionListEditorFrm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
