namespace com.cydalix.authprovider {
    partial class AltServerForm {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.lblServer = new System.Windows.Forms.Label();
            this.lblSecret = new System.Windows.Forms.Label();
            this.lblConfirmSecret = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.drpSecure = new System.Windows.Forms.ComboBox();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.txtContext = new System.Windows.Forms.TextBox();
            this.txtSecret = new System.Windows.Forms.TextBox();
            this.txtConfirmSecret = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(12, 15);
            this.lblServer.Name = "lblServer";
            this.lblServer.Text = "Standby URL:";
            // 
            // lblSecret
            // 
            this.lblSecret.AutoSize = true;
            this.lblSecret.Location = new System.Drawing.Point(12, 41);
            this.lblSecret.Name = "lblSecret";
            this.lblSecret.Text = "Secret:";
            // 
            // lblConfirmSecret
            // 
            this.lblConfirmSecret.AutoSize = true;
            this.lblConfirmSecret.Location = new System.Drawing.Point(12, 67);
            this.lblConfirmSecret.Name = "lblConfirmSecret";
            this.lblConfirmSecret.Text = "Confirm Secret:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(158, 15);
            this.label1.Name = "label1";
            this.label1.Text = "://";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(333, 15);
            this.label2.Name = "label2";
            this.label2.Text = ":";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(393, 15);
            this.label3.Name = "label3";
            this.label3.Text = "/";
            // 
            // drpSecure
            // 
            this.drpSecure.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpSecure.Items.AddRange(new object[] {
            "http",
            "https"});
            this.drpSecure.Location = new System.Drawing.Point(100, 12);
            this.drpSecure.Name = "drpSecure";
            this.drpSecure.Size = new System.Drawing.Size(55, 21);
            this.drpSecure.TabIndex = 0;
            // 
            // txtServer
            // 
            this.txtServer.Location = new System.Drawing.Point(180, 12);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(150, 20);
            this.txtServer.TabIndex = 1;
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(345, 12);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(45, 20);
            this.txtPort.TabIndex = 2;
            // 
            // txtContext
            // 
            this.txtContext.Location = new System.Drawing.Point(405, 12);
            this.txtContext.Name = "txtContext";
            this.txtContext.Size = new System.Drawing.Size(70, 20);
            this.txtContext.TabIndex = 3;
            // 
            // txtSecret
            // 
            this.txtSecret.Location = new System.Drawing.Point(100, 38);
            this.txtSecret.Name = "txtSecret";
            this.txtSecret.Size = new System.Drawing.Size(230, 20);
            this.txtSecret.TabIndex = 4;
            this.txtSecret.UseSystemPasswordChar = true;
            // 
            // txtConfirmSecret
            // 
            this.txtConfirmSecret.Location = new System.Drawing.Point(100, 64);
            this.txtConfirmSecret.Name = "txtConfirmSecret";
            this.txtConfirmSecret.Size = new System.Drawing.Size(230, 20);
            this.txtConfirmSecret.TabIndex = 5;
            this.txtConfirmSecret.UseSystemPasswordChar = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(319, 98);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.OKClick);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(400, 98);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            // 
            // AltServerForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(489, 133);
            this.Controls.Add(this.lblServer);
            this.Controls.Add(this.lblSecret);
            this.Controls.Add(this.lblConfirmSecret);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.drpSecure);
            this.Controls.Add(this.txtServer);
            this.Controls.Add(this.txtPort);
            this.Controls.Add(this.txtContext);
            this.Controls.Add(this.txtSecret);
            this.Controls.Add(this.txtConfirmSecret);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AltServerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Standby Server";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.Label lblSecret;
        private System.Windows.Forms.Label lblConfirmSecret;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox drpSecure;
        private System.Windows.Forms.TextBox txtServer;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.TextBox txtContext;
        private System.Windows.Forms.TextBox txtSecret;
        private System.Windows.Forms.TextBox txtConfirmSecret;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
