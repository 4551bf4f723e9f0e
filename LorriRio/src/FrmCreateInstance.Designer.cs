using System;
using System.IO;
using System.IO.Compression;
using System.Xml.XPath;
using System.Xml.Xsl;

using WebiDEAL.Models;
namespace LorriRio
{
    partial class FrmCreateInstance
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Panel panelCreateInst;
            System.Windows.Forms.Button BtnGenerateInstance;
            System.Windows.Forms.Button btnUpload;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCreateInstance));
            this.LnkRLCsamplefile = new System.Windows.Forms.LinkLabel();
            this.LnkCRILCsamplefile = new System.Windows.Forms.LinkLabel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label24 = new System.Windows.Forms.Label();
            this.txtEmailId = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.txtMobileNo = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.txtLandlineNo = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.txtDesignation = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtASName = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtReturnVersion = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.dtpDateOfAudit = new System.Windows.Forms.DateTimePicker();
            this.label15 = new System.Windows.Forms.Label();
            this.txtGeneralRemaeks = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.lblSMA2orJLF = new System.Windows.Forms.Label();
            this.cbReportSma2type = new System.Windows.Forms.ComboBox();
            this.txtBankAddress = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.lblBankAddress = new System.Windows.Forms.Label();
            this.cbCategoriesOfBank = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.cbNillReporting = new System.Windows.Forms.ComboBox();
            this.dtpReportPeriodEndDate = new System.Windows.Forms.DateTimePicker();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtBankName = new System.Windows.Forms.TextBox();
            this.lblBankName = new System.Windows.Forms.Label();
            this.txtBankCode = new System.Windows.Forms.TextBox();
            this.lblBankCode = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblCatOfBank = new System.Windows.Forms.Label();
            this.lblReportStatus = new System.Windows.Forms.Label();
            this.cbReportStatus = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.lblReportingDate = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.cbReturn = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.txtUploadFile = new System.Windows.Forms.TextBox();
            this.LblUploadExcel = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.BGWorker = new System.ComponentModel.BackgroundWorker();
            this.GbGenerateXBRLInstance = new System.Windows.Forms.GroupBox();
            this.BGWorkerValidate = new System.ComponentModel.BackgroundWorker();
            this.LlSetQuestion = new System.Windows.Forms.LinkLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblLoginName = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            panelCreateInst = new System.Windows.Forms.Panel();
            BtnGenerateInstance = new System.Windows.Forms.Button();
            btnUpload = new System.Windows.Forms.Button();
            panelCreateInst.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.GbGenerateXBRLInstance.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelCreateInst
            // 
            panelCreateInst.Controls.Add(this.LnkRLCsamplefile);
            panelCreateInst.Controls.Add(this.LnkCRILCsamplefile);
            panelCreateInst.Controls.Add(this.groupBox2);
            panelCreateInst.Controls.Add(this.groupBox1);
            panelCreateInst.Controls.Add(this.label8);
            panelCreateInst.Controls.Add(this.label10);
            panelCreateInst.Controls.Add(this.cbReturn);
            panelCreateInst.Controls.Add(this.label3);
            panelCreateInst.Controls.Add(this.progressBar1);
            panelCreateInst.Controls.Add(BtnGenerateInstance);
            panelCreateInst.Controls.Add(btnUpload);
            panelCreateInst.Controls.Add(this.txtUploadFile);
            panelCreateInst.Controls.Add(this.LblUploadExcel);
            panelCreateInst.ForeColor = System.Drawing.SystemColors.ControlText;
            panelCreateInst.Location = new System.Drawing.Point(6, 32);
            panelCreateInst.Name = "panelCreateInst";
            panelCreateInst.Size = new System.Drawing.Size(698, 499);
            panelCreateInst.TabIndex = 0;
            // 
            // LnkRLCsamplefile
            // 
            this.LnkRLCsamplefile.AutoSize = true;
            this.LnkRLCsamplefile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.LnkRLCsamplefile.Location = new System.Drawing.Point(470, 17);
            this.LnkRLCsamplefile.Name = "LnkRLCsamplefile";
            this.LnkRLCsamplefile.Size = new System.Drawing.Size(208, 17);
            this.LnkRLCsamplefile.TabIndex = 142;
            this.LnkRLCsamplefile.TabStop = true;
            this.LnkRLCsamplefile.Text = "Download: Sample File-GALVOVEL";
            this.LnkRLCsamplefile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LnkRLCsamplefile_LinkClicked);
            // 
            // LnkCRILCsamplefile
            // 
            this.LnkCRILCsamplefile.AutoSize = true;
            this.LnkCRILCsamplefile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.LnkCRILCsamplefile.Location = new System.Drawing.Point(470, 17);
            this.LnkCRILCsamplefile.Name = "LnkCRILCsamplefile";
            this.LnkCRILCsamplefile.Size = new System.Drawing.Size(222, 17);
            this.LnkCRILCsamplefile.TabIndex = 141;
            this.LnkCRILCsamplefile.TabStop = true;
            this.LnkCRILCsamplefile.Text = "Download: Sample File-CRILC";
            this.LnkCRILCsamplefile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LnkCRILCsamplefile_LinkClicked);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label24);
            this.groupBox2.Controls.Add(this.txtEmailId);
            this.groupBox2.Controls.Add(this.label25);
            this.groupBox2.Controls.Add(this.label22);
            this.groupBox2.Controls.Add(this.txtMobileNo);
            this.groupBox2.Controls.Add(this.label23);
            this.groupBox2.Controls.Add(this.label20);
            this.groupBox2.Controls.Add(this.txtLandlineNo);
            this.groupBox2.Controls.Add(this.label21);
            this.groupBox2.Controls.Add(this.label18);
            this.groupBox2.Controls.Add(this.txtDesignation);
            this.groupBox2.Controls.Add(this.label19);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.txtASName);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.groupBox2.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.groupBox2.Location = new System.Drawing.Point(15, 301);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(664, 119);
            this.groupBox2.TabIndex = 97;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Authorised Signatory";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label24.ForeColor = System.Drawing.Color.Red;
            this.label24.Location = new System.Drawing.Point(145, 87);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(14, 13);
            this.label24.TabIndex = 121;
            this.label24.Text = "*";
            // 
            // txtEmailId
            // 
            this.txtEmailId.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEmailId.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtEmailId.Location = new System.Drawing.Point(166, 84);
            this.txtEmailId.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtEmailId.Name = "txtEmailId";
            this.txtEmailId.Size = new System.Drawing.Size(134, 21);
            this.txtEmailId.TabIndex = 119;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label25.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label25.Location = new System.Drawing.Point(68, 86);
            this.label25.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(67, 14);
            this.label25.TabIndex = 120;
            this.label25.Text = "E-mail Id";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.ForeColor = System.Drawing.Color.Red;
            this.label22.Location = new System.Drawing.Point(145, 54);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(14, 13);
            this.label22.TabIndex = 118;
            this.label22.Text = "*";
            // 
            // txtMobileNo
            // 
            this.txtMobileNo.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMobileNo.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtMobileNo.Location = new System.Drawing.Point(166, 51);
            this.txtMobileNo.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtMobileNo.MaxLength = 10;
            this.txtMobileNo.Name = "txtMobileNo";
            this.txtMobileNo.Size = new System.Drawing.Size(134, 21);
            this.txtMobileNo.TabIndex = 116;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label23.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label23.Location = new System.Drawing.Point(63, 54);
            this.label23.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(72, 14);
            this.label23.TabIndex = 117;
            this.label23.Text = "Mobile No";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.ForeColor = System.Drawing.Color.Red;
            this.label20.Location = new System.Drawing.Point(492, 53);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(14, 13);
            this.label20.TabIndex = 115;
            this.label20.Text = "*";
            // 
            // txtLandlineNo
            // 
            this.txtLandlineNo.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLandlineNo.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtLandlineNo.Location = new System.Drawing.Point(512, 50);
            this.txtLandlineNo.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtLandlineNo.MaxLength = 15;
            this.txtLandlineNo.Name = "txtLandlineNo";
            this.txtLandlineNo.Size = new System.Drawing.Size(134, 21);
            this.txtLandlineNo.TabIndex = 113;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label21.Location = new System.Drawing.Point(403, 52);
            this.label21.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(85, 14);
            this.label21.TabIndex = 114;
            this.label21.Text = "Landline No";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.ForeColor = System.Drawing.Color.Red;
            this.label18.Location = new System.Drawing.Point(491, 21);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(14, 13);
            this.label18.TabIndex = 112;
            this.label18.Text = "*";
            // 
            // txtDesignation
            // 
            this.txtDesignation.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDesignation.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtDesignation.Location = new System.Drawing.Point(512, 18);
            this.txtDesignation.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtDesignation.Name = "txtDesignation";
            this.txtDesignation.Size = new System.Drawing.Size(134, 21);
            this.txtDesignation.TabIndex = 110;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label19.Location = new System.Drawing.Point(402, 20);
            this.label19.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(85, 14);
            this.label19.TabIndex = 111;
            this.label19.Text = "Designation";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Red;
            this.label4.Location = new System.Drawing.Point(145, 21);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(14, 13);
            this.label4.TabIndex = 109;
            this.label4.Text = "*";
            // 
            // txtASName
            // 
            this.txtASName.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtASName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtASName.Location = new System.Drawing.Point(166, 18);
            this.txtASName.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtASName.Name = "txtASName";
            this.txtASName.Size = new System.Drawing.Size(134, 21);
            this.txtASName.TabIndex = 107;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label7.Location = new System.Drawing.Point(90, 20);
            this.label7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(45, 14);
            this.label7.TabIndex = 108;
            this.label7.Text = "Name";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.txtReturnVersion);
            this.groupBox1.Controls.Add(this.label26);
            this.groupBox1.Controls.Add(this.dtpDateOfAudit);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.txtGeneralRemaeks);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.lblSMA2orJLF);
            this.groupBox1.Controls.Add(this.cbReportSma2type);
            this.groupBox1.Controls.Add(this.txtBankAddress);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.lblBankAddress);
            this.groupBox1.Controls.Add(this.cbCategoriesOfBank);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Controls.Add(this.cbNillReporting);
            this.groupBox1.Controls.Add(this.dtpReportPeriodEndDate);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.txtBankName);
            this.groupBox1.Controls.Add(this.lblBankName);
            this.groupBox1.Controls.Add(this.txtBankCode);
            this.groupBox1.Controls.Add(this.lblBankCode);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.lblCatOfBank);
            this.groupBox1.Controls.Add(this.lblReportStatus);
            this.groupBox1.Controls.Add(this.cbReportStatus);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.lblReportingDate);
            this.groupBox1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.groupBox1.Location = new System.Drawing.Point(15, 77);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(664, 219);
            this.groupBox1.TabIndex = 96;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "General Information";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.ForeColor = System.Drawing.Color.Red;
            this.label14.Location = new System.Drawing.Point(491, 145);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(14, 13);
            this.label14.TabIndex = 136;
            this.label14.Text = "*";
            // 
            // txtReturnVersion
            // 
            this.txtReturnVersion.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtReturnVersion.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtReturnVersion.Location = new System.Drawing.Point(511, 141);
            this.txtReturnVersion.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtReturnVersion.Multiline = true;
            this.txtReturnVersion.Name = "txtReturnVersion";
            this.txtReturnVersion.Size = new System.Drawing.Size(135, 23);
            this.txtReturnVersion.TabIndex = 135;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label26.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label26.Location = new System.Drawing.Point(383, 144);
            this.label26.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(105, 14);
            this.label26.TabIndex = 134;
            this.label26.Text = "Return Version";
            // 
            // dtpDateOfAudit
            // 
            this.dtpDateOfAudit.CustomFormat = "dd-MMM-yyyy";
            this.dtpDateOfAudit.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpDateOfAudit.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpDateOfAudit.Location = new System.Drawing.Point(512, 106);
            this.dtpDateOfAudit.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.dtpDateOfAudit.Name = "dtpDateOfAudit";
            this.dtpDateOfAudit.Size = new System.Drawing.Size(134, 21);
            this.dtpDateOfAudit.TabIndex = 133;
            this.dtpDateOfAudit.ValueChanged += new System.EventHandler(this.dateTimePicker1_ValueChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label15.Location = new System.Drawing.Point(383, 109);
            this.label15.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(97, 14);
            this.label15.TabIndex = 131;
            this.label15.Text = " Date of Audit";
            this.label15.Click += new System.EventHandler(this.label15_Click);
            // 
            // txtGeneralRemaeks
            // 
            this.txtGeneralRemaeks.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtGeneralRemaeks.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtGeneralRemaeks.Location = new System.Drawing.Point(166, 137);
            this.txtGeneralRemaeks.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtGeneralRemaeks.Multiline = true;
            this.txtGeneralRemaeks.Name = "txtGeneralRemaeks";
            this.txtGeneralRemaeks.Size = new System.Drawing.Size(135, 23);
            this.txtGeneralRemaeks.TabIndex = 129;
            this.txtGeneralRemaeks.TextChanged += new System.EventHandler(this.txtGeneralRemaeks_TextChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label11.Location = new System.Drawing.Point(20, 141);
            this.label11.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(121, 14);
            this.label11.TabIndex = 130;
            this.label11.Text = "General Remarks";
            this.label11.Click += new System.EventHandler(this.label11_Click);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.ForeColor = System.Drawing.Color.Red;
            this.label13.Location = new System.Drawing.Point(491, 181);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(14, 13);
            this.label13.TabIndex = 128;
            this.label13.Text = "*";
            // 
            // lblSMA2orJLF
            // 
            this.lblSMA2orJLF.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSMA2orJLF.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblSMA2orJLF.Location = new System.Drawing.Point(13, 102);
            this.lblSMA2orJLF.Name = "lblSMA2orJLF";
            this.lblSMA2orJLF.Size = new System.Drawing.Size(125, 23);
            this.lblSMA2orJLF.TabIndex = 127;
            this.lblSMA2orJLF.Text = "SMA2 and/or JLF";
            // 
            // cbReportSma2type
            // 
            this.cbReportSma2type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbReportSma2type.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbReportSma2type.FormattingEnabled = true;
            this.cbReportSma2type.Items.AddRange(new object[] {
            "SMA2",
            "Formation of JLF",
            "Both"});
            this.cbReportSma2type.Location = new System.Drawing.Point(166, 102);
            this.cbReportSma2type.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cbReportSma2type.Name = "cbReportSma2type";
            this.cbReportSma2type.Size = new System.Drawing.Size(134, 21);
            this.cbReportSma2type.TabIndex = 126;
            this.cbReportSma2type.SelectedIndexChanged += new System.EventHandler(this.cbReportSma2type_SelectedIndexChanged);
            // 
            // txtBankAddress
            // 
            this.txtBankAddress.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBankAddress.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtBankAddress.Location = new System.Drawing.Point(511, 177);
            this.txtBankAddress.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtBankAddress.Multiline = true;
            this.txtBankAddress.Name = "txtBankAddress";
            this.txtBankAddress.Size = new System.Drawing.Size(135, 23);
            this.txtBankAddress.TabIndex = 124;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.Red;
            this.label9.Location = new System.Drawing.Point(145, 179);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(14, 13);
            this.label9.TabIndex = 123;
            this.label9.Text = "*";
            this.label9.Click += new System.EventHandler(this.label9_Click);
            // 
            // lblBankAddress
            // 
            this.lblBankAddress.AutoSize = true;
            this.lblBankAddress.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBankAddress.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblBankAddress.Location = new System.Drawing.Point(383, 180);
            this.lblBankAddress.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBankAddress.Name = "lblBankAddress";
            this.lblBankAddress.Size = new System.Drawing.Size(97, 14);
            this.lblBankAddress.TabIndex = 122;
            this.lblBankAddress.Text = "Bank Address";
            // 
            // cbCategoriesOfBank
            // 
            this.cbCategoriesOfBank.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.cbCategoriesOfBank.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCategoriesOfBank.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbCategoriesOfBank.FormattingEnabled = true;
            this.cbCategoriesOfBank.Items.AddRange(new object[] {
            "Domestic bank with overseas branches",
            "Domestic bank without overseas branches",
            "Foreign Banks"});
            this.cbCategoriesOfBank.Location = new System.Drawing.Point(166, 176);
            this.cbCategoriesOfBank.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cbCategoriesOfBank.Name = "cbCategoriesOfBank";
            this.cbCategoriesOfBank.Size = new System.Drawing.Size(134, 22);
            this.cbCategoriesOfBank.TabIndex = 121;
            this.cbCategoriesOfBank.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbCategoriesOfBank_DrawItem);
            this.cbCategoriesOfBank.SelectedIndexChanged += new System.EventHandler(this.cbCategoriesOfBank_SelectedIndexChanged);
            this.cbCategoriesOfBank.DropDownClosed += new System.EventHandler(this.cbCategoriesOfBank_DropDownClosed);
            this.cbCategoriesOfBank.Leave += new System.EventHandler(this.cbCategoriesOfBank_Leave);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.ForeColor = System.Drawing.Color.Red;
            this.label16.Location = new System.Drawing.Point(142, 105);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(14, 13);
            this.label16.TabIndex = 120;
            this.label16.Text = "*";
            // 
            // label17
            // 
            this.label17.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label17.Location = new System.Drawing.Point(45, 102);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(97, 23);
            this.label17.TabIndex = 119;
            this.label17.Text = "Nil Reporting";
            // 
            // cbNillReporting
            // 
            this.cbNillReporting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNillReporting.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbNillReporting.FormattingEnabled = true;
            this.cbNillReporting.Items.AddRange(new object[] {
            "No",
            "Yes"});
            this.cbNillReporting.Location = new System.Drawing.Point(166, 102);
            this.cbNillReporting.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cbNillReporting.Name = "cbNillReporting";
            this.cbNillReporting.Size = new System.Drawing.Size(134, 21);
            this.cbNillReporting.TabIndex = 118;
            this.cbNillReporting.SelectedIndexChanged += new System.EventHandler(this.cbNillReporting_SelectedIndexChanged);
            // 
            // dtpReportPeriodEndDate
            // 
            this.dtpReportPeriodEndDate.CustomFormat = "dd-MMM-yyyy";
            this.dtpReportPeriodEndDate.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpReportPeriodEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpReportPeriodEndDate.Location = new System.Drawing.Point(512, 23);
            this.dtpReportPeriodEndDate.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.dtpReportPeriodEndDate.Name = "dtpReportPeriodEndDate";
            this.dtpReportPeriodEndDate.Size = new System.Drawing.Size(134, 21);
            this.dtpReportPeriodEndDate.TabIndex = 108;
            this.dtpReportPeriodEndDate.ValueChanged += new System.EventHandler(this.dtpReportPeriodEndDate_ValueChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.Red;
            this.label6.Location = new System.Drawing.Point(145, 27);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(14, 13);
            this.label6.TabIndex = 107;
            this.label6.Text = "*";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.Red;
            this.label5.Location = new System.Drawing.Point(145, 63);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(14, 13);
            this.label5.TabIndex = 106;
            this.label5.Text = "*";
            // 
            // txtBankName
            // 
            this.txtBankName.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBankName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtBankName.Location = new System.Drawing.Point(166, 60);
            this.txtBankName.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtBankName.Name = "txtBankName";
            this.txtBankName.Size = new System.Drawing.Size(134, 21);
            this.txtBankName.TabIndex = 102;
            // 
            // lblBankName
            // 
            this.lblBankName.AutoSize = true;
            this.lblBankName.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBankName.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblBankName.Location = new System.Drawing.Point(56, 62);
            this.lblBankName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBankName.Name = "lblBankName";
            this.lblBankName.Size = new System.Drawing.Size(82, 14);
            this.lblBankName.TabIndex = 105;
            this.lblBankName.Text = "Bank Name";
            // 
            // txtBankCode
            // 
            this.txtBankCode.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBankCode.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtBankCode.Location = new System.Drawing.Point(166, 23);
            this.txtBankCode.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtBankCode.MaxLength = 3;
            this.txtBankCode.Name = "txtBankCode";
            this.txtBankCode.Size = new System.Drawing.Size(134, 21);
            this.txtBankCode.TabIndex = 103;
            // 
            // lblBankCode
            // 
            this.lblBankCode.AutoSize = true;
            this.lblBankCode.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBankCode.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblBankCode.Location = new System.Drawing.Point(61, 25);
            this.lblBankCode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBankCode.Name = "lblBankCode";
            this.lblBankCode.Size = new System.Drawing.Size(81, 14);
            this.lblBankCode.TabIndex = 104;
            this.lblBankCode.Text = "Bank Code ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(491, 69);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(14, 13);
            this.label2.TabIndex = 101;
            this.label2.Text = "*";
            // 
            // lblCatOfBank
            // 
            this.lblCatOfBank.AutoSize = true;
            this.lblCatOfBank.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCatOfBank.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblCatOfBank.Location = new System.Drawing.Point(10, 177);
            this.lblCatOfBank.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCatOfBank.Name = "lblCatOfBank";
            this.lblCatOfBank.Size = new System.Drawing.Size(132, 14);
            this.lblCatOfBank.TabIndex = 98;
            this.lblCatOfBank.Text = "Categories of Bank";
            this.lblCatOfBank.Click += new System.EventHandler(this.lblCatOfBank_Click);
            // 
            // lblReportStatus
            // 
            this.lblReportStatus.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReportStatus.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblReportStatus.Location = new System.Drawing.Point(389, 68);
            this.lblReportStatus.Name = "lblReportStatus";
            this.lblReportStatus.Size = new System.Drawing.Size(102, 23);
            this.lblReportStatus.TabIndex = 99;
            this.lblReportStatus.Text = "Report Status";
            // 
            // cbReportStatus
            // 
            this.cbReportStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbReportStatus.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbReportStatus.FormattingEnabled = true;
            this.cbReportStatus.Items.AddRange(new object[] {
            "Audited",
            "Un-Audited"});
            this.cbReportStatus.Location = new System.Drawing.Point(512, 66);
            this.cbReportStatus.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cbReportStatus.Name = "cbReportStatus";
            this.cbReportStatus.Size = new System.Drawing.Size(134, 21);
            this.cbReportStatus.TabIndex = 97;
            this.cbReportStatus.SelectedIndexChanged += new System.EventHandler(this.cbReportStatus_SelectedIndexChanged_1);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.ForeColor = System.Drawing.Color.Red;
            this.label12.Location = new System.Drawing.Point(491, 29);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(14, 13);
            this.label12.TabIndex = 95;
            this.label12.Text = "*";
            // 
            // lblReportingDate
            // 
            this.lblReportingDate.AutoSize = true;
            this.lblReportingDate.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReportingDate.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblReportingDate.Location = new System.Drawing.Point(295, 26);
            this.lblReportingDate.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblReportingDate.Name = "lblReportingDate";
            this.lblReportingDate.Size = new System.Drawing.Size(201, 14);
            this.lblReportingDate.TabIndex = 94;
            this.lblReportingDate.Text = " Report For the Period Ended ";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.Red;
            this.label8.Location = new System.Drawing.Point(153, 16);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(14, 13);
            this.label8.TabIndex = 95;
            this.label8.Text = "*";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(57, 15);
            this.label10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(93, 14);
            this.label10.TabIndex = 94;
            this.label10.Text = "Return Name";
            // 
            // cbReturn
            // 
            this.cbReturn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbReturn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbReturn.FormattingEnabled = true;
            this.cbReturn.Location = new System.Drawing.Point(175, 13);
            this.cbReturn.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cbReturn.Name = "cbReturn";
            this.cbReturn.Size = new System.Drawing.Size(134, 21);
            this.cbReturn.TabIndex = 93;
            this.cbReturn.SelectedIndexChanged += new System.EventHandler(this.cbReturn_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(154, 57);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(14, 13);
            this.label3.TabIndex = 53;
            this.label3.Text = "*";
            this.label3.Click += new System.EventHandler(this.label3_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar1.Location = new System.Drawing.Point(0, 476);
            this.progressBar1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(698, 23);
            this.progressBar1.TabIndex = 22;
            // 
            // BtnGenerateInstance
            // 
            BtnGenerateInstance.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            BtnGenerateInstance.Location = new System.Drawing.Point(253, 433);
            BtnGenerateInstance.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            BtnGenerateInstance.Name = "btnGenerateInstance";
            BtnGenerateInstance.Size = new System.Drawing.Size(165, 37);
            BtnGenerateInstance.TabIndex = 6;
            BtnGenerateInstance.Text = "Generate Instance";
            BtnGenerateInstance.UseVisualStyleBackColor = true;
            BtnGenerateInstance.Click += new System.EventHandler(this.btnGenerateInstance_Click);
            // 
            // btnUpload
            // 
            btnUpload.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnUpload.Location = new System.Drawing.Point(431, 48);
            btnUpload.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            btnUpload.Name = "btnUpload";
            btnUpload.Size = new System.Drawing.Size(100, 23);
            btnUpload.TabIndex = 9;
            btnUpload.Text = "Browse";
            btnUpload.UseVisualStyleBackColor = true;
            btnUpload.Click += new System.EventHandler(this.BtnUpload_Click);
            // 
            // txtUploadFile
            // 
            this.txtUploadFile.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtUploadFile.Location = new System.Drawing.Point(174, 50);
            this.txtUploadFile.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtUploadFile.Name = "txtUploadFile";
            this.txtUploadFile.ReadOnly = true;
            this.txtUploadFile.Size = new System.Drawing.Size(244, 21);
            this.txtUploadFile.TabIndex = 8;
            this.txtUploadFile.TextChanged += new System.EventHandler(this.txtUploadFile_TextChanged);
            // 
            // LblUploadExcel
            // 
            this.LblUploadExcel.AutoSize = true;
            this.LblUploadExcel.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblUploadExcel.Location = new System.Drawing.Point(65, 52);
            this.LblUploadExcel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.LblUploadExcel.Name = "LblUploadExcel";
            this.LblUploadExcel.Size = new System.Drawing.Size(85, 14);
            this.LblUploadExcel.TabIndex = 19;
            this.LblUploadExcel.Text = "Upload File ";
            this.LblUploadExcel.Click += new System.EventHandler(this.LblUploadExcel_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // BGWorker
            // 
            this.BGWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.BGWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BGWorker_ProgressChanged);
            // 
            // GbGenerateXBRLInstance
            // 
            this.GbGenerateXBRLInstance.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.GbGenerateXBRLInstance.Controls.Add(panelCreateInst);
            this.GbGenerateXBRLInstance.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GbGenerateXBRLInstance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.GbGenerateXBRLInstance.Location = new System.Drawing.Point(182, 12);
            this.GbGenerateXBRLInstance.Name = "GbGenerateXBRLInstance";
            this.GbGenerateXBRLInstance.Size = new System.Drawing.Size(710, 535);
            this.GbGenerateXBRLInstance.TabIndex = 0;
            this.GbGenerateXBRLInstance.TabStop = false;
            this.GbGenerateXBRLInstance.Text = "Generate XBRL  Instance";
            // 
            // BGWorkerValidate
            // 
            this.BGWorkerValidate.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BGWorkerValidate_DoWork);
            this.BGWorkerValidate.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BGWorkerValidate_ProgressChanged);
            // 
            // LlSetQuestion
            // 
            this.LlSetQuestion.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LlSetQuestion.AutoSize = true;
            this.LlSetQuestion.Location = new System.Drawing.Point(406, 3);
            this.LlSetQuestion.Name = "LlSetQuestion";
            this.LlSetQuestion.Size = new System.Drawing.Size(199, 13);
            this.LlSetQuestion.TabIndex = 2;
            this.LlSetQuestion.TabStop = true;
            this.LlSetQuestion.Text = "Please set your Hint Question";
            this.LlSetQuestion.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LlSetQuestion_LinkClicked);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.LlSetQuestion);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 564);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1062, 27);
            this.panel2.TabIndex = 3;
            // 
            // lblLoginName
            // 
            this.lblLoginName.AutoSize = true;
            this.lblLoginName.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblLoginName.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoginName.Location = new System.Drawing.Point(977, 0);
            this.lblLoginName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLoginName.Name = "lblLoginName";
            this.lblLoginName.Size = new System.Drawing.Size(85, 14);
            this.lblLoginName.TabIndex = 20;
            this.lblLoginName.Text = "Upload File ";
            this.lblLoginName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // FrmCreateInstance
            // 
            this.AcceptButton = BtnGenerateInstance;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.ClientSize = new System.Drawing.Size(1062, 591);
            this.Controls.Add(this.lblLoginName);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.GbGenerateXBRLInstance);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "FrmCreateInstance";
            this.Text = "Generate XBRL  Instance";
            this.Load += new System.EventHandler(this.FrmCreateInstance_Load);
            this.Resize += new System.EventHandler(this.FrmCreateInstance_Resize);
            panelCreateInst.ResumeLayout(false);
            panelCreateInst.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.GbGenerateXBRLInstance.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.ComponentModel.BackgroundWorker BGWorker;
        private System.Windows.Forms.GroupBox GbGenerateXBRLInstance;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.TextBox txtUploadFile;
        private System.Windows.Forms.Label LblUploadExcel;
        private System.ComponentModel.BackgroundWorker BGWorkerValidate;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.LinkLabel LlSetQuestion;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblLoginName;
        private System.Windows.Forms.ComboBox cbReturn;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.ComboBox cbNillReporting;
        private System.Windows.Forms.DateTimePicker dtpReportPeriodEndDate;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtBankName;
        private System.Windows.Forms.Label lblBankName;
        private System.Windows.Forms.TextBox txtBankCode;
        private System.Windows.Forms.Label lblBankCode;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblCatOfBank;
        private System.Windows.Forms.Label lblReportStatus;
        private System.Windows.Forms.ComboBox cbReportStatus;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label lblReportingDate;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox txtEmailId;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox txtMobileNo;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox txtLandlineNo;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txtDesignation;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtASName;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cbCategoriesOfBank;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TextBox txtBankAddress;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lblBankAddress;
        private System.Windows.Forms.Label lblSMA2orJLF;
        private System.Windows.Forms.ComboBox cbReportSma2type;
        private System.Windows.Forms.DateTimePicker dtpDateOfAudit;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtGeneralRemaeks;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox txtReturnVersion;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.LinkLabel LnkCRILCsamplefile;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.LinkLabel LnkRLCsamplefile;
    }
}
