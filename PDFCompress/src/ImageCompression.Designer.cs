namespace PDFCompress
{
    partial class ImageCompression
    {
        /// <summary> 
        /// Требуемая переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Выполняет очистку всех используемых ресурсов.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageCompression));
            this.checkBoxCompress = new System.Windows.Forms.CheckBox();
            this.checkBoxScale = new System.Windows.Forms.CheckBox();
            this.comboBoxCompress = new System.Windows.Forms.ComboBox();
            this.buttonSettings = new System.Windows.Forms.Button();
            this.comboBoxDown = new System.Windows.Forms.ComboBox();
            this.numericUpDownRes = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.labelDown = new System.Windows.Forms.Label();
            this.numericUpDownPerc = new System.Windows.Forms.NumericUpDown();
            this.comboBoxCustom = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPerc)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBoxCompress
            // 
            resources.ApplyResources(this.checkBoxCompress, "checkBoxCompress");
            this.checkBoxCompress.Name = "checkBoxCompress";
            this.checkBoxCompress.UseVisualStyleBackColor = true;
            this.checkBoxCompress.CheckedChanged += new System.EventHandler(this.checkBoxCompress_CheckedChanged);
            // 
            // checkBoxScale
            // 
            resources.ApplyResources(this.checkBoxScale, "checkBoxScale");
            this.checkBoxScale.Name = "checkBoxScale";
            this.checkBoxScale.UseVisualStyleBackColor = true;
            this.checkBoxScale.CheckedChanged += new System.EventHandler(this.checkBoxScale_CheckedChanged);
            // 
            // comboBoxCompress
            // 
            resources.ApplyResources(this.comboBoxCompress, "comboBoxCompress");
            this.comboBoxCompress.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCompress.FormattingEnabled = true;
            this.comboBoxCompress.Items.AddRange(new object[] {
            resources.GetString("comboBoxCompress.Items"),
            resources.GetString("comboBoxCompress.Items1"),
            resources.GetString("comboBoxCompress.Items2"),
            resources.GetString("comboBoxCompress.Items3"),
            resources.GetString("comboBoxCompress.Items4")});
            this.comboBoxCompress.Name = "comboBoxCompress";
            this.comboBoxCompress.SelectedIndexChanged += new System.EventHandler(this.comboBoxCompress_SelectedIndexChanged);
            // 
            // buttonSettings
            // 
            resources.ApplyResources(this.buttonSettings, "buttonSettings");
            this.buttonSettings.Name = "buttonSettings";
            this.buttonSettings.UseVisualStyleBackColor = true;
            this.buttonSettings.Click += new System.EventHandler(this.buttonSettings_Click);
            // 
            // comboBoxDown
            // 
            resources.ApplyResources(this.comboBoxDown, "comboBoxDown");
            this.comboBoxDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDown.FormattingEnabled = true;
            this.comboBoxDown.Items.AddRange(new object[] {
            resources.GetString("comboBoxDown.Items"),
            resources.GetString("comboBoxDown.Items1"),
            resources.GetString("comboBoxDown.Items2"),
            resources.GetString("comboBoxDown.Items3"),
            resources.GetString("comboBoxDown.Items4")});
            this.comboBoxDown.Name = "comboBoxDown";
            // 
            // numericUpDownRes
            // 
            resources.ApplyResources(this.numericUpDownRes, "numericUpDownRes");
            this.numericUpDownRes.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numericUpDownRes.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownRes.Name = "numericUpDownRes";
            this.numericUpDownRes.Value = new decimal(new int[] {
            150,
            0,
            0,
            0});
            this.numericUpDownRes.ValueChanged += new System.EventHandler(this.numericUpDownRes_ValueChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // labelDown
            // 
            resources.ApplyResources(this.labelDown, "labelDown");
            this.labelDown.Name = "labelDown";
            // 
            // numericUpDownPerc
            // 
            resources.ApplyResources(this.numericUpDownPerc, "numericUpDownPerc");
            this.numericUpDownPerc.Name = "numericUpDownPerc";
            this.numericUpDownPerc.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.numericUpDownPerc.ValueChanged += new System.EventHandler(this.numericUpDownPerc_ValueChanged);
            // 
            // comboBoxCustom
            // 
            resources.ApplyResources(this.comboBoxCustom, "comboBoxCustom");
            this.comboBoxCustom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCustom.FormattingEnabled = true;
            this.comboBoxCustom.Items.AddRange(new object[] {
            resources.GetString("comboBoxCustom.Items"),
            resources.GetString("comboBoxCustom.Items1")});
            this.comboBoxCustom.Name = "comboBoxCustom";
            this.comboBoxCustom.SelectedIndexChanged += new System.EventHandler(this.comboBoxCustom_SelectedIndexChanged);
            // 
            // ImageCompression
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboBoxCustom);
            this.Controls.Add(this.numericUpDownPerc);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.numericUpDownRes);
            this.Controls.Add(this.labelDown);
            this.Controls.Add(this.comboBoxDown);
            this.Controls.Add(this.buttonSettings);
            this.Controls.Add(this.comboBoxCompress);
            this.Controls.Add(this.checkBoxScale);
            this.Controls.Add(this.checkBoxCompress);
            this.Name = "ImageCompression";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPerc)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkBoxCompress;
        private System.Windows.Forms.CheckBox checkBoxScale;
        private System.Windows.Forms.ComboBox comboBoxCompress;
        private System.Windows.Forms.Button buttonSettings;
        private System.Windows.Forms.ComboBox comboBoxDown;
        private System.Windows.Forms.NumericUpDown numericUpDownRes;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelDown;
        private System.Windows.Forms.NumericUpDown numericUpDownPerc;
        private System.Windows.Forms.ComboBox comboBoxCustom;
    }
}
