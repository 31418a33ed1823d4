/*
 * A Windows Forms dialog that lets the user pick a signing certificate, either from the
 * current-user, local-machine or root X509 stores shown in a tree, or from a PFX file with its
 * password. The constructor builds the tree through LoadCertificates, then preselects the node
 * whose common name and serial number match the values passed in. Control events route through
 * EnableControls and EnableSelect to keep the inputs in step with the chosen source. Select builds
 * a CertificateSettings, writes it under the current user's registry and closes with OK, after
 * which CertificateInfo exposes it. CertForCombo wraps each listed certificate and supplies its
 * tree text and sort order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

using Microsoft.Win32;

namespace PDFSign
{
	/// <summary>
	/// Selects the certificate to use
	/// </summary>
	public class SelectCert : Form
	{
		#region Designer Varables

		private RadioButton radioButtonCs;
		private RadioButton radioButtonPfx;
        private CheckBox checkBoxExpired;
		private Button buttonDetails1;
		private CheckBox checkBoxSmart;
		private Label label3;
		private TextBox textBoxPin;
		private Label label4;
		private TextBox textBoxPfx;
		private Button buttonPfx;
		private Label label5;
		private TextBox textBoxPw;
		private Button buttonDetails2;
		private Button buttonSelect;
		private Button buttonCancel;
		private TreeView treeViewCerts;
        private IContainer components = null;
        private ImageList imageListTree;
        #endregion

        /// <summary>
        /// Stays null until Select succeeds, so callers should read CertificateInfo only after the
        /// dialog returns OK.
        /// </summary>
        private CertificateSettings certificateInfo=null;
		public CertificateSettings CertificateInfo { get{return certificateInfo;} }

        /// <summary>
        /// Constructor
        /// </summary>
        public SelectCert(CertificateSettings.CertificateLocation location, CertificateSettings.CertificateStore store, string cert, string pw, string sn)
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

			// Convert Nulls to empty strings
			if(cert==null) cert="";
			if(pw==null) pw="";
			// Guarantees sn is non-null for the sn.ToLower() comparisons in the store branches
			// below.
			if(sn==null) sn="";

            //Fill the tree with the certs from the stores and mark as selected the given one
            LoadCertificates();
			// A saved PFX path is restored only if the file still exists; otherwise neither radio
			// button is checked and EnableSelect leaves Select disabled.
			if(location==CertificateSettings.CertificateLocation.pfxFile)
			{
				if(File.Exists(cert)) 
				{
					radioButtonPfx.Checked=true;
					textBoxPfx.Text=cert;
					textBoxPw.Text=pw;
				}
			}
			else
			{
				radioButtonCs.Checked=true;
				// The saved value is reduced with PDFSign.GetCN so it can be compared with
				// CertForCombo.name, which is built by the same helper from the certificate.
				cert=PDFSign.GetCN(cert);
				if(store==CertificateSettings.CertificateStore.localMachine)
				{
					// The tree layout is fixed by LoadCertificates: under the single "Store" root,
					// index 0 is Current User, 1 is Local Machine and 2 is Root; Select relies on
					// the same positions. A node must match both name and serial
					// (case-insensitive), and if several match, the last one stays selected.
					foreach(TreeNode node in treeViewCerts.Nodes[0].Nodes[1].Nodes)
					{
						CertForCombo info=(CertForCombo)node.Tag;
						if(info.name==cert && info.Cert.SerialNumber.ToLower()==sn.ToLower())
						{
							treeViewCerts.SelectedNode=node;
							node.EnsureVisible();
						}
					}
				}
				else if(store==CertificateSettings.CertificateStore.root)
				{
					foreach(TreeNode node in treeViewCerts.Nodes[0].Nodes[2].Nodes)
					{
						CertForCombo info=(CertForCombo)node.Tag;
						if(info.name==cert && info.Cert.SerialNumber.ToLower()==sn.ToLower())
						{
							treeViewCerts.SelectedNode=node;
							node.EnsureVisible();
						}
					}
				}
				else
				{
					// Covers currentUser and any other store value.
					foreach(TreeNode node in treeViewCerts.Nodes[0].Nodes[0].Nodes)
					{
						CertForCombo info=(CertForCombo)node.Tag;
						if(info.name==cert && info.Cert.SerialNumber.ToLower()==sn.ToLower())
						{
							treeViewCerts.SelectedNode=node;
							node.EnsureVisible();
						}
					}
				}
			}
			// Give focus
			treeViewCerts.Focus();
			// Setting ActiveControl as well makes the tree hold focus when the form is first
			// shown.
			this.ActiveControl=treeViewCerts;
			// Sets the Select button from the restored state, e.g. disabled when no node matched.
			EnableSelect();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components!=null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectCert));
			this.radioButtonCs = new System.Windows.Forms.RadioButton();
			this.radioButtonPfx = new System.Windows.Forms.RadioButton();
			this.checkBoxExpired = new System.Windows.Forms.CheckBox();
			this.buttonDetails1 = new System.Windows.Forms.Button();
			this.checkBoxSmart = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxPin = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.textBoxPfx = new System.Windows.Forms.TextBox();
			this.buttonPfx = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.textBoxPw = new System.Windows.Forms.TextBox();
			this.buttonDetails2 = new System.Windows.Forms.Button();
			this.buttonSelect = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.treeViewCerts = new System.Windows.Forms.TreeView();
			this.imageListTree = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// radioButtonCs
			// 
			resources.ApplyResources(this.radioButtonCs, "radioButtonCs");
			this.radioButtonCs.Name = "radioButtonCs";
			this.radioButtonCs.TabStop = true;
			this.radioButtonCs.UseVisualStyleBackColor = true;
			this.radioButtonCs.CheckedChanged += new System.EventHandler(this.radioButtonCs_CheckedChanged);
			// 
			// radioButtonPfx
			// 
			resources.ApplyResources(this.radioButtonPfx, "radioButtonPfx");
			this.radioButtonPfx.Name = "radioButtonPfx";
			this.radioButtonPfx.TabStop = true;
			this.radioButtonPfx.UseVisualStyleBackColor = true;
			this.radioButtonPfx.CheckedChanged += new System.EventHandler(this.radioButtonPfx_CheckedChanged);
			// 
			// checkBoxExpired
			// 
			resources.ApplyResources(this.checkBoxExpired, "checkBoxExpired");
			this.checkBoxExpired.Name = "checkBoxExpired";
			this.checkBoxExpired.UseVisualStyleBackColor = true;
			this.checkBoxExpired.CheckedChanged += new System.EventHandler(this.checkBoxExpired_CheckedChanged);
			// 
			// buttonDetails1
			// 
			resources.ApplyResources(this.buttonDetails1, "buttonDetails1");
			this.buttonDetails1.Name = "buttonDetails1";
			this.buttonDetails1.UseVisualStyleBackColor = true;
			this.buttonDetails1.Click += new System.EventHandler(this.buttonDetails1_Click);
			// 
			// checkBoxSmart
			// 
			resources.ApplyResources(this.checkBoxSmart, "checkBoxSmart");
			this.checkBoxSmart.Name = "checkBoxSmart";
			this.checkBoxSmart.UseVisualStyleBackColor = true;
			this.checkBoxSmart.CheckedChanged += new System.EventHandler(this.checkBoxSmart_CheckedChanged);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// textBoxPin
			// 
			resources.ApplyResources(this.textBoxPin, "textBoxPin");
			this.textBoxPin.Name = "textBoxPin";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// textBoxPfx
			// 
			resources.ApplyResources(this.textBoxPfx, "textBoxPfx");
			this.textBoxPfx.Name = "textBoxPfx";
			this.textBoxPfx.TextChanged += new System.EventHandler(this.textBoxPfx_TextChanged);
			// 
			// buttonPfx
			// 
			resources.ApplyResources(this.buttonPfx, "buttonPfx");
			this.buttonPfx.Name = "buttonPfx";
			this.buttonPfx.UseVisualStyleBackColor = true;
			this.buttonPfx.Click += new System.EventHandler(this.buttonPfx_Click);
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// textBoxPw
			// 
			resources.ApplyResources(this.textBoxPw, "textBoxPw");
			this.textBoxPw.Name = "textBoxPw";
			this.textBoxPw.UseSystemPasswordChar = true;
			this.textBoxPw.TextChanged += new System.EventHandler(this.textBoxPw_TextChanged);
			// 
			// buttonDetails2
			// 
			resources.ApplyResources(this.buttonDetails2, "buttonDetails2");
			this.buttonDetails2.Name = "buttonDetails2";
			this.buttonDetails2.UseVisualStyleBackColor = true;
			this.buttonDetails2.Click += new System.EventHandler(this.buttonDetails2_Click);
			// 
			// buttonSelect
			// 
			resources.ApplyResources(this.buttonSelect, "buttonSelect");
			this.buttonSelect.Name = "buttonSelect";
			this.buttonSelect.UseVisualStyleBackColor = true;
			this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// treeViewCerts
			// 
			resources.ApplyResources(this.treeViewCerts, "treeViewCerts");
			this.treeViewCerts.FullRowSelect = true;
			this.treeViewCerts.HideSelection = false;
			this.treeViewCerts.Name = "treeViewCerts";
			this.treeViewCerts.ShowNodeToolTips = true;
			this.treeViewCerts.StateImageList = this.imageListTree;
			this.treeViewCerts.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewCerts_AfterSelect);
			this.treeViewCerts.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewCerts_NodeMouseDoubleClick);
			// 
			// imageListTree
			// 
			this.imageListTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTree.ImageStream")));
			this.imageListTree.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListTree.Images.SetKeyName(0, "data.png");
			this.imageListTree.Images.SetKeyName(1, "wax_seal.png");
			this.imageListTree.Images.SetKeyName(2, "wax_seal_broken.png");
			this.imageListTree.Images.SetKeyName(3, "folder.png");
			// 
			// SelectCert
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.treeViewCerts);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonSelect);
			this.Controls.Add(this.buttonDetails2);
			this.Controls.Add(this.textBoxPw);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.buttonPfx);
			this.Controls.Add(this.textBoxPfx);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.textBoxPin);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.checkBoxSmart);
			this.Controls.Add(this.buttonDetails1);
			this.Controls.Add(this.checkBoxExpired);
			this.Controls.Add(this.radioButtonPfx);
			this.Controls.Add(this.radioButtonCs);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectCert";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Store type changed
		/// </summary>
		private void radioButtonCs_CheckedChanged(object sender, System.EventArgs e)
		{
			EnableControls();
            EnableSelect();
		}

		/// <summary>
		/// Enable/disable controls on store (cert store/pfx) change
		/// </summary>
		private void EnableControls()
		{
			// In store mode the PIN box follows the smart-card checkbox and the PFX inputs are
			// off; PFX mode is the reverse and also disables the tree.
			if(radioButtonCs.Checked)
			{
				checkBoxSmart.Enabled=checkBoxExpired.Enabled=true;
				label3.Enabled=textBoxPin.Enabled=checkBoxSmart.Checked;
				label4.Enabled=textBoxPfx.Enabled=buttonPfx.Enabled=label5.Enabled=textBoxPw.Enabled=buttonDetails2.Enabled=false;
				// The "Store" root and the three group nodes carry no Tag, so Details is enabled
				// only when an actual certificate node is selected.
				buttonDetails1.Enabled=treeViewCerts.SelectedNode!=null && treeViewCerts.SelectedNode.Tag!=null;
				treeViewCerts.Enabled=true;
			}
			else
			{
				checkBoxExpired.Enabled=buttonDetails1.Enabled=checkBoxSmart.Enabled=false;
				label3.Enabled=textBoxPin.Enabled=false;
				label4.Enabled=textBoxPfx.Enabled=buttonPfx.Enabled=label5.Enabled=textBoxPw.Enabled=buttonDetails2.Enabled=true;
				treeViewCerts.Enabled=false;
			}
		}

		/// <summary>
		/// Store type changed
		/// </summary>
		private void radioButtonPfx_CheckedChanged(object sender, System.EventArgs e)
		{
			EnableControls();
            EnableSelect();
		}

		/// <summary>
		/// checkBoxSmart changed
		/// </summary>
		private void checkBoxSmart_CheckedChanged(object sender, System.EventArgs e)
		{
			// The smart-card box only affects PIN enablement, so Select does not need rechecking.
			EnableControls();
		}

        /// <summary>
        /// Load the certificate stores and certificates in the tree
        /// </summary>
		private void comboBoxStore_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            LoadCertificates();
		}
        /// <summary>
        /// Rebuilds the whole tree on every call, which drops any current selection; called from
        /// the constructor and when the expired checkbox changes.
        /// </summary>
        private void LoadCertificates()
        {
			// Get the types
            treeViewCerts.Nodes.Clear();
            TreeNode tn=treeViewCerts.Nodes.Add("Store");
            // State image indexes refer to imageListTree: 0 data, 1 wax seal, 2 broken seal, 3
            // folder.
            tn.StateImageIndex = 0;
            TreeNode currentUser=tn.Nodes.Add("Current User");
            currentUser.StateImageIndex = 3;
            TreeNode localMachine=tn.Nodes.Add("Local Machine");
            localMachine.StateImageIndex = 3;
            TreeNode root=tn.Nodes.Add("Root");
            root.StateImageIndex = 3;
            
			// Current user store
			X509Store storeU=new X509Store(StoreName.My, StoreLocation.CurrentUser);
			// Local machine store
			X509Store storeM=new X509Store(StoreName.My, StoreLocation.LocalMachine);
			// Root store
			X509Store storeR=new X509Store(StoreName.Root, StoreLocation.LocalMachine);

			if(storeU!=null)
			{
				storeU.Open(OpenFlags.OpenExistingOnly);
				X509Certificate2Collection coll=null;
				if(!checkBoxExpired.Checked)
				{
					// Unchecked: only certificates valid at this moment are kept. Checked: the
					// time filter is dropped and the issuer-name search with an empty string
					// supplies the list instead.
					coll=storeU.Certificates.Find(X509FindType.FindByTimeValid, System.DateTime.Now, false);
				}
				else
				{
                    coll = storeU.Certificates.Find(X509FindType.FindByIssuerName, "", false);
                    
                }
				List<CertForCombo> list=new List<CertForCombo>();
                foreach (X509Certificate2 cert in coll)
                {
                    // Only certificates with an accessible private key are listed; one whose
                    // PrivateKey access throws is skipped silently, like one without a key.
                    try
                    {
                        if (cert.PrivateKey!=null)
                        {
                             list.Add(new CertForCombo(cert));
                        }
                    }
                    catch
                    { }

                }

				// Orders by CertForCombo.CompareTo: by name, then by validity text.
				list.Sort();
				foreach(CertForCombo cert in list)
				{
					TreeNode tn1=currentUser.Nodes.Add(cert.ToString());
					tn1.Tag=cert;
					// The broken-seal icon marks a certificate outside its validity window, which
					// can only appear when expired ones are shown.
					if(cert.Cert.NotBefore>System.DateTime.Now || cert.Cert.NotAfter<System.DateTime.Now) tn1.StateImageIndex=2;
					else tn1.StateImageIndex=1;
					tn1.ToolTipText=cert.Cert.Issuer;
				}
                treeViewCerts.ExpandAll();
            }

			// Same procedure as the current-user block; the three blocks must keep adding to the
			// groups in this order.
			if(storeM!=null)
			{
				storeM.Open(OpenFlags.OpenExistingOnly);
				X509Certificate2Collection coll=null;
				if(!checkBoxExpired.Checked)
				{
					coll=storeM.Certificates.Find(X509FindType.FindByTimeValid, System.DateTime.Now, false);
				}
				else
				{
 					coll = storeM.Certificates.Find(X509FindType.FindByIssuerName, "", false);
				}
                List<CertForCombo> list = new List<CertForCombo>();
                foreach (X509Certificate2 cert in coll)
                {
                    try
                    {
                        if (cert.PrivateKey != null)
                        {
                            list.Add(new CertForCombo(cert));
                        }
                    }
                    catch
                    { }

                }

                list.Sort();
				foreach(CertForCombo cert in list)
				{
					TreeNode tn1=localMachine.Nodes.Add(cert.ToString());
					tn1.Tag=cert;
					if(cert.Cert.NotBefore>System.DateTime.Now || cert.Cert.NotAfter<System.DateTime.Now) tn1.StateImageIndex=2;
					else tn1.StateImageIndex=1;
					tn1.ToolTipText=cert.Cert.Issuer;
				}
                treeViewCerts.ExpandAll();
            }

            if (storeR != null)
            {
                storeR.Open(OpenFlags.OpenExistingOnly);
                X509Certificate2Collection coll = null;
                if (!checkBoxExpired.Checked)
                {
                    coll = storeR.Certificates.Find(X509FindType.FindByTimeValid, System.DateTime.Now, false);
                }
                else
                {
                    coll = storeR.Certificates.Find(X509FindType.FindByIssuerName, "", false);
                }
                List<CertForCombo> list = new List<CertForCombo>();
                foreach (X509Certificate2 cert in coll)
                {
                    try
                    {
                        if (cert.PrivateKey != null)
                        {
                            list.Add(new CertForCombo(cert));
                        }
                    }
                    catch
                    { }

                }

                list.Sort();
                foreach (CertForCombo cert in list)
                {
                    TreeNode tn1 = root.Nodes.Add(cert.ToString());
                    tn1.Tag = cert;
                    if (cert.Cert.NotBefore > System.DateTime.Now || cert.Cert.NotAfter < System.DateTime.Now) tn1.StateImageIndex = 2;
                    else tn1.StateImageIndex = 1;
                    tn1.ToolTipText = cert.Cert.Issuer;
                }
                treeViewCerts.ExpandAll();
            }
            // Clear removed the selection, so this normally disables Select until the user picks a
            // node again.
            EnableSelect();
        }

		/// <summary>
		/// Display detailes of the selected cert
		/// </summary>
		private void buttonDetails1_Click(object sender, System.EventArgs e)
		{
			// Safe to cast only because EnableControls enables this button just for nodes with a
			// CertForCombo Tag.
			X509Certificate2 cert=((CertForCombo)treeViewCerts.SelectedNode.Tag).Cert;
			X509Certificate2UI.DisplayCertificate(cert, this.Handle);
		}

		/// <summary>
		/// check to enable Selet button
		/// </summary>
		private void EnableSelect()
		{
			bool enable=false;
			if(radioButtonCs.Checked)
			{
                TreeNode tn = treeViewCerts.SelectedNode; 
                if (tn!=null  && tn.Tag != null)
				{
					enable=true;
				}
			}
			else
			{
				// PFX mode needs an existing file and a password that is not blank; a password of
				// only spaces trims to length zero and keeps Select disabled.
				enable=File.Exists(textBoxPfx.Text) && textBoxPw.Text.Trim().Length>0;
			}
			buttonSelect.Enabled=enable;
		}

		/// <summary>
		/// Cs cert changed
		/// </summary>
		private void comboBoxCerts_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			EnableSelect();
			EnableControls();
		}

		/// <summary>
		/// Display valid or all certs
		/// </summary>
		private void checkBoxExpired_CheckedChanged(object sender, System.EventArgs e)
		{
			LoadCertificates();
			EnableControls();
		}

		/// <summary>
		/// pfx path udpated
		/// </summary>
		private void textBoxPfx_TextChanged(object sender, System.EventArgs e)
		{
			EnableSelect();
		}

		/// <summary>
		/// Browse for pfx file
		/// </summary>
		private void buttonPfx_Click(object sender, System.EventArgs e)
		{
			using(OpenFileDialog dlg=new OpenFileDialog())
			{
				dlg.Filter="PFX FIles|*.pfx";
				if(dlg.ShowDialog()==DialogResult.OK)
				{
					textBoxPfx.Text=dlg.FileName;
				}
			}
		}

		/// <summary>
		/// Display cert in pfx file
		/// </summary>
		private void buttonDetails2_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Loading the PFX with the typed password happens here; a wrong password or an
				// unreadable file throws, and the message is shown instead.
				X509Certificate2 cert=new X509Certificate2(File.ReadAllBytes(textBoxPfx.Text), textBoxPw.Text);
				X509Certificate2UI.DisplayCertificate(cert, this.Handle);
			}
			catch(Exception ex)
			{
                MessageBox.Show(ex.Message, "PDFSign");
			}
		}

		/// <summary>
		/// Pfx Password Changed
		/// </summary>
		private void textBoxPw_TextChanged(object sender, System.EventArgs e)
		{
			EnableSelect();
		}

		/// <summary>
		/// Certificate selected, save and set DialogResult to OK
		/// </summary>
		private void Select()
		{
			try
			{
				if(radioButtonCs.Checked)
				{
					// The store is derived from the selected node's parent group: a child of
					// Nodes[1] maps to localMachine, a child of Nodes[2] to root, and anything
					// else to currentUser.
					CertForCombo info=(CertForCombo)treeViewCerts.SelectedNode.Tag;
                    CertificateSettings.CertificateStore store = CertificateSettings.CertificateStore.currentUser;
                    if (treeViewCerts.SelectedNode.Parent==treeViewCerts.Nodes[0].Nodes[1])
                    {
                        store = CertificateSettings.CertificateStore.localMachine;
                    }
                    else if (treeViewCerts.SelectedNode.Parent == treeViewCerts.Nodes[0].Nodes[2])
                    {
                        store = CertificateSettings.CertificateStore.root;
                    }
                    certificateInfo=new CertificateSettings(store, info.Cert.Issuer, textBoxPin.Text, info.Cert.SerialNumber, info.Cert.NotBefore, info.Cert.NotAfter);
				}
				else
				{
					certificateInfo=new CertificateSettings(textBoxPfx.Text, textBoxPw.Text);
				}
				// CreateSubKey opens the key or creates it. Saving before setting DialogResult
				// means the dialog reports OK only when the save succeeded.
				using(RegistryKey key=Registry.CurrentUser.CreateSubKey("Software\\PDFSign\\certificate"))
				{
					certificateInfo.SaveToRegistry(key);
				}
				// Setting DialogResult on a modal form closes it.
				DialogResult=DialogResult.OK;
			}
			catch(Exception ex)
			{
                MessageBox.Show(ex.Message, "PDFSign");
				// After a failure Select stays disabled until a later change calls EnableSelect
				// again.
				buttonSelect.Enabled=false;
			}
		}

		/// <summary>
		/// Select button
		/// </summary>
		private void buttonSelect_Click(object sender, System.EventArgs e)
		{
			Select();
		}

        /// <summary>
        /// Check for Select and buttonDetails1 enable status
        /// </summary>
        private void treeViewCerts_AfterSelect(object sender, TreeViewEventArgs e)
        {
            EnableControls();
            EnableSelect();
        }
        /// <summary>
        /// Save certificate info on double Click on certificate
        /// </summary>
        private void treeViewCerts_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only certificate nodes sit two levels below the "Store" root, so double-clicking the
            // root or a group folder does nothing.
            if(e.Node.Parent != null && e.Node.Parent.Parent != null)
            {
                Select();
            }
        }
    }

	/// <summary>
	/// Info about a certificate
	/// </summary>
	class CertForCombo : IComparable
	{
		/// <summary>
		/// Certificate Properties
		/// </summary>
		internal X509Certificate2 Cert { get { return cert; } }
        /// <summary>
        /// May be null, in which case name and avail stay empty and ToString returns an empty
        /// string.
        /// </summary>
        private X509Certificate2 cert = null;
		/// <summary>
		/// Certificate common name
		/// </summary>
		internal string name="";
		/// <summary>
		/// Certificate validity
		/// </summary>
		internal string avail="";

        /// <summary>
        /// Constructor, sets the Cert property and read the relevant info from it
        /// </summary>
        internal CertForCombo(X509Certificate2 cert)
		{
			this.cert=cert;
			if(cert!=null)
			{
				name=PDFSign.GetCN(cert);
				// The fixed-width yyyy.MM.dd format makes plain string order match date order,
				// which CompareTo relies on.
				avail=cert.NotBefore.ToString("yyyy.MM.dd")+" - "+cert.NotAfter.ToString("yyyy.MM.dd");
			}
		}

		/// <summary>
		/// Format to display in tree
		/// </summary>
		public override string ToString()
		{
			if(cert!=null)
			{
				// Produces the tree text as the name, a space, then the validity range in
				// parentheses, e.g. "name ( yyyy.MM.dd - yyyy.MM.dd )".
				return name+" ( "+avail+" )";
			}
			return "";
		}

		/// <summary>
		/// Compare to CertForCombo for sorting
		/// </summary>
		public int CompareTo(object obj)
		{
			// The cast throws for anything that is not a CertForCombo. Equal names fall back to
			// avail, which sorts by start date, then by end date.
			CertForCombo c=(CertForCombo)obj;
			if(name!=c.name)
			{
				return name.CompareTo(c.name);
			}
			return avail.CompareTo(c.avail);
		}
	}
}
