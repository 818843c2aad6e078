namespace FenroRia
{
    partial class frmMain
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.btnLogin = new System.Windows.Forms.Button();
            this.picTitleBar = new System.Windows.Forms.PictureBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnMinimize = new System.Windows.Forms.Button();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.btnFenroRia = new System.Windows.Forms.Button();
            this.trayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lstCharacters = new System.Windows.Forms.ListBox();
            this.txtAnnouncements = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkSaveInfo = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtAccount = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.ddlAccount = new System.Windows.Forms.ComboBox();
            this.btnAddAccount = new System.Windows.Forms.Button();
            this.btnDeleteAccount = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.ddlMode = new FenroRia.ComboBoxImages();
            this.ddlGame = new FenroRia.ComboBoxImages();
            ((System.ComponentModel.ISupportInitialize)(this.picTitleBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnLogin
            // 
            this.btnLogin.BackgroundImage = global::FenroRia.Properties.Resources.btn_login_up;
            this.btnLogin.FlatAppearance.BorderSize = 0;
            this.btnLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLogin.Location = new System.Drawing.Point(220, 110);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(160, 24);
            this.btnLogin.TabIndex = 0;
            this.btnLogin.TabStop = false;
            this.toolTip.SetToolTip(this.btnLogin, "Click here to log in using your account\r\nname and password.  This will load your\r" +
                    "\ncharacter list below.");
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            this.btnLogin.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnLogin_MouseDown);
            this.btnLogin.Enter += new System.EventHandler(this.btnLogin_Enter);
            this.btnLogin.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnLogin_MouseUp);
            // 
            // picTitleBar
            // 
            this.picTitleBar.Image = global::FenroRia.Properties.Resources.window_titlebar;
            this.picTitleBar.Location = new System.Drawing.Point(0, 0);
            this.picTitleBar.Name = "picTitleBar";
            this.picTitleBar.Size = new System.Drawing.Size(600, 24);
            this.picTitleBar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picTitleBar.TabIndex = 1;
            this.picTitleBar.TabStop = false;
            this.picTitleBar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picTitleBar_MouseMove);
            this.picTitleBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picTitleBar_MouseDown);
            this.picTitleBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picTitleBar_MouseUp);
            // 
            // btnClose
            // 
            this.btnClose.BackgroundImage = global::FenroRia.Properties.Resources.btn_close_up;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Location = new System.Drawing.Point(576, 0);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(24, 24);
            this.btnClose.TabIndex = 2;
            this.btnClose.TabStop = false;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.btnClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnClose_MouseDown);
            this.btnClose.Enter += new System.EventHandler(this.btnClose_Enter);
            this.btnClose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnClose_MouseUp);
            // 
            // btnMinimize
            // 
            this.btnMinimize.BackgroundImage = global::FenroRia.Properties.Resources.btn_minimize_up;
            this.btnMinimize.FlatAppearance.BorderSize = 0;
            this.btnMinimize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMinimize.Location = new System.Drawing.Point(548, 0);
            this.btnMinimize.Name = "btnMinimize";
            this.btnMinimize.Size = new System.Drawing.Size(24, 24);
            this.btnMinimize.TabIndex = 3;
            this.btnMinimize.TabStop = false;
            this.btnMinimize.UseVisualStyleBackColor = true;
            this.btnMinimize.Click += new System.EventHandler(this.btnMinimize_Click);
            this.btnMinimize.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnMinimize_MouseDown);
            this.btnMinimize.Enter += new System.EventHandler(this.btnMinimize_Enter);
            this.btnMinimize.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnMinimize_MouseUp);
            // 
            // picLogo
            // 
            this.picLogo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picLogo.Image = global::FenroRia.Properties.Resources.window_logo;
            this.picLogo.Location = new System.Drawing.Point(175, 24);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(251, 79);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picLogo.TabIndex = 4;
            this.picLogo.TabStop = false;
            this.toolTip.SetToolTip(this.picLogo, "Visit us online at www.gamenet.example.");
            this.picLogo.Click += new System.EventHandler(this.picLogo_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.ForeColor = System.Drawing.Color.Navy;
            this.lblStatus.Location = new System.Drawing.Point(2, 329);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(41, 13);
            this.lblStatus.TabIndex = 5;
            this.lblStatus.Text = "Ready.";
            // 
            // lblVersion
            // 
            this.lblVersion.ForeColor = System.Drawing.Color.Navy;
            this.lblVersion.Location = new System.Drawing.Point(525, 329);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(70, 13);
            this.lblVersion.TabIndex = 6;
            this.lblVersion.Text = "2.00";
            this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnFenroRia
            // 
            this.btnFenroRia.BackgroundImage = global::FenroRia.Properties.Resources.btn_fenroria_up;
            this.btnFenroRia.FlatAppearance.BorderSize = 0;
            this.btnFenroRia.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFenroRia.Location = new System.Drawing.Point(220, 301);
            this.btnFenroRia.Name = "btnFenroRia";
            this.btnFenroRia.Size = new System.Drawing.Size(160, 24);
            this.btnFenroRia.TabIndex = 7;
            this.btnFenroRia.TabStop = false;
            this.toolTip.SetToolTip(this.btnFenroRia, "Select an option from the list above and\r\nthen click this button to log into the" +
                    " game!");
            this.btnFenroRia.UseVisualStyleBackColor = true;
            this.btnFenroRia.Click += new System.EventHandler(this.btnFenroRia_Click);
            this.btnFenroRia.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnFenroRia_MouseDown);
            this.btnFenroRia.Enter += new System.EventHandler(this.btnFenroRia_Enter);
            this.btnFenroRia.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnFenroRia_MouseUp);
            // 
            // trayIcon
            // 
            this.trayIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("trayIcon.Icon")));
            this.trayIcon.Text = "FenroRia!  v2.00";
            this.trayIcon.DoubleClick += new System.EventHandler(this.trayIcon_DoubleClick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lstCharacters);
            this.groupBox1.ForeColor = System.Drawing.Color.Navy;
            this.groupBox1.Location = new System.Drawing.Point(220, 141);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(160, 153);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Character List";
            // 
            // lstCharacters
            // 
            this.lstCharacters.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 192 ) ) ) ) );
            this.lstCharacters.FormattingEnabled = true;
            this.lstCharacters.IntegralHeight = false;
            this.lstCharacters.Location = new System.Drawing.Point(7, 20);
            this.lstCharacters.Name = "lstCharacters";
            this.lstCharacters.Size = new System.Drawing.Size(147, 127);
            this.lstCharacters.TabIndex = 0;
            this.lstCharacters.TabStop = false;
            this.toolTip.SetToolTip(this.lstCharacters, "Double-click on an option from this\r\nlist to log into the game!");
            this.lstCharacters.DoubleClick += new System.EventHandler(this.lstCharacters_DoubleClick);
            // 
            // txtAnnouncements
            // 
            this.txtAnnouncements.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtAnnouncements.Location = new System.Drawing.Point(387, 131);
            this.txtAnnouncements.Multiline = true;
            this.txtAnnouncements.Name = "txtAnnouncements";
            this.txtAnnouncements.ReadOnly = true;
            this.txtAnnouncements.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtAnnouncements.Size = new System.Drawing.Size(208, 194);
            this.txtAnnouncements.TabIndex = 9;
            this.txtAnnouncements.TabStop = false;
            this.toolTip.SetToolTip(this.txtAnnouncements, "Recent news and announcements for\r\nall games is shown here.");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Navy;
            this.label1.Location = new System.Drawing.Point(386, 116);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(133, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Important announcements:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnDeleteAccount);
            this.groupBox2.Controls.Add(this.ddlAccount);
            this.groupBox2.Controls.Add(this.chkSaveInfo);
            this.groupBox2.Controls.Add(this.ddlMode);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.ddlGame);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.txtPassword);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.ForeColor = System.Drawing.Color.Navy;
            this.groupBox2.Location = new System.Drawing.Point(5, 110);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(209, 215);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Login Information";
            // 
            // chkSaveInfo
            // 
            this.chkSaveInfo.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkSaveInfo.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.chkSaveInfo.Location = new System.Drawing.Point(10, 163);
            this.chkSaveInfo.Name = "chkSaveInfo";
            this.chkSaveInfo.Size = new System.Drawing.Size(193, 42);
            this.chkSaveInfo.TabIndex = 19;
            this.chkSaveInfo.TabStop = false;
            this.chkSaveInfo.Text = "Save my account information on my computer";
            this.toolTip.SetToolTip(this.chkSaveInfo, "Use this checkbox to save your account\r\nname and password.  If you don\'t check\r\nt" +
                    "his box, you will need to enter your password\r\nevery time.");
            this.chkSaveInfo.UseVisualStyleBackColor = true;
            this.chkSaveInfo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.chkSaveInfo_KeyPress);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.Navy;
            this.label5.Location = new System.Drawing.Point(7, 146);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(37, 13);
            this.label5.TabIndex = 17;
            this.label5.Text = "Mode:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.Navy;
            this.label4.Location = new System.Drawing.Point(7, 118);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(38, 13);
            this.label4.TabIndex = 15;
            this.label4.Text = "Game:";
            // 
            // txtPassword
            // 
            this.txtPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPassword.ForeColor = System.Drawing.Color.Blue;
            this.txtPassword.Location = new System.Drawing.Point(23, 81);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(180, 20);
            this.txtPassword.TabIndex = 14;
            this.toolTip.SetToolTip(this.txtPassword, "Enter the password to your account\r\nhere.  It is encrypted for your security.");
            this.txtPassword.UseSystemPasswordChar = true;
            this.txtPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPassword_KeyPress);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.Navy;
            this.label3.Location = new System.Drawing.Point(7, 66);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "Password:";
            // 
            // txtAccount
            // 
            this.txtAccount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtAccount.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtAccount.ForeColor = System.Drawing.Color.Blue;
            this.txtAccount.Location = new System.Drawing.Point(15, 30);
            this.txtAccount.Name = "txtAccount";
            this.txtAccount.Size = new System.Drawing.Size(120, 20);
            this.txtAccount.TabIndex = 12;
            this.txtAccount.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Navy;
            this.label2.Location = new System.Drawing.Point(7, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Account name:";
            // 
            // ddlAccount
            // 
            this.ddlAccount.ForeColor = System.Drawing.Color.Blue;
            this.ddlAccount.FormattingEnabled = true;
            this.ddlAccount.Location = new System.Drawing.Point(23, 38);
            this.ddlAccount.MaxDropDownItems = 12;
            this.ddlAccount.Name = "ddlAccount";
            this.ddlAccount.Size = new System.Drawing.Size(156, 21);
            this.ddlAccount.TabIndex = 20;
            this.toolTip.SetToolTip(this.ddlAccount, "Enter your account name here or select\r\nit from the list if you have entered it" +
                    " before.");
            this.ddlAccount.SelectedIndexChanged += new System.EventHandler(this.ddlAccount_SelectedIndexChanged);
            this.ddlAccount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ddlAccount_KeyPress);
            // 
            // btnAddAccount
            // 
            this.btnAddAccount.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(133)))));
            this.btnAddAccount.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(99)))), ((int)(((byte)(99)))), ((int)(((byte)(60)))));
            this.btnAddAccount.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddAccount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddAccount.ForeColor = System.Drawing.Color.Navy;
            this.btnAddAccount.Location = new System.Drawing.Point(141, 30);
            this.btnAddAccount.Name = "btnAddAccount";
            this.btnAddAccount.Size = new System.Drawing.Size(18, 21);
            this.btnAddAccount.TabIndex = 21;
            this.btnAddAccount.Text = "+";
            this.btnAddAccount.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnAddAccount.UseVisualStyleBackColor = false;
            this.btnAddAccount.Visible = false;
            this.btnAddAccount.Click += new System.EventHandler(this.btnAddAccount_Click);
            // 
            // btnDeleteAccount
            // 
            this.btnDeleteAccount.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(133)))));
            this.btnDeleteAccount.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(99)))), ((int)(((byte)(99)))), ((int)(((byte)(60)))));
            this.btnDeleteAccount.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteAccount.ForeColor = System.Drawing.Color.Maroon;
            this.btnDeleteAccount.Location = new System.Drawing.Point(185, 38);
            this.btnDeleteAccount.Name = "btnDeleteAccount";
            this.btnDeleteAccount.Size = new System.Drawing.Size(18, 21);
            this.btnDeleteAccount.TabIndex = 22;
            this.btnDeleteAccount.TabStop = false;
            this.btnDeleteAccount.Text = "-";
            this.btnDeleteAccount.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolTip.SetToolTip(this.btnDeleteAccount, "Use this to delete the selected account\r\nfrom your settings.");
            this.btnDeleteAccount.UseVisualStyleBackColor = false;
            this.btnDeleteAccount.Click += new System.EventHandler(this.btnDeleteAccount_Click);
            // 
            // toolTip
            // 
            this.toolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTip.ToolTipTitle = "FenroRia!";
            // 
            // ddlMode
            // 
            this.ddlMode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ddlMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlMode.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ddlMode.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 192 ) ) ) ) );
            this.ddlMode.FormattingEnabled = true;
            this.ddlMode.Location = new System.Drawing.Point(51, 140);
            this.ddlMode.Name = "ddlMode";
            this.ddlMode.Size = new System.Drawing.Size(152, 24);
            this.ddlMode.TabIndex = 18;
            this.ddlMode.TabStop = false;
            this.toolTip.SetToolTip(this.ddlMode, "This list will affect how The Wizard game\r\nclient looks and feels.  The default m" +
                    "ode\r\nfor all games is \'GemStone IV ®\'.");
            this.ddlMode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ddlMode_KeyPress);
            // 
            // ddlGame
            // 
            this.ddlGame.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ddlGame.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlGame.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ddlGame.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 192 ) ) ) ) );
            this.ddlGame.FormattingEnabled = true;
            this.ddlGame.Location = new System.Drawing.Point(51, 112);
            this.ddlGame.Name = "ddlGame";
            this.ddlGame.Size = new System.Drawing.Size(152, 24);
            this.ddlGame.TabIndex = 16;
            this.ddlGame.TabStop = false;
            this.toolTip.SetToolTip(this.ddlGame, "Select the GameNet Gaming Network\r\ngame you want to play from this list.");
            this.ddlGame.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ddlGame_KeyPress);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 255 ) ) ) ), ( (int)( ( (byte)( 255 ) ) ) ), ( (int)( ( (byte)( 192 ) ) ) ) );
            this.ClientSize = new System.Drawing.Size(600, 346);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnAddAccount);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtAnnouncements);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnFenroRia);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.txtAccount);
            this.Controls.Add(this.picLogo);
            this.Controls.Add(this.btnMinimize);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.picTitleBar);
            this.Controls.Add(this.btnLogin);
            this.ForeColor = System.Drawing.Color.Navy;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FenroRia! webless game entry";
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.frmMain_MouseUp);
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmMain_MouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmMain_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.picTitleBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.PictureBox picTitleBar;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnMinimize;
        private System.Windows.Forms.PictureBox picLogo;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Button btnFenroRia;
        private System.Windows.Forms.NotifyIcon trayIcon;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListBox lstCharacters;
        private System.Windows.Forms.TextBox txtAnnouncements;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtAccount;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label label3;
        private ComboBoxImages ddlGame;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox chkSaveInfo;
        private ComboBoxImages ddlMode;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox ddlAccount;
        private System.Windows.Forms.Button btnDeleteAccount;
        private System.Windows.Forms.Button btnAddAccount;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
