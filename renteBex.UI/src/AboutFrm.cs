/*
 * Shows a fixed-size about dialog. The constructor first builds the designer layout and then sets
 * up the shared about control: a title that depends on whether the application runs as client or
 * server, two contact strings, a logo and a light gray background that matches the form. When the
 * current application is not protected, the control's activate button is hidden. The single button
 * returns OK and also serves as the accept and cancel button.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Windows.Forms;


namespace renteBex.UI
{
	/// <summary>
	/// Summary description for AboutFrm.
	/// </summary>
	public class AboutFrm : System.Windows.Forms.Form
	{
		private NETCommon.UI.Controls.CommonAboutControl commonAboutControl1;
		private System.Windows.Forms.Button btnClose;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AboutFrm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The title differs between client and server runs, and the two contact strings are
			// passed through as they are.
			commonAboutControl1.Init(renteBex.Core.Application.IsClient ? "renteBex.NET" : "renteBex.NET-Server",
									"http://www.vendor.example",
									"mailto:support@vendor.example");
			
			commonAboutControl1.SetLogo( Properties.Resources.NewiPaperClient48);

			commonAboutControl1.BackColor = Color.LightGray;
			this.BackColor = Color.LightGray;

			// The activate button stays visible only when the current application reports itself
			// protected.
			if(!renteBex.Core.Application.Current.IsProtected)
			{
				commonAboutControl1.HideActivateButton(true);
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutFrm));
			this.commonAboutControl1 = new NETCommon.UI.Controls.CommonAboutControl();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// commonAboutControl1
			// 
			resources.ApplyResources(this.commonAboutControl1, "commonAboutControl1");
			this.commonAboutControl1.Name = "commonAboutControl1";
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.Name = "btnClose";
			this.btnClose.UseVisualStyleBackColor = true;
			// 
			// AboutFrm
			// 
			this.AcceptButton = this.btnClose;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.commonAboutControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutFrm";
			this.ShowIcon = false;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
