namespace com.cydalix.authprovider {
    partial class ConfigForm {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigForm));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabSettings = new System.Windows.Forms.TabPage();
            this.chkHideOtc = new System.Windows.Forms.CheckBox();
            this.btnAltServer = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.txtSessionUrl = new System.Windows.Forms.TextBox();
            this.txtPushResponseUrl = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtPushUrl = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtPinpadUrl = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chkNone = new System.Windows.Forms.CheckBox();
            this.chkPush = new System.Windows.Forms.CheckBox();
            this.chkMessage = new System.Windows.Forms.CheckBox();
            this.chkPinpad = new System.Windows.Forms.CheckBox();
            this.chkTuring = new System.Windows.Forms.CheckBox();
            this.chkAutoShow = new System.Windows.Forms.CheckBox();
            this.lnkVirtDir = new System.Windows.Forms.LinkLabel();
            this.txtVirtDir = new System.Windows.Forms.TextBox();
            this.drpImageSource = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtMessageUrl = new System.Windows.Forms.TextBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.txtTuringUrl = new System.Windows.Forms.TextBox();
            this.lblTuring = new System.Windows.Forms.Label();
            this.lblImageType = new System.Windows.Forms.Label();
            this.chkIgnoreDomainSuffix = new System.Windows.Forms.CheckBox();
            this.chkIgnoreDomainPrefix = new System.Windows.Forms.CheckBox();
            this.chkAllowUnknown = new System.Windows.Forms.CheckBox();
            this.txtConfirmSecret = new System.Windows.Forms.TextBox();
            this.lblConfirmSecret = new System.Windows.Forms.Label();
            this.chkSelfSigned = new System.Windows.Forms.CheckBox();
            this.txtSecret = new System.Windows.Forms.TextBox();
            this.lblSecret = new System.Windows.Forms.Label();
            this.txtContext = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.drpSecure = new System.Windows.Forms.ComboBox();
            this.lblServer = new System.Windows.Forms.Label();
            this.tabProxy = new System.Windows.Forms.TabPage();
            this.button1 = new System.Windows.Forms.Button();
            this.txtAdfsUrl = new System.Windows.Forms.TextBox();
            this.chkSelfSigned2 = new System.Windows.Forms.CheckBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtVirtDir2 = new System.Windows.Forms.TextBox();
            this.lnkVirtDir2 = new System.Windows.Forms.LinkLabel();
            this.txtConfirmSecret2 = new System.Windows.Forms.TextBox();
            this.lblConfirmSecret2 = new System.Windows.Forms.Label();
            this.txtSecret2 = new System.Windows.Forms.TextBox();
            this.lblSecret2 = new System.Windows.Forms.Label();
            this.txtContext2 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtPort2 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtServer2 = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.drpSecure2 = new System.Windows.Forms.ComboBox();
            this.lblServer2 = new System.Windows.Forms.Label();
            this.tabLanguages = new System.Windows.Forms.TabPage();
            this.gridPhrases = new System.Windows.Forms.DataGridView();
            this.keyCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.valueCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnAddLocale = new System.Windows.Forms.Button();
            this.drpLanguages = new System.Windows.Forms.ComboBox();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.tabLogs = new System.Windows.Forms.TabPage();
            this.btnDeleteLogs = new System.Windows.Forms.Button();
            this.lblLogCutoff = new System.Windows.Forms.Label();
            this.numLogCutoff = new System.Windows.Forms.NumericUpDown();
            this.lblDeleteBefore = new System.Windows.Forms.Label();
            this.btnViewLog = new System.Windows.Forms.Button();
            this.logDatePicker = new System.Windows.Forms.DateTimePicker();
            this.lblViewLog = new System.Windows.Forms.Label();
            this.drpLogLevel = new System.Windows.Forms.ComboBox();
            this.lblLogLevel = new System.Windows.Forms.Label();
            this.tabAdvanced = new System.Windows.Forms.TabPage();
            this.label7 = new System.Windows.Forms.Label();
            this.listHeaders = new System.Windows.Forms.ListBox();
            this.mnuHeaders = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addHeaderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeHeadersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.txtUserAgent = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtProxy = new System.Windows.Forms.TextBox();
            this.lblProxy = new System.Windows.Forms.Label();
            this.drpProxyType = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkTls12 = new System.Windows.Forms.CheckBox();
            this.chkTls11 = new System.Windows.Forms.CheckBox();
            this.chkTls = new System.Windows.Forms.CheckBox();
            this.chkSsl3 = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.pnlAbout = new System.Windows.Forms.Panel();
            this.lblAbout = new System.Windows.Forms.Label();
            this.configFormBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tabControl.SuspendLayout();
            this.tabSettings.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabProxy.SuspendLayout();
            this.tabLanguages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPhrases)).BeginInit();
            this.tabLogs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLogCutoff)).BeginInit();
            this.tabAdvanced.SuspendLayout();
            this.mnuHeaders.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pnlAbout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.configFormBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabSettings);
            this.tabControl.Controls.Add(this.tabProxy);
            this.tabControl.Controls.Add(this.tabLanguages);
            this.tabControl.Controls.Add(this.tabLogs);
            this.tabControl.Controls.Add(this.tabAdvanced);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(574, 602);
            this.tabControl.TabIndex = 0;
            // 
            // tabSettings
            // 
            this.tabSettings.Controls.Add(this.chkHideOtc);
            this.tabSettings.Controls.Add(this.btnAltServer);
            this.tabSettings.Controls.Add(this.label13);
            this.tabSettings.Controls.Add(this.txtSessionUrl);
            this.tabSettings.Controls.Add(this.txtPushResponseUrl);
            this.tabSettings.Controls.Add(this.label12);
            this.tabSettings.Controls.Add(this.txtPushUrl);
            this.tabSettings.Controls.Add(this.label11);
            this.tabSettings.Controls.Add(this.txtPinpadUrl);
            this.tabSettings.Controls.Add(this.label6);
            this.tabSettings.Controls.Add(this.groupBox3);
            this.tabSettings.Controls.Add(this.chkAutoShow);
            this.tabSettings.Controls.Add(this.lnkVirtDir);
            this.tabSettings.Controls.Add(this.txtVirtDir);
            this.tabSettings.Controls.Add(this.drpImageSource);
            this.tabSettings.Controls.Add(this.label5);
            this.tabSettings.Controls.Add(this.txtMessageUrl);
            this.tabSettings.Controls.Add(this.lblMessage);
            this.tabSettings.Controls.Add(this.txtTuringUrl);
            this.tabSettings.Controls.Add(this.lblTuring);
            this.tabSettings.Controls.Add(this.lblImageType);
            this.tabSettings.Controls.Add(this.chkIgnoreDomainSuffix);
            this.tabSettings.Controls.Add(this.chkIgnoreDomainPrefix);
            this.tabSettings.Controls.Add(this.chkAllowUnknown);
            this.tabSettings.Controls.Add(this.txtConfirmSecret);
            this.tabSettings.Controls.Add(this.lblConfirmSecret);
            this.tabSettings.Controls.Add(this.chkSelfSigned);
            this.tabSettings.Controls.Add(this.txtSecret);
            this.tabSettings.Controls.Add(this.lblSecret);
            this.tabSettings.Controls.Add(this.txtContext);
            this.tabSettings.Controls.Add(this.label3);
            this.tabSettings.Controls.Add(this.txtPort);
            this.tabSettings.Controls.Add(this.label2);
            this.tabSettings.Controls.Add(this.txtServer);
            this.tabSettings.Controls.Add(this.label1);
            this.tabSettings.Controls.Add(this.drpSecure);
            this.tabSettings.Controls.Add(this.lblServer);
            this.tabSettings.Location = new System.Drawing.Point(4, 22);
            this.tabSettings.Name = "tabSettings";
            this.tabSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tabSettings.Size = new System.Drawing.Size(566, 576);
            this.tabSettings.TabIndex = 0;
            this.tabSettings.Text = "Settings";
            this.tabSettings.UseVisualStyleBackColor = true;
            // 
            // chkHideOtc
            // 
            this.chkHideOtc.AutoSize = true;
            this.chkHideOtc.Location = new System.Drawing.Point(283, 221);
            this.chkHideOtc.Name = "chkHideOtc";
            this.chkHideOtc.Size = new System.Drawing.Size(124, 17);
            this.chkHideOtc.TabIndex = 20;
            this.chkHideOtc.Text = "Hide OTC for Pinpad";
            this.chkHideOtc.UseVisualStyleBackColor = true;
            this.chkHideOtc.CheckedChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // btnAltServer
            // 
            this.btnAltServer.Location = new System.Drawing.Point(468, 25);
            this.btnAltServer.Name = "btnAltServer";
            this.btnAltServer.Size = new System.Drawing.Size(75, 23);
            this.btnAltServer.TabIndex = 8;
            this.btnAltServer.Text = "Alternate..";
            this.btnAltServer.UseVisualStyleBackColor = true;
            this.btnAltServer.Click += new System.EventHandler(this.altServerClick);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(21, 539);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(95, 13);
            this.label13.TabIndex = 35;
            this.label13.Text = "Session start URL:";
            // 
            // txtSessionUrl
            // 
            this.txtSessionUrl.Location = new System.Drawing.Point(140, 536);
            this.txtSessionUrl.Name = "txtSessionUrl";
            this.txtSessionUrl.Size = new System.Drawing.Size(355, 20);
            this.txtSessionUrl.TabIndex = 36;
            this.txtSessionUrl.TextChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // txtPushResponseUrl
            // 
            this.txtPushResponseUrl.Location = new System.Drawing.Point(140, 501);
            this.txtPushResponseUrl.Name = "txtPushResponseUrl";
            this.txtPushResponseUrl.Size = new System.Drawing.Size(355, 20);
            this.txtPushResponseUrl.TabIndex = 34;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(21, 504);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(105, 13);
            this.label12.TabIndex = 33;
            this.label12.Text = "Push response URL:";
            // 
            // txtPushUrl
            // 
            this.txtPushUrl.Location = new System.Drawing.Point(139, 471);
            this.txtPushUrl.Name = "txtPushUrl";
            this.txtPushUrl.Size = new System.Drawing.Size(355, 20);
            this.txtPushUrl.TabIndex = 32;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(67, 474);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(59, 13);
            this.label11.TabIndex = 31;
            this.label11.Text = "Push URL:";
            // 
            // txtPinpadUrl
            // 
            this.txtPinpadUrl.Location = new System.Drawing.Point(140, 441);
            this.txtPinpadUrl.Name = "txtPinpadUrl";
            this.txtPinpadUrl.Size = new System.Drawing.Size(355, 20);
            this.txtPinpadUrl.TabIndex = 30;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(55, 444);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(71, 13);
            this.label6.TabIndex = 29;
            this.label6.Text = "PINpad URL:";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chkNone);
            this.groupBox3.Controls.Add(this.chkPush);
            this.groupBox3.Controls.Add(this.chkMessage);
            this.groupBox3.Controls.Add(this.chkPinpad);
            this.groupBox3.Controls.Add(this.chkTuring);
            this.groupBox3.Location = new System.Drawing.Point(107, 140);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(108, 126);
            this.groupBox3.TabIndex = 15;
            this.groupBox3.TabStop = false;
            // 
            // chkNone
            // 
            this.chkNone.AutoSize = true;
            this.chkNone.Location = new System.Drawing.Point(6, 12);
            this.chkNone.Name = "chkNone";
            this.chkNone.Size = new System.Drawing.Size(52, 17);
            this.chkNone.TabIndex = 0;
            this.chkNone.Text = "None";
            this.chkNone.UseVisualStyleBackColor = true;
            // 
            // chkPush
            // 
            this.chkPush.AutoSize = true;
            this.chkPush.Location = new System.Drawing.Point(7, 104);
            this.chkPush.Name = "chkPush";
            this.chkPush.Size = new System.Drawing.Size(50, 17);
            this.chkPush.TabIndex = 4;
            this.chkPush.Text = "Push";
            this.chkPush.UseVisualStyleBackColor = true;
            this.chkPush.CheckStateChanged += new System.EventHandler(this.ImageTypeCheckChanged);
            // 
            // chkMessage
            // 
            this.chkMessage.AutoSize = true;
            this.chkMessage.Location = new System.Drawing.Point(7, 81);
            this.chkMessage.Name = "chkMessage";
            this.chkMessage.Size = new System.Drawing.Size(69, 17);
            this.chkMessage.TabIndex = 3;
            this.chkMessage.Text = "Message";
            this.chkMessage.UseVisualStyleBackColor = true;
            this.chkMessage.CheckedChanged += new System.EventHandler(this.ImageTypeCheckChanged);
            // 
            // chkPinpad
            // 
            this.chkPinpad.AutoSize = true;
            this.chkPinpad.Location = new System.Drawing.Point(7, 58);
            this.chkPinpad.Name = "chkPinpad";
            this.chkPinpad.Size = new System.Drawing.Size(60, 17);
            this.chkPinpad.TabIndex = 2;
            this.chkPinpad.Text = "PinPad";
            this.chkPinpad.UseVisualStyleBackColor = true;
            this.chkPinpad.CheckedChanged += new System.EventHandler(this.ImageTypeCheckChanged);
            // 
            // chkTuring
            // 
            this.chkTuring.AutoSize = true;
            this.chkTuring.Location = new System.Drawing.Point(6, 35);
            this.chkTuring.Name = "chkTuring";
            this.chkTuring.Size = new System.Drawing.Size(56, 17);
            this.chkTuring.TabIndex = 1;
            this.chkTuring.Text = "Turing";
            this.chkTuring.UseVisualStyleBackColor = true;
            this.chkTuring.CheckedChanged += new System.EventHandler(this.ImageTypeCheckChanged);
            // 
            // chkAutoShow
            // 
            this.chkAutoShow.AutoSize = true;
            this.chkAutoShow.Location = new System.Drawing.Point(114, 282);
            this.chkAutoShow.Name = "chkAutoShow";
            this.chkAutoShow.Size = new System.Drawing.Size(108, 17);
            this.chkAutoShow.TabIndex = 16;
            this.chkAutoShow.Text = "Auto-show Image";
            this.chkAutoShow.UseVisualStyleBackColor = true;
            this.chkAutoShow.CheckedChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // lnkVirtDir
            // 
            this.lnkVirtDir.AutoSize = true;
            this.lnkVirtDir.Location = new System.Drawing.Point(36, 356);
            this.lnkVirtDir.Name = "lnkVirtDir";
            this.lnkVirtDir.Size = new System.Drawing.Size(90, 13);
            this.lnkVirtDir.TabIndex = 23;
            this.lnkVirtDir.TabStop = true;
            this.lnkVirtDir.Text = "Virtual Directory...";
            this.lnkVirtDir.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.VirtDirClicked);
            // 
            // txtVirtDir
            // 
            this.txtVirtDir.Location = new System.Drawing.Point(140, 349);
            this.txtVirtDir.Name = "txtVirtDir";
            this.txtVirtDir.Size = new System.Drawing.Size(355, 20);
            this.txtVirtDir.TabIndex = 24;
            this.txtVirtDir.TextChanged += new System.EventHandler(this.LocalProxyPathChanged);
            // 
            // drpImageSource
            // 
            this.drpImageSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpImageSource.FormattingEnabled = true;
            this.drpImageSource.Items.AddRange(new object[] {
            "Swivel direct",
            "Local Proxy",
            "Remote Proxy",
            "Define Manually"});
            this.drpImageSource.Location = new System.Drawing.Point(114, 305);
            this.drpImageSource.Name = "drpImageSource";
            this.drpImageSource.Size = new System.Drawing.Size(141, 21);
            this.drpImageSource.TabIndex = 22;
            this.drpImageSource.SelectedIndexChanged += new System.EventHandler(this.ImageSourceChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(32, 308);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(76, 13);
            this.label5.TabIndex = 21;
            this.label5.Text = "Image Source:";
            // 
            // txtMessageUrl
            // 
            this.txtMessageUrl.Location = new System.Drawing.Point(140, 411);
            this.txtMessageUrl.Name = "txtMessageUrl";
            this.txtMessageUrl.Size = new System.Drawing.Size(355, 20);
            this.txtMessageUrl.TabIndex = 28;
            this.txtMessageUrl.TextChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(48, 414);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(78, 13);
            this.lblMessage.TabIndex = 27;
            this.lblMessage.Text = "Message URL:";
            // 
            // txtTuringUrl
            // 
            this.txtTuringUrl.Location = new System.Drawing.Point(140, 381);
            this.txtTuringUrl.Name = "txtTuringUrl";
            this.txtTuringUrl.Size = new System.Drawing.Size(355, 20);
            this.txtTuringUrl.TabIndex = 26;
            this.txtTuringUrl.TextChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // lblTuring
            // 
            this.lblTuring.AutoSize = true;
            this.lblTuring.Location = new System.Drawing.Point(61, 384);
            this.lblTuring.Name = "lblTuring";
            this.lblTuring.Size = new System.Drawing.Size(65, 13);
            this.lblTuring.TabIndex = 25;
            this.lblTuring.Text = "Turing URL:";
            // 
            // lblImageType
            // 
            this.lblImageType.AutoSize = true;
            this.lblImageType.Location = new System.Drawing.Point(28, 152);
            this.lblImageType.Name = "lblImageType";
            this.lblImageType.Size = new System.Drawing.Size(66, 13);
            this.lblImageType.TabIndex = 14;
            this.lblImageType.Text = "Image Type:";
            // 
            // chkIgnoreDomainSuffix
            // 
            this.chkIgnoreDomainSuffix.AutoSize = true;
            this.chkIgnoreDomainSuffix.Location = new System.Drawing.Point(283, 190);
            this.chkIgnoreDomainSuffix.Name = "chkIgnoreDomainSuffix";
            this.chkIgnoreDomainSuffix.Size = new System.Drawing.Size(120, 17);
            this.chkIgnoreDomainSuffix.TabIndex = 19;
            this.chkIgnoreDomainSuffix.Text = "Ignore domain suffix";
            this.chkIgnoreDomainSuffix.UseVisualStyleBackColor = true;
            this.chkIgnoreDomainSuffix.CheckedChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // chkIgnoreDomainPrefix
            // 
            this.chkIgnoreDomainPrefix.AutoSize = true;
            this.chkIgnoreDomainPrefix.Location = new System.Drawing.Point(283, 166);
            this.chkIgnoreDomainPrefix.Name = "chkIgnoreDomainPrefix";
            this.chkIgnoreDomainPrefix.Size = new System.Drawing.Size(121, 17);
            this.chkIgnoreDomainPrefix.TabIndex = 18;
            this.chkIgnoreDomainPrefix.Text = "Ignore domain prefix";
            this.chkIgnoreDomainPrefix.UseVisualStyleBackColor = true;
            this.chkIgnoreDomainPrefix.CheckedChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // chkAllowUnknown
            // 
            this.chkAllowUnknown.AutoSize = true;
            this.chkAllowUnknown.Location = new System.Drawing.Point(283, 142);
            this.chkAllowUnknown.Name = "chkAllowUnknown";
            this.chkAllowUnknown.Size = new System.Drawing.Size(141, 17);
            this.chkAllowUnknown.TabIndex = 17;
            this.chkAllowUnknown.Text = "Allow non-PINsafe users";
            this.chkAllowUnknown.UseVisualStyleBackColor = true;
            this.chkAllowUnknown.CheckedChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // txtConfirmSecret
            // 
            this.txtConfirmSecret.Location = new System.Drawing.Point(106, 114);
            this.txtConfirmSecret.Name = "txtConfirmSecret";
            this.txtConfirmSecret.PasswordChar = '*';
            this.txtConfirmSecret.Size = new System.Drawing.Size(234, 20);
            this.txtConfirmSecret.TabIndex = 13;
            this.txtConfirmSecret.TextChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // lblConfirmSecret
            // 
            this.lblConfirmSecret.AutoSize = true;
            this.lblConfirmSecret.Location = new System.Drawing.Point(21, 118);
            this.lblConfirmSecret.Name = "lblConfirmSecret";
            this.lblConfirmSecret.Size = new System.Drawing.Size(79, 13);
            this.lblConfirmSecret.TabIndex = 12;
            this.lblConfirmSecret.Text = "Confirm Secret:";
            // 
            // chkSelfSigned
            // 
            this.chkSelfSigned.AutoSize = true;
            this.chkSelfSigned.Location = new System.Drawing.Point(106, 62);
            this.chkSelfSigned.Name = "chkSelfSigned";
            this.chkSelfSigned.Size = new System.Drawing.Size(158, 17);
            this.chkSelfSigned.TabIndex = 9;
            this.chkSelfSigned.Text = "Allow self-signed certificates";
            this.chkSelfSigned.UseVisualStyleBackColor = true;
            this.chkSelfSigned.CheckedChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // txtSecret
            // 
            this.txtSecret.Location = new System.Drawing.Point(106, 85);
            this.txtSecret.Name = "txtSecret";
            this.txtSecret.PasswordChar = '*';
            this.txtSecret.Size = new System.Drawing.Size(234, 20);
            this.txtSecret.TabIndex = 11;
            this.txtSecret.TextChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // lblSecret
            // 
            this.lblSecret.AutoSize = true;
            this.lblSecret.Location = new System.Drawing.Point(28, 89);
            this.lblSecret.Name = "lblSecret";
            this.lblSecret.Size = new System.Drawing.Size(72, 13);
            this.lblSecret.TabIndex = 10;
            this.lblSecret.Text = "Agent Secret:";
            // 
            // txtContext
            // 
            this.txtContext.Location = new System.Drawing.Point(378, 29);
            this.txtContext.Name = "txtContext";
            this.txtContext.Size = new System.Drawing.Size(84, 20);
            this.txtContext.TabIndex = 7;
            this.txtContext.TextChanged += new System.EventHandler(this.SwivelServerChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(366, 33);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(12, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "/";
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(317, 29);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(49, 20);
            this.txtPort.TabIndex = 5;
            this.txtPort.TextChanged += new System.EventHandler(this.SwivelServerChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(307, 33);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(10, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = ":";
            // 
            // txtServer
            // 
            this.txtServer.Location = new System.Drawing.Point(181, 28);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(120, 20);
            this.txtServer.TabIndex = 3;
            this.txtServer.TextChanged += new System.EventHandler(this.SwivelServerChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(161, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(20, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "://";
            // 
            // drpSecure
            // 
            this.drpSecure.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpSecure.FormattingEnabled = true;
            this.drpSecure.Items.AddRange(new object[] {
            "http",
            "https"});
            this.drpSecure.Location = new System.Drawing.Point(106, 28);
            this.drpSecure.Name = "drpSecure";
            this.drpSecure.Size = new System.Drawing.Size(55, 21);
            this.drpSecure.TabIndex = 1;
            this.drpSecure.SelectedIndexChanged += new System.EventHandler(this.SwivelServerChanged);
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(34, 31);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(66, 13);
            this.lblServer.TabIndex = 0;
            this.lblServer.Text = "Swivel URL:";
            // 
            // tabProxy
            // 
            this.tabProxy.Controls.Add(this.button1);
            this.tabProxy.Controls.Add(this.txtAdfsUrl);
            this.tabProxy.Controls.Add(this.chkSelfSigned2);
            this.tabProxy.Controls.Add(this.label14);
            this.tabProxy.Controls.Add(this.txtVirtDir2);
            this.tabProxy.Controls.Add(this.lnkVirtDir2);
            this.tabProxy.Controls.Add(this.txtConfirmSecret2);
            this.tabProxy.Controls.Add(this.lblConfirmSecret2);
            this.tabProxy.Controls.Add(this.txtSecret2);
            this.tabProxy.Controls.Add(this.lblSecret2);
            this.tabProxy.Controls.Add(this.txtContext2);
            this.tabProxy.Controls.Add(this.label8);
            this.tabProxy.Controls.Add(this.txtPort2);
            this.tabProxy.Controls.Add(this.label9);
            this.tabProxy.Controls.Add(this.txtServer2);
            this.tabProxy.Controls.Add(this.label10);
            this.tabProxy.Controls.Add(this.drpSecure2);
            this.tabProxy.Controls.Add(this.lblServer2);
            this.tabProxy.Location = new System.Drawing.Point(4, 22);
            this.tabProxy.Name = "tabProxy";
            this.tabProxy.Size = new System.Drawing.Size(566, 576);
            this.tabProxy.TabIndex = 3;
            this.tabProxy.Text = "Proxy";
            this.tabProxy.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(468, 25);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 8;
            this.button1.Text = "Alternate..";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.altServerClick);
            // 
            // txtAdfsUrl
            // 
            this.txtAdfsUrl.Location = new System.Drawing.Point(132, 94);
            this.txtAdfsUrl.Name = "txtAdfsUrl";
            this.txtAdfsUrl.Size = new System.Drawing.Size(234, 20);
            this.txtAdfsUrl.TabIndex = 11;
            this.txtAdfsUrl.TextChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // chkSelfSigned2
            // 
            this.chkSelfSigned2.AutoSize = true;
            this.chkSelfSigned2.Location = new System.Drawing.Point(106, 61);
            this.chkSelfSigned2.Name = "chkSelfSigned2";
            this.chkSelfSigned2.Size = new System.Drawing.Size(158, 17);
            this.chkSelfSigned2.TabIndex = 9;
            this.chkSelfSigned2.Text = "Allow self-signed certificates";
            this.chkSelfSigned2.UseVisualStyleBackColor = true;
            this.chkSelfSigned2.CheckedChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(47, 97);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(63, 13);
            this.label14.TabIndex = 10;
            this.label14.Text = "ADFS Host:";
            // 
            // txtVirtDir2
            // 
            this.txtVirtDir2.Location = new System.Drawing.Point(132, 194);
            this.txtVirtDir2.Name = "txtVirtDir2";
            this.txtVirtDir2.Size = new System.Drawing.Size(234, 20);
            this.txtVirtDir2.TabIndex = 17;
            this.txtVirtDir2.TextChanged += new System.EventHandler(this.LocalProxyPathChanged);
            // 
            // lnkVirtDir2
            // 
            this.lnkVirtDir2.AutoSize = true;
            this.lnkVirtDir2.Location = new System.Drawing.Point(20, 197);
            this.lnkVirtDir2.Name = "lnkVirtDir2";
            this.lnkVirtDir2.Size = new System.Drawing.Size(90, 13);
            this.lnkVirtDir2.TabIndex = 16;
            this.lnkVirtDir2.TabStop = true;
            this.lnkVirtDir2.Text = "Virtual Directory...";
            this.lnkVirtDir2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.VirtDirClicked);
            // 
            // txtConfirmSecret2
            // 
            this.txtConfirmSecret2.Location = new System.Drawing.Point(132, 161);
            this.txtConfirmSecret2.Name = "txtConfirmSecret2";
            this.txtConfirmSecret2.PasswordChar = '*';
            this.txtConfirmSecret2.Size = new System.Drawing.Size(234, 20);
            this.txtConfirmSecret2.TabIndex = 15;
            this.txtConfirmSecret2.TextChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // lblConfirmSecret2
            // 
            this.lblConfirmSecret2.AutoSize = true;
            this.lblConfirmSecret2.Location = new System.Drawing.Point(31, 164);
            this.lblConfirmSecret2.Name = "lblConfirmSecret2";
            this.lblConfirmSecret2.Size = new System.Drawing.Size(79, 13);
            this.lblConfirmSecret2.TabIndex = 14;
            this.lblConfirmSecret2.Text = "Confirm Secret:";
            // 
            // txtSecret2
            // 
            this.txtSecret2.Location = new System.Drawing.Point(132, 132);
            this.txtSecret2.Name = "txtSecret2";
            this.txtSecret2.PasswordChar = '*';
            this.txtSecret2.Size = new System.Drawing.Size(234, 20);
            this.txtSecret2.TabIndex = 13;
            this.txtSecret2.TextChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // lblSecret2
            // 
            this.lblSecret2.AutoSize = true;
            this.lblSecret2.Location = new System.Drawing.Point(38, 135);
            this.lblSecret2.Name = "lblSecret2";
            this.lblSecret2.Size = new System.Drawing.Size(72, 13);
            this.lblSecret2.TabIndex = 12;
            this.lblSecret2.Text = "Agent Secret:";
            // 
            // txtContext2
            // 
            this.txtContext2.Location = new System.Drawing.Point(378, 26);
            this.txtContext2.Name = "txtContext2";
            this.txtContext2.Size = new System.Drawing.Size(84, 20);
            this.txtContext2.TabIndex = 7;
            this.txtContext2.TextChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(366, 30);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(12, 13);
            this.label8.TabIndex = 6;
            this.label8.Text = "/";
            // 
            // txtPort2
            // 
            this.txtPort2.Location = new System.Drawing.Point(317, 26);
            this.txtPort2.Name = "txtPort2";
            this.txtPort2.Size = new System.Drawing.Size(49, 20);
            this.txtPort2.TabIndex = 5;
            this.txtPort2.TextChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(307, 30);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(10, 13);
            this.label9.TabIndex = 4;
            this.label9.Text = ":";
            // 
            // txtServer2
            // 
            this.txtServer2.Location = new System.Drawing.Point(181, 25);
            this.txtServer2.Name = "txtServer2";
            this.txtServer2.Size = new System.Drawing.Size(120, 20);
            this.txtServer2.TabIndex = 3;
            this.txtServer2.TextChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(161, 29);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(20, 13);
            this.label10.TabIndex = 2;
            this.label10.Text = "://";
            // 
            // drpSecure2
            // 
            this.drpSecure2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpSecure2.FormattingEnabled = true;
            this.drpSecure2.Items.AddRange(new object[] {
            "http",
            "https"});
            this.drpSecure2.Location = new System.Drawing.Point(106, 25);
            this.drpSecure2.Name = "drpSecure2";
            this.drpSecure2.Size = new System.Drawing.Size(55, 21);
            this.drpSecure2.TabIndex = 1;
            this.drpSecure2.SelectedIndexChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // lblServer2
            // 
            this.lblServer2.AutoSize = true;
            this.lblServer2.Location = new System.Drawing.Point(34, 28);
            this.lblServer2.Name = "lblServer2";
            this.lblServer2.Size = new System.Drawing.Size(66, 13);
            this.lblServer2.TabIndex = 0;
            this.lblServer2.Text = "Swivel URL:";
            // 
            // tabLanguages
            // 
            this.tabLanguages.Controls.Add(this.gridPhrases);
            this.tabLanguages.Controls.Add(this.btnAddLocale);
            this.tabLanguages.Controls.Add(this.drpLanguages);
            this.tabLanguages.Controls.Add(this.lblLanguage);
            this.tabLanguages.Location = new System.Drawing.Point(4, 22);
            this.tabLanguages.Name = "tabLanguages";
            this.tabLanguages.Padding = new System.Windows.Forms.Padding(3);
            this.tabLanguages.Size = new System.Drawing.Size(566, 576);
            this.tabLanguages.TabIndex = 1;
            this.tabLanguages.Text = "Languages";
            this.tabLanguages.UseVisualStyleBackColor = true;
            // 
            // gridPhrases
            // 
            this.gridPhrases.AllowUserToAddRows = false;
            this.gridPhrases.AllowUserToDeleteRows = false;
            this.gridPhrases.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridPhrases.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.keyCol,
            this.valueCol});
            this.gridPhrases.Location = new System.Drawing.Point(12, 53);
            this.gridPhrases.Name = "gridPhrases";
            this.gridPhrases.Size = new System.Drawing.Size(518, 273);
            this.gridPhrases.TabIndex = 3;
            this.gridPhrases.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.LanguagePhraseChanged);
            // 
            // keyCol
            // 
            this.keyCol.HeaderText = "Phrase ID";
            this.keyCol.Name = "keyCol";
            this.keyCol.ReadOnly = true;
            this.keyCol.Width = 125;
            // 
            // valueCol
            // 
            this.valueCol.HeaderText = "Text";
            this.valueCol.Name = "valueCol";
            this.valueCol.Width = 325;
            // 
            // btnAddLocale
            // 
            this.btnAddLocale.Location = new System.Drawing.Point(227, 11);
            this.btnAddLocale.Name = "btnAddLocale";
            this.btnAddLocale.Size = new System.Drawing.Size(87, 23);
            this.btnAddLocale.TabIndex = 2;
            this.btnAddLocale.Text = "New locale...";
            this.btnAddLocale.UseVisualStyleBackColor = true;
            this.btnAddLocale.Click += new System.EventHandler(this.AddLocaleClick);
            // 
            // drpLanguages
            // 
            this.drpLanguages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpLanguages.FormattingEnabled = true;
            this.drpLanguages.Location = new System.Drawing.Point(81, 13);
            this.drpLanguages.Name = "drpLanguages";
            this.drpLanguages.Size = new System.Drawing.Size(121, 21);
            this.drpLanguages.TabIndex = 1;
            this.drpLanguages.SelectedIndexChanged += new System.EventHandler(this.LanguageSelected);
            // 
            // lblLanguage
            // 
            this.lblLanguage.AutoSize = true;
            this.lblLanguage.Location = new System.Drawing.Point(9, 16);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(56, 13);
            this.lblLanguage.TabIndex = 0;
            this.lblLanguage.Text = "Locale ID:";
            // 
            // tabLogs
            // 
            this.tabLogs.Controls.Add(this.btnDeleteLogs);
            this.tabLogs.Controls.Add(this.lblLogCutoff);
            this.tabLogs.Controls.Add(this.numLogCutoff);
            this.tabLogs.Controls.Add(this.lblDeleteBefore);
            this.tabLogs.Controls.Add(this.btnViewLog);
            this.tabLogs.Controls.Add(this.logDatePicker);
            this.tabLogs.Controls.Add(this.lblViewLog);
            this.tabLogs.Controls.Add(this.drpLogLevel);
            this.tabLogs.Controls.Add(this.lblLogLevel);
            this.tabLogs.Location = new System.Drawing.Point(4, 22);
            this.tabLogs.Name = "tabLogs";
            this.tabLogs.Size = new System.Drawing.Size(566, 576);
            this.tabLogs.TabIndex = 2;
            this.tabLogs.Text = "Logging";
            this.tabLogs.UseVisualStyleBackColor = true;
            // 
            // btnDeleteLogs
            // 
            this.btnDeleteLogs.Location = new System.Drawing.Point(266, 104);
            this.btnDeleteLogs.Name = "btnDeleteLogs";
            this.btnDeleteLogs.Size = new System.Drawing.Size(75, 23);
            this.btnDeleteLogs.TabIndex = 8;
            this.btnDeleteLogs.Text = "Delete";
            this.btnDeleteLogs.UseVisualStyleBackColor = true;
            this.btnDeleteLogs.Click += new System.EventHandler(this.DeleteLogsClick);
            // 
            // lblLogCutoff
            // 
            this.lblLogCutoff.AutoSize = true;
            this.lblLogCutoff.Location = new System.Drawing.Point(211, 109);
            this.lblLogCutoff.Name = "lblLogCutoff";
            this.lblLogCutoff.Size = new System.Drawing.Size(49, 13);
            this.lblLogCutoff.TabIndex = 7;
            this.lblLogCutoff.Text = "days old.";
            // 
            // numLogCutoff
            // 
            this.numLogCutoff.Location = new System.Drawing.Point(158, 107);
            this.numLogCutoff.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numLogCutoff.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numLogCutoff.Name = "numLogCutoff";
            this.numLogCutoff.Size = new System.Drawing.Size(47, 20);
            this.numLogCutoff.TabIndex = 6;
            this.numLogCutoff.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // lblDeleteBefore
            // 
            this.lblDeleteBefore.AutoSize = true;
            this.lblDeleteBefore.Location = new System.Drawing.Point(32, 109);
            this.lblDeleteBefore.Name = "lblDeleteBefore";
            this.lblDeleteBefore.Size = new System.Drawing.Size(119, 13);
            this.lblDeleteBefore.TabIndex = 5;
            this.lblDeleteBefore.Text = "Remove logs more than";
            // 
            // btnViewLog
            // 
            this.btnViewLog.Location = new System.Drawing.Point(331, 63);
            this.btnViewLog.Name = "btnViewLog";
            this.btnViewLog.Size = new System.Drawing.Size(75, 23);
            this.btnViewLog.TabIndex = 4;
            this.btnViewLog.Text = "View";
            this.btnViewLog.UseVisualStyleBackColor = true;
            this.btnViewLog.Click += new System.EventHandler(this.ViewLogClick);
            // 
            // logDatePicker
            // 
            this.logDatePicker.Location = new System.Drawing.Point(107, 66);
            this.logDatePicker.Name = "logDatePicker";
            this.logDatePicker.Size = new System.Drawing.Size(200, 20);
            this.logDatePicker.TabIndex = 3;
            // 
            // lblViewLog
            // 
            this.lblViewLog.AutoSize = true;
            this.lblViewLog.Location = new System.Drawing.Point(29, 72);
            this.lblViewLog.Name = "lblViewLog";
            this.lblViewLog.Size = new System.Drawing.Size(72, 13);
            this.lblViewLog.TabIndex = 2;
            this.lblViewLog.Text = "View Log For:";
            // 
            // drpLogLevel
            // 
            this.drpLogLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpLogLevel.FormattingEnabled = true;
            this.drpLogLevel.Items.AddRange(new object[] {
            "None",
            "Error",
            "Info",
            "Debug"});
            this.drpLogLevel.Location = new System.Drawing.Point(107, 34);
            this.drpLogLevel.Name = "drpLogLevel";
            this.drpLogLevel.Size = new System.Drawing.Size(121, 21);
            this.drpLogLevel.TabIndex = 1;
            this.drpLogLevel.SelectedIndexChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // lblLogLevel
            // 
            this.lblLogLevel.AutoSize = true;
            this.lblLogLevel.Location = new System.Drawing.Point(24, 37);
            this.lblLogLevel.Name = "lblLogLevel";
            this.lblLogLevel.Size = new System.Drawing.Size(77, 13);
            this.lblLogLevel.TabIndex = 0;
            this.lblLogLevel.Text = "Logging Level:";
            // 
            // tabAdvanced
            // 
            this.tabAdvanced.Controls.Add(this.label7);
            this.tabAdvanced.Controls.Add(this.listHeaders);
            this.tabAdvanced.Controls.Add(this.txtUserAgent);
            this.tabAdvanced.Controls.Add(this.label4);
            this.tabAdvanced.Controls.Add(this.groupBox2);
            this.tabAdvanced.Controls.Add(this.groupBox1);
            this.tabAdvanced.Location = new System.Drawing.Point(4, 22);
            this.tabAdvanced.Name = "tabAdvanced";
            this.tabAdvanced.Size = new System.Drawing.Size(566, 576);
            this.tabAdvanced.TabIndex = 4;
            this.tabAdvanced.Text = "Advanced";
            this.tabAdvanced.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(20, 211);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(88, 13);
            this.label7.TabIndex = 5;
            this.label7.Text = "Custom Headers:";
            // 
            // listHeaders
            // 
            this.listHeaders.ContextMenuStrip = this.mnuHeaders;
            this.listHeaders.FormattingEnabled = true;
            this.listHeaders.Location = new System.Drawing.Point(22, 227);
            this.listHeaders.Name = "listHeaders";
            this.listHeaders.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.listHeaders.Size = new System.Drawing.Size(373, 121);
            this.listHeaders.TabIndex = 4;
            // 
            // mnuHeaders
            // 
            this.mnuHeaders.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addHeaderToolStripMenuItem,
            this.removeHeadersToolStripMenuItem,
            this.editToolStripMenuItem});
            this.mnuHeaders.Name = "mnuHeaders";
            this.mnuHeaders.Size = new System.Drawing.Size(172, 70);
            // 
            // addHeaderToolStripMenuItem
            // 
            this.addHeaderToolStripMenuItem.Name = "addHeaderToolStripMenuItem";
            this.addHeaderToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.addHeaderToolStripMenuItem.Text = "Add Header";
            this.addHeaderToolStripMenuItem.Click += new System.EventHandler(this.AddHeaderMenuItemClick);
            // 
            // removeHeadersToolStripMenuItem
            // 
            this.removeHeadersToolStripMenuItem.Name = "removeHeadersToolStripMenuItem";
            this.removeHeadersToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.removeHeadersToolStripMenuItem.Text = "Remove Header(s)";
            this.removeHeadersToolStripMenuItem.Click += new System.EventHandler(this.RemoveHeadersMenuItemClick);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.editToolStripMenuItem.Text = "Edit...";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.EditHeaderMenuItemClick);
            // 
            // txtUserAgent
            // 
            this.txtUserAgent.Location = new System.Drawing.Point(23, 172);
            this.txtUserAgent.Name = "txtUserAgent";
            this.txtUserAgent.Size = new System.Drawing.Size(372, 20);
            this.txtUserAgent.TabIndex = 3;
            this.txtUserAgent.TextChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(21, 156);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(93, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "User Agent String:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtProxy);
            this.groupBox2.Controls.Add(this.lblProxy);
            this.groupBox2.Controls.Add(this.drpProxyType);
            this.groupBox2.Location = new System.Drawing.Point(135, 22);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(357, 119);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Web Proxy Settings";
            // 
            // txtProxy
            // 
            this.txtProxy.Location = new System.Drawing.Point(19, 80);
            this.txtProxy.Name = "txtProxy";
            this.txtProxy.Size = new System.Drawing.Size(316, 20);
            this.txtProxy.TabIndex = 2;
            this.txtProxy.TextChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // lblProxy
            // 
            this.lblProxy.AutoSize = true;
            this.lblProxy.Location = new System.Drawing.Point(16, 64);
            this.lblProxy.Name = "lblProxy";
            this.lblProxy.Size = new System.Drawing.Size(70, 13);
            this.lblProxy.TabIndex = 1;
            this.lblProxy.Text = "Proxy Server:";
            // 
            // drpProxyType
            // 
            this.drpProxyType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpProxyType.FormattingEnabled = true;
            this.drpProxyType.Items.AddRange(new object[] {
            "None",
            "Automatic",
            "Manual"});
            this.drpProxyType.Location = new System.Drawing.Point(19, 20);
            this.drpProxyType.Name = "drpProxyType";
            this.drpProxyType.Size = new System.Drawing.Size(121, 21);
            this.drpProxyType.TabIndex = 0;
            this.drpProxyType.SelectedIndexChanged += new System.EventHandler(this.ProxyTypeSelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkTls12);
            this.groupBox1.Controls.Add(this.chkTls11);
            this.groupBox1.Controls.Add(this.chkTls);
            this.groupBox1.Controls.Add(this.chkSsl3);
            this.groupBox1.Location = new System.Drawing.Point(17, 22);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(101, 119);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "SSL Protocols";
            // 
            // chkTls12
            // 
            this.chkTls12.AutoSize = true;
            this.chkTls12.Location = new System.Drawing.Point(6, 89);
            this.chkTls12.Name = "chkTls12";
            this.chkTls12.Size = new System.Drawing.Size(64, 17);
            this.chkTls12.TabIndex = 3;
            this.chkTls12.Text = "TLS 1.2";
            this.chkTls12.UseVisualStyleBackColor = true;
            this.chkTls12.CheckedChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // chkTls11
            // 
            this.chkTls11.AutoSize = true;
            this.chkTls11.Location = new System.Drawing.Point(7, 66);
            this.chkTls11.Name = "chkTls11";
            this.chkTls11.Size = new System.Drawing.Size(64, 17);
            this.chkTls11.TabIndex = 2;
            this.chkTls11.Text = "TLS 1.1";
            this.chkTls11.UseVisualStyleBackColor = true;
            this.chkTls11.CheckedChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // chkTls
            // 
            this.chkTls.AutoSize = true;
            this.chkTls.Location = new System.Drawing.Point(7, 43);
            this.chkTls.Name = "chkTls";
            this.chkTls.Size = new System.Drawing.Size(64, 17);
            this.chkTls.TabIndex = 1;
            this.chkTls.Text = "TLS 1.0";
            this.chkTls.UseVisualStyleBackColor = true;
            this.chkTls.CheckedChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // chkSsl3
            // 
            this.chkSsl3.AutoSize = true;
            this.chkSsl3.Location = new System.Drawing.Point(7, 20);
            this.chkSsl3.Name = "chkSsl3";
            this.chkSsl3.Size = new System.Drawing.Size(61, 17);
            this.chkSsl3.TabIndex = 0;
            this.chkSsl3.Text = "SSL v3";
            this.chkSsl3.UseVisualStyleBackColor = true;
            this.chkSsl3.CheckedChanged += new System.EventHandler(this.ControlValueChanged);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(315, 627);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.OKClick);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(405, 627);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.CancelClick);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(495, 627);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.SaveClick);
            // 
            // pnlAbout
            // 
            this.pnlAbout.Controls.Add(this.lblAbout);
            this.pnlAbout.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlAbout.Location = new System.Drawing.Point(0, 653);
            this.pnlAbout.Name = "pnlAbout";
            this.pnlAbout.Size = new System.Drawing.Size(574, 29);
            this.pnlAbout.TabIndex = 64;
            // 
            // lblAbout
            // 
            this.lblAbout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAbout.Location = new System.Drawing.Point(0, 0);
            this.lblAbout.Name = "lblAbout";
            this.lblAbout.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lblAbout.Size = new System.Drawing.Size(574, 29);
            this.lblAbout.TabIndex = 0;
            this.lblAbout.Text = "Swivel ADFS Authentication Provider version 1.1.2 (c) 2014";
            this.lblAbout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ConfigForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(574, 682);
            this.ControlBox = false;
            this.Controls.Add(this.pnlAbout);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ConfigForm";
            this.Text = "Swivel Authentication Provider Configuration";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConfigFormClosing);
            this.Load += new System.EventHandler(this.FormLoad);
            this.tabControl.ResumeLayout(false);
            this.tabSettings.ResumeLayout(false);
            this.tabSettings.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tabProxy.ResumeLayout(false);
            this.tabProxy.PerformLayout();
            this.tabLanguages.ResumeLayout(false);
            this.tabLanguages.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPhrases)).EndInit();
            this.tabLogs.ResumeLayout(false);
            this.tabLogs.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLogCutoff)).EndInit();
            this.tabAdvanced.ResumeLayout(false);
            this.tabAdvanced.PerformLayout();
            this.mnuHeaders.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.pnlAbout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.configFormBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabSettings;
        private System.Windows.Forms.CheckBox chkIgnoreDomainSuffix;
        private System.Windows.Forms.CheckBox chkIgnoreDomainPrefix;
        private System.Windows.Forms.CheckBox chkAllowUnknown;
        private System.Windows.Forms.TextBox txtConfirmSecret;
        private System.Windows.Forms.Label lblConfirmSecret;
        private System.Windows.Forms.CheckBox chkSelfSigned;
        private System.Windows.Forms.TextBox txtSecret;
        private System.Windows.Forms.Label lblSecret;
        private System.Windows.Forms.TextBox txtContext;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtServer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox drpSecure;
        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.TabPage tabLanguages;
        private System.Windows.Forms.TextBox txtMessageUrl;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.TextBox txtTuringUrl;
        private System.Windows.Forms.Label lblTuring;
        private System.Windows.Forms.Label lblImageType;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.DataGridView gridPhrases;
        private System.Windows.Forms.DataGridViewTextBoxColumn keyCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn valueCol;
        private System.Windows.Forms.Button btnAddLocale;
        private System.Windows.Forms.ComboBox drpLanguages;
        private System.Windows.Forms.Label lblLanguage;
        private System.Windows.Forms.TabPage tabLogs;
        private System.Windows.Forms.ComboBox drpLogLevel;
        private System.Windows.Forms.Label lblLogLevel;
        private System.Windows.Forms.Button btnDeleteLogs;
        private System.Windows.Forms.Label lblLogCutoff;
        private System.Windows.Forms.NumericUpDown numLogCutoff;
        private System.Windows.Forms.Label lblDeleteBefore;
        private System.Windows.Forms.Button btnViewLog;
        private System.Windows.Forms.DateTimePicker logDatePicker;
        private System.Windows.Forms.Label lblViewLog;
        private System.Windows.Forms.ComboBox drpImageSource;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtVirtDir;
        private System.Windows.Forms.Panel pnlAbout;
        private System.Windows.Forms.Label lblAbout;
        private System.Windows.Forms.LinkLabel lnkVirtDir;
        private System.Windows.Forms.TabPage tabProxy;
        private System.Windows.Forms.TextBox txtVirtDir2;
        private System.Windows.Forms.LinkLabel lnkVirtDir2;
        private System.Windows.Forms.TextBox txtConfirmSecret2;
        private System.Windows.Forms.Label lblConfirmSecret2;
        private System.Windows.Forms.TextBox txtSecret2;
        private System.Windows.Forms.Label lblSecret2;
        private System.Windows.Forms.TextBox txtContext2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtPort2;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtServer2;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox drpSecure2;
        private System.Windows.Forms.Label lblServer2;
        private System.Windows.Forms.BindingSource configFormBindingSource;
        private System.Windows.Forms.TabPage tabAdvanced;
        private System.Windows.Forms.TextBox txtUserAgent;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtProxy;
        private System.Windows.Forms.Label lblProxy;
        private System.Windows.Forms.ComboBox drpProxyType;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkTls12;
        private System.Windows.Forms.CheckBox chkTls11;
        private System.Windows.Forms.CheckBox chkTls;
        private System.Windows.Forms.CheckBox chkSsl3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ListBox listHeaders;
        private System.Windows.Forms.ContextMenuStrip mnuHeaders;
        private System.Windows.Forms.ToolStripMenuItem addHeaderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeHeadersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.CheckBox chkAutoShow;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox chkPush;
        private System.Windows.Forms.CheckBox chkMessage;
        private System.Windows.Forms.CheckBox chkPinpad;
        private System.Windows.Forms.CheckBox chkTuring;
        private System.Windows.Forms.CheckBox chkNone;
        private System.Windows.Forms.TextBox txtPushResponseUrl;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtPushUrl;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtPinpadUrl;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtSessionUrl;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.CheckBox chkSelfSigned2;
        private System.Windows.Forms.TextBox txtAdfsUrl;
        private System.Windows.Forms.Button btnAltServer;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox chkHideOtc;
    }
}
