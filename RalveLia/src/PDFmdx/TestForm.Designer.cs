using System.ComponentModel;
using System.Windows.Forms;

namespace PDFmdx
{
    public partial class TestForm : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Button buttonPdf;
        private Button buttonTest;
        private Button buttonClose;
        private Panel panel1;
        private Label label1;
        private Label label2;
        private TextBox textBoxPdf;
        private RadioButton radioButtonExtraction;
        private RadioButton radioButtonSplit;
        private ResultPanel panelSplit;
        private ResultPanel panelTexts;
        private PictureBox pictureBoxWheel;
        private Label labelMatch;
        private Label labelNoMatch;
        private Button buttonReset;
        private ComboBox comboBoxLayout;
        private Button buttonCoverage;
        private ToolTip toolTip1;
        private CheckBox checkBoxSkip;
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose (bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBoxWheel = new System.Windows.Forms.PictureBox();
            this.panelSplit = new PDFmdx.ResultPanel();
            this.panelTexts = new PDFmdx.ResultPanel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonTest = new System.Windows.Forms.Button();
            this.buttonPdf = new System.Windows.Forms.Button();
            this.textBoxPdf = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.radioButtonExtraction = new System.Windows.Forms.RadioButton();
            this.radioButtonSplit = new System.Windows.Forms.RadioButton();
            this.labelMatch = new System.Windows.Forms.Label();
            this.labelNoMatch = new System.Windows.Forms.Label();
            this.buttonReset = new System.Windows.Forms.Button();
            this.comboBoxLayout = new System.Windows.Forms.ComboBox();
            this.buttonCoverage = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.checkBoxSkip = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWheel)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.pictureBoxWheel);
            this.panel1.Controls.Add(this.panelSplit);
            this.panel1.Controls.Add(this.panelTexts);
            this.panel1.Name = "panel1";
            // 
            // pictureBoxWheel
            // 
            resources.ApplyResources(this.pictureBoxWheel, "pictureBoxWheel");
            this.pictureBoxWheel.Name = "pictureBoxWheel";
            this.pictureBoxWheel.TabStop = false;
            // 
            // panelSplit
            // 
            resources.ApplyResources(this.panelSplit, "panelSplit");
            this.panelSplit.Name = "panelSplit";
            this.panelSplit.Paint += new System.Windows.Forms.PaintEventHandler(this.panelSplit_Paint);
            // 
            // panelTexts
            // 
            resources.ApplyResources(this.panelTexts, "panelTexts");
            this.panelTexts.Name = "panelTexts";
            this.panelTexts.Paint += new System.Windows.Forms.PaintEventHandler(this.panelTexts_Paint);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonTest
            // 
            resources.ApplyResources(this.buttonTest, "buttonTest");
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.UseVisualStyleBackColor = true;
            this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
            // 
            // buttonPdf
            // 
            resources.ApplyResources(this.buttonPdf, "buttonPdf");
            this.buttonPdf.Name = "buttonPdf";
            this.toolTip1.SetToolTip(this.buttonPdf, resources.GetString("buttonPdf.ToolTip"));
            this.buttonPdf.UseVisualStyleBackColor = true;
            this.buttonPdf.Click += new System.EventHandler(this.buttonPdf_Click);
            // 
            // textBoxPdf
            // 
            resources.ApplyResources(this.textBoxPdf, "textBoxPdf");
            this.textBoxPdf.Name = "textBoxPdf";
            this.textBoxPdf.TextChanged += new System.EventHandler(this.textBoxPdf_TextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // radioButtonExtraction
            // 
            resources.ApplyResources(this.radioButtonExtraction, "radioButtonExtraction");
            this.radioButtonExtraction.Checked = true;
            this.radioButtonExtraction.Name = "radioButtonExtraction";
            this.radioButtonExtraction.TabStop = true;
            this.radioButtonExtraction.UseVisualStyleBackColor = true;
            this.radioButtonExtraction.CheckedChanged += new System.EventHandler(this.radioButtonExtraction_CheckedChanged);
            // 
            // radioButtonSplit
            // 
            resources.ApplyResources(this.radioButtonSplit, "radioButtonSplit");
            this.radioButtonSplit.Name = "radioButtonSplit";
            this.radioButtonSplit.UseVisualStyleBackColor = true;
            this.radioButtonSplit.CheckedChanged += new System.EventHandler(this.radioButtonSplit_CheckedChanged);
            // 
            // labelMatch
            // 
            resources.ApplyResources(this.labelMatch, "labelMatch");
            this.labelMatch.BackColor = System.Drawing.SystemColors.Window;
            this.labelMatch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelMatch.Name = "labelMatch";
            // 
            // labelNoMatch
            // 
            resources.ApplyResources(this.labelNoMatch, "labelNoMatch");
            this.labelNoMatch.BackColor = System.Drawing.SystemColors.Window;
            this.labelNoMatch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelNoMatch.Name = "labelNoMatch";
            // 
            // buttonReset
            // 
            resources.ApplyResources(this.buttonReset, "buttonReset");
            this.buttonReset.Name = "buttonReset";
            this.toolTip1.SetToolTip(this.buttonReset, resources.GetString("buttonReset.ToolTip"));
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // comboBoxLayout
            // 
            resources.ApplyResources(this.comboBoxLayout, "comboBoxLayout");
            this.comboBoxLayout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLayout.FormattingEnabled = true;
            this.comboBoxLayout.Name = "comboBoxLayout";
            // 
            // buttonCoverage
            // 
            resources.ApplyResources(this.buttonCoverage, "buttonCoverage");
            this.buttonCoverage.Name = "buttonCoverage";
            this.buttonCoverage.UseVisualStyleBackColor = true;
            this.buttonCoverage.Click += new System.EventHandler(this.buttonCoverage_Click);
            // 
            // checkBoxSkip
            // 
            resources.ApplyResources(this.checkBoxSkip, "checkBoxSkip");
            this.checkBoxSkip.Name = "checkBoxSkip";
            this.checkBoxSkip.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // TestForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.checkBoxSkip);
            this.Controls.Add(this.buttonCoverage);
            this.Controls.Add(this.comboBoxLayout);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.labelNoMatch);
            this.Controls.Add(this.labelMatch);
            this.Controls.Add(this.radioButtonSplit);
            this.Controls.Add(this.radioButtonExtraction);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.textBoxPdf);
            this.Controls.Add(this.buttonTest);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonPdf);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TestForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;

            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWheel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }

    internal class ResultPanel : Panel
    {
        public ResultPanel()
        {
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
        }
    }
}
