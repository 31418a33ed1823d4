/*
 * Hosts a PDF viewer control that is loaded at runtime from renteBex.dll in the folder of the
 * installed renteBex application, not referenced at compile time. OnLoad locates that folder
 * through renteBexRemoteServer, creates and docks the viewer, then sets up its context menu by
 * reflection. OpenDocument and CloseDocument forward to the viewer by member name and turn any
 * failure into false, including calls made before OnLoad has created the viewer.
 */
using System;
using System.Windows.Forms;

namespace renteBex.Interface
{
    public class PreviewControl : UserControl
    {
        /// <summary>
        /// Stays null in design mode, and until OnLoad has run.
        /// </summary>
        private Control pdfViewerControl;

        public PreviewControl() : base()
        {
            InitializeComponent();
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The designer skips the load because the viewer assembly only exists in the installed
            // application folder at runtime.
            if (!DesignMode)
            {
                // Creating the server object finds the install path and registers an
                // AssemblyResolve handler, so assemblies that renteBex.dll depends on also resolve
                // from that folder.
                renteBexRemoteServer server = new renteBexRemoteServer();
                System.Reflection.Assembly ass = System.Reflection.Assembly.LoadFrom(server.GetExeDirectory() + @"\renteBex.dll");
                pdfViewerControl = ass.CreateInstance("renteBex.Core.UI.PdfViewerControl") as Control;
                pdfViewerControl.Dock = DockStyle.Fill;
                this.Controls.Add(pdfViewerControl);
                // This is a late-bound call that needs a public instance method with this exact
                // name and no parameters on the viewer type, or it throws.
                pdfViewerControl.GetType().InvokeMember("ConfigureContextMenu", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod, null, pdfViewerControl, null);
            }
        }
        public bool OpenDocument(string filePath)
        {
            try
            {
                if (pdfViewerControl == null)
                    return false;
                // A missing member or an exception raised inside the viewer lands in the catch
                // below, so the caller sees only false.
                pdfViewerControl.GetType().InvokeMember("OpenDocument", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod, null, pdfViewerControl, new object[] { filePath });
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool CloseDocument()
        {
            try
            {
                if (pdfViewerControl == null)
                    return false;
                pdfViewerControl.GetType().InvokeMember("CloseDocument", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod, null, pdfViewerControl, new object[] { });
                return true;
            }
            catch
            {
                return false;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components;
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PreviewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PreviewControl";
            this.Size = new System.Drawing.Size(584, 446);
            this.ResumeLayout(false);
        }
    }
}
