namespace DocMaker.Forms
{
    partial class FormImageFormat
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox groupName;
        private System.Windows.Forms.GroupBox groupPic;
        private System.Windows.Forms.GroupBox groupSource;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.RadioButton rdoSave1;
        private System.Windows.Forms.RadioButton rdoSave2;
        private System.Windows.Forms.RadioButton rdoSave3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rdoSetWidth;
        private System.Windows.Forms.RadioButton rdoAutoWidth;
        private System.Windows.Forms.RadioButton rdoNoFormat;
        private System.Windows.Forms.CheckBox chkShapInImg;
        private System.Windows.Forms.CheckBox chkNeedCaption;
        private System.Windows.Forms.TextBox txtCaption;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtWidthAbs;
        private System.Windows.Forms.CheckBox chkNeedSource;
        private System.Windows.Forms.TextBox txtSource;
        private System.Windows.Forms.GroupBox groupBox1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormImageFormat));
            this.groupName = new System.Windows.Forms.GroupBox();
            this.chkNeedCaption = new System.Windows.Forms.CheckBox();
            this.txtCaption = new System.Windows.Forms.TextBox();
            this.groupPic = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtWidthAbs = new System.Windows.Forms.TextBox();
            this.chkShapInImg = new System.Windows.Forms.CheckBox();
            this.rdoSetWidth = new System.Windows.Forms.RadioButton();
            this.rdoAutoWidth = new System.Windows.Forms.RadioButton();
            this.rdoNoFormat = new System.Windows.Forms.RadioButton();
            this.groupSource = new System.Windows.Forms.GroupBox();
            this.chkNeedSource = new System.Windows.Forms.CheckBox();
            this.txtSource = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.rdoSave1 = new System.Windows.Forms.RadioButton();
            this.rdoSave2 = new System.Windows.Forms.RadioButton();
            this.rdoSave3 = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupName.SuspendLayout();
            this.groupPic.SuspendLayout();
            this.groupSource.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupName
            // 
            this.groupName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupName.Controls.Add(this.chkNeedCaption);
            this.groupName.Controls.Add(this.txtCaption);
            this.groupName.Location = new System.Drawing.Point(5, 12);
            this.groupName.Name = "groupName";
            this.groupName.Size = new System.Drawing.Size(469, 84);
            this.groupName.TabIndex = 0;
            this.groupName.TabStop = false;
            this.groupName.Text = "Название";
            // 
            // chkNeedCaption
            // 
            this.chkNeedCaption.AutoSize = true;
            this.chkNeedCaption.Location = new System.Drawing.Point(10, 18);
            this.chkNeedCaption.Name = "chkNeedCaption";
            this.chkNeedCaption.Size = new System.Drawing.Size(296, 17);
            this.chkNeedCaption.TabIndex = 3;
            this.chkNeedCaption.Text = "Применить форматирование, установить нумерацию";
            this.chkNeedCaption.UseVisualStyleBackColor = true;
            this.chkNeedCaption.CheckedChanged += new System.EventHandler(this.FormCheckBoxChanged);
            // 
            // txtCaption
            // 
            this.txtCaption.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCaption.ForeColor = System.Drawing.Color.Gray;
            this.txtCaption.Location = new System.Drawing.Point(7, 40);
            this.txtCaption.Multiline = true;
            this.txtCaption.Name = "txtCaption";
            this.txtCaption.Size = new System.Drawing.Size(457, 35);
            this.txtCaption.TabIndex = 4;
            this.txtCaption.Text = TitleTip;
            this.txtCaption.Enter += new System.EventHandler(this.TxtCaption_Enter);
            this.txtCaption.Leave += new System.EventHandler(this.TxtCaption_Leave);
            // 
            // groupPic
            // 
            this.groupPic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupPic.Controls.Add(this.label2);
            this.groupPic.Controls.Add(this.txtWidthAbs);
            this.groupPic.Controls.Add(this.chkShapInImg);
            this.groupPic.Controls.Add(this.rdoSetWidth);
            this.groupPic.Controls.Add(this.rdoAutoWidth);
            this.groupPic.Controls.Add(this.rdoNoFormat);
            this.groupPic.Location = new System.Drawing.Point(5, 111);
            this.groupPic.Name = "groupPic";
            this.groupPic.Size = new System.Drawing.Size(469, 98);
            this.groupPic.TabIndex = 0;
            this.groupPic.TabStop = false;
            this.groupPic.Text = "Изображение/Диаграмма";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(220, 71);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(21, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "см";
            // 
            // txtWidthAbs
            // 
            this.txtWidthAbs.Location = new System.Drawing.Point(122, 65);
            this.txtWidthAbs.Name = "txtWidthAbs";
            this.txtWidthAbs.Size = new System.Drawing.Size(91, 20);
            this.txtWidthAbs.TabIndex = 4;
            this.txtWidthAbs.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.WidthAbs_KeyPress);
            // 
            // chkShapInImg
            // 
            this.chkShapInImg.AutoSize = true;
            this.chkShapInImg.Location = new System.Drawing.Point(239, 19);
            this.chkShapInImg.Name = "chkShapInImg";
            this.chkShapInImg.Size = new System.Drawing.Size(222, 17);
            this.chkShapInImg.TabIndex = 3;
            this.chkShapInImg.Text = "Преобразовать диаграмму в картинку";
            this.chkShapInImg.UseVisualStyleBackColor = true;
            this.chkShapInImg.CheckedChanged += new System.EventHandler(this.FormCheckBoxChanged);
            // 
            // rdoSetWidth
            // 
            this.rdoSetWidth.AutoSize = true;
            this.rdoSetWidth.Location = new System.Drawing.Point(15, 65);
            this.rdoSetWidth.Name = "rdoSetWidth";
            this.rdoSetWidth.Size = new System.Drawing.Size(101, 17);
            this.rdoSetWidth.TabIndex = 2;
            this.rdoSetWidth.TabStop = true;
            this.rdoSetWidth.Text = "Задать ширину";
            this.rdoSetWidth.UseVisualStyleBackColor = true;
            this.rdoSetWidth.CheckedChanged += new System.EventHandler(this.FormRadioButtonChanged);
            // 
            // rdoAutoWidth
            // 
            this.rdoAutoWidth.AutoSize = true;
            this.rdoAutoWidth.Location = new System.Drawing.Point(15, 42);
            this.rdoAutoWidth.Name = "rdoAutoWidth";
            this.rdoAutoWidth.Size = new System.Drawing.Size(133, 17);
            this.rdoAutoWidth.TabIndex = 2;
            this.rdoAutoWidth.TabStop = true;
            this.rdoAutoWidth.Text = "Растянуть по ширине";
            this.rdoAutoWidth.UseVisualStyleBackColor = true;
            this.rdoAutoWidth.CheckedChanged += new System.EventHandler(this.FormRadioButtonChanged);
            // 
            // rdoNoFormat
            // 
            this.rdoNoFormat.AutoSize = true;
            this.rdoNoFormat.Location = new System.Drawing.Point(15, 19);
            this.rdoNoFormat.Name = "rdoNoFormat";
            this.rdoNoFormat.Size = new System.Drawing.Size(103, 17);
            this.rdoNoFormat.TabIndex = 2;
            this.rdoNoFormat.TabStop = true;
            this.rdoNoFormat.Text = "Без изменений";
            this.rdoNoFormat.UseVisualStyleBackColor = true;
            this.rdoNoFormat.CheckedChanged += new System.EventHandler(this.FormRadioButtonChanged);
            // 
            // groupSource
            // 
            this.groupSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupSource.Controls.Add(this.chkNeedSource);
            this.groupSource.Controls.Add(this.txtSource);
            this.groupSource.Location = new System.Drawing.Point(5, 216);
            this.groupSource.Name = "groupSource";
            this.groupSource.Size = new System.Drawing.Size(469, 90);
            this.groupSource.TabIndex = 0;
            this.groupSource.TabStop = false;
            this.groupSource.Text = "Источник";
            // 
            // chkNeedSource
            // 
            this.chkNeedSource.AutoSize = true;
            this.chkNeedSource.Location = new System.Drawing.Point(10, 22);
            this.chkNeedSource.Name = "chkNeedSource";
            this.chkNeedSource.Size = new System.Drawing.Size(173, 17);
            this.chkNeedSource.TabIndex = 3;
            this.chkNeedSource.Text = "Применить форматирование";
            this.chkNeedSource.UseVisualStyleBackColor = true;
            this.chkNeedSource.CheckedChanged += new System.EventHandler(this.FormCheckBoxChanged);
            // 
            // txtSource
            // 
            this.txtSource.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSource.ForeColor = System.Drawing.Color.Gray;
            this.txtSource.Location = new System.Drawing.Point(7, 47);
            this.txtSource.Multiline = true;
            this.txtSource.Name = "txtSource";
            this.txtSource.Size = new System.Drawing.Size(457, 34);
            this.txtSource.TabIndex = 4;
            this.txtSource.Text = SourceTip;
            this.txtSource.Enter += new System.EventHandler(this.TxtSource_Enter);
            this.txtSource.Leave += new System.EventHandler(this.TxtSource_Leave);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(224, 310);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(118, 28);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "ОК";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.Ok_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(348, 310);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(118, 28);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // rdoSave1
            // 
            this.rdoSave1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rdoSave1.AutoSize = true;
            this.rdoSave1.Checked = true;
            this.rdoSave1.Location = new System.Drawing.Point(97, 16);
            this.rdoSave1.Name = "rdoSave1";
            this.rdoSave1.Size = new System.Drawing.Size(31, 17);
            this.rdoSave1.TabIndex = 2;
            this.rdoSave1.TabStop = true;
            this.rdoSave1.Text = "1";
            this.rdoSave1.UseVisualStyleBackColor = true;
            this.rdoSave1.CheckedChanged += new System.EventHandler(this.SlotSaveChanged);
            // 
            // rdoSave2
            // 
            this.rdoSave2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rdoSave2.AutoSize = true;
            this.rdoSave2.Location = new System.Drawing.Point(134, 16);
            this.rdoSave2.Name = "rdoSave2";
            this.rdoSave2.Size = new System.Drawing.Size(31, 17);
            this.rdoSave2.TabIndex = 2;
            this.rdoSave2.Text = "2";
            this.rdoSave2.UseVisualStyleBackColor = true;
            this.rdoSave2.CheckedChanged += new System.EventHandler(this.SlotSaveChanged);
            // 
            // rdoSave3
            // 
            this.rdoSave3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rdoSave3.AutoSize = true;
            this.rdoSave3.Location = new System.Drawing.Point(171, 16);
            this.rdoSave3.Name = "rdoSave3";
            this.rdoSave3.Size = new System.Drawing.Size(31, 17);
            this.rdoSave3.TabIndex = 2;
            this.rdoSave3.Text = "3";
            this.rdoSave3.UseVisualStyleBackColor = true;
            this.rdoSave3.CheckedChanged += new System.EventHandler(this.SlotSaveChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.Location = new System.Drawing.Point(7, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 30);
            this.label1.TabIndex = 3;
            this.label1.Text = "Сохраненные параметры";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.rdoSave1);
            this.groupBox1.Controls.Add(this.rdoSave3);
            this.groupBox1.Controls.Add(this.rdoSave2);
            this.groupBox1.Location = new System.Drawing.Point(5, 299);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(209, 42);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            // 
            // FormImageFormat
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(478, 346);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.groupSource);
            this.Controls.Add(this.groupPic);
            this.Controls.Add(this.groupName);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(490, 380);
            this.Name = "FormImageFormat";
            this.Text = "Форматирование изображений";
            this.Load += new System.EventHandler(this.FormImageFormat_Load);
            this.groupName.ResumeLayout(false);
            this.groupName.PerformLayout();
            this.groupPic.ResumeLayout(false);
            this.groupPic.PerformLayout();
            this.groupSource.ResumeLayout(false);
            this.groupSource.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
