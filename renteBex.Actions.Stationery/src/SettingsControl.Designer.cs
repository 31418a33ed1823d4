using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace renteBex.Actions.Stationery
{
    partial class SettingsControl
    {
        private System.ComponentModel.IContainer components = null;
        private ComboBox cmbHorzAlign;
        private Label label1;
        private Label label2;
        private ComboBox cmbVertAlign;
        private NumericUpDown updHorzOffset;
        private Label label3;
        private Label label4;
        private Label labelx;
        private Label label6;
        private NumericUpDown updVertOffset;
        private GroupBox groupPosition;
        private GroupBox groupPrinterMargins;
        private Label label5;
        private NumericUpDown updLeft;
        private Label label7;
        private Label label12;
        private NumericUpDown updBottom;
        private Label label13;
        private Label label10;
        private NumericUpDown updTop;
        private Label label11;
        private Label label8;
        private NumericUpDown updRight;
        private Label label9;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsControl));
            this.cmbHorzAlign = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbVertAlign = new System.Windows.Forms.ComboBox();
            this.updHorzOffset = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelx = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.updVertOffset = new System.Windows.Forms.NumericUpDown();
            this.groupPosition = new System.Windows.Forms.GroupBox();
            this.groupPrinterMargins = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.updBottom = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.updTop = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.updRight = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.updLeft = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.updHorzOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.updVertOffset)).BeginInit();
            this.groupPosition.SuspendLayout();
            this.groupPrinterMargins.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.updTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.updRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.updLeft)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbHorzAlign
            // 
            this.cmbHorzAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHorzAlign.FormattingEnabled = true;
            this.cmbHorzAlign.Items.AddRange(new object[] {
            resources.GetString("cmbHorzAlign.Items"),
            resources.GetString("cmbHorzAlign.Items1"),
            resources.GetString("cmbHorzAlign.Items2")});
            resources.ApplyResources(this.cmbHorzAlign, "cmbHorzAlign");
            this.cmbHorzAlign.Name = "cmbHorzAlign";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cmbVertAlign
            // 
            this.cmbVertAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVertAlign.FormattingEnabled = true;
            this.cmbVertAlign.Items.AddRange(new object[] {
            resources.GetString("cmbVertAlign.Items"),
            resources.GetString("cmbVertAlign.Items1"),
            resources.GetString("cmbVertAlign.Items2")});
            resources.ApplyResources(this.cmbVertAlign, "cmbVertAlign");
            this.cmbVertAlign.Name = "cmbVertAlign";
            // 
            // updHorzOffset
            // 
            this.updHorzOffset.DecimalPlaces = 2;
            this.updHorzOffset.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.updHorzOffset, "updHorzOffset");
            this.updHorzOffset.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.updHorzOffset.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.updHorzOffset.Name = "updHorzOffset";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // labelx
            // 
            resources.ApplyResources(this.labelx, "labelx");
            this.labelx.Name = "labelx";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // updVertOffset
            // 
            this.updVertOffset.DecimalPlaces = 2;
            this.updVertOffset.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.updVertOffset, "updVertOffset");
            this.updVertOffset.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.updVertOffset.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.updVertOffset.Name = "updVertOffset";
            // 
            // groupPosition
            // 
            this.groupPosition.Controls.Add(this.label1);
            this.groupPosition.Controls.Add(this.labelx);
            this.groupPosition.Controls.Add(this.cmbHorzAlign);
            this.groupPosition.Controls.Add(this.label6);
            this.groupPosition.Controls.Add(this.cmbVertAlign);
            this.groupPosition.Controls.Add(this.updVertOffset);
            this.groupPosition.Controls.Add(this.label2);
            this.groupPosition.Controls.Add(this.label4);
            this.groupPosition.Controls.Add(this.updHorzOffset);
            this.groupPosition.Controls.Add(this.label3);
            resources.ApplyResources(this.groupPosition, "groupPosition");
            this.groupPosition.MaximumSize = new System.Drawing.Size(700, 78);
            this.groupPosition.MinimumSize = new System.Drawing.Size(338, 78);
            this.groupPosition.Name = "groupPosition";
            this.groupPosition.TabStop = false;
            // 
            // groupPrinterMargins
            // 
            resources.ApplyResources(this.groupPrinterMargins, "groupPrinterMargins");
            this.groupPrinterMargins.Controls.Add(this.label12);
            this.groupPrinterMargins.Controls.Add(this.updBottom);
            this.groupPrinterMargins.Controls.Add(this.label13);
            this.groupPrinterMargins.Controls.Add(this.label10);
            this.groupPrinterMargins.Controls.Add(this.updTop);
            this.groupPrinterMargins.Controls.Add(this.label11);
            this.groupPrinterMargins.Controls.Add(this.label8);
            this.groupPrinterMargins.Controls.Add(this.updRight);
            this.groupPrinterMargins.Controls.Add(this.label9);
            this.groupPrinterMargins.Controls.Add(this.label5);
            this.groupPrinterMargins.Controls.Add(this.updLeft);
            this.groupPrinterMargins.Controls.Add(this.label7);
            this.groupPrinterMargins.Name = "groupPrinterMargins";
            this.groupPrinterMargins.TabStop = false;
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // updBottom
            // 
            this.updBottom.DecimalPlaces = 2;
            this.updBottom.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.updBottom, "updBottom");
            this.updBottom.Name = "updBottom";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // updTop
            // 
            this.updTop.DecimalPlaces = 2;
            this.updTop.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.updTop, "updTop");
            this.updTop.Name = "updTop";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // updRight
            // 
            this.updRight.DecimalPlaces = 2;
            this.updRight.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.updRight, "updRight");
            this.updRight.Name = "updRight";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // updLeft
            // 
            this.updLeft.DecimalPlaces = 2;
            this.updLeft.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.updLeft, "updLeft");
            this.updLeft.Name = "updLeft";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // SettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupPrinterMargins);
            this.Controls.Add(this.groupPosition);
            this.Name = "SettingsControl";
            ((System.ComponentModel.ISupportInitialize)(this.updHorzOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.updVertOffset)).EndInit();
            this.groupPosition.ResumeLayout(false);
            this.groupPosition.PerformLayout();
            this.groupPrinterMargins.ResumeLayout(false);
            this.groupPrinterMargins.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.updTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.updRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.updLeft)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
