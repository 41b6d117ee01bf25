namespace melmenex.ide.opcuaeditor.Forms
{
    partial class ConnectServer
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            comboBox1 = new System.Windows.Forms.ComboBox();
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            ButtonCreateConfigurationPOU = new System.Windows.Forms.Button();
            ErrorProvider = new System.Windows.Forms.ErrorProvider(components);
            TxtUsername = new System.Windows.Forms.TextBox();
            label = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            groupBox3 = new System.Windows.Forms.GroupBox();
            ComboBoxNodesetFile = new System.Windows.Forms.ComboBox();
            RadioLayoutFromLiveServer = new System.Windows.Forms.RadioButton();
            RadioLayoutFromNodesetFile = new System.Windows.Forms.RadioButton();
            GroupBoxConnectionSettings = new System.Windows.Forms.GroupBox();
            groupBox = new System.Windows.Forms.GroupBox();
            ComboBoxMessageSecurityMode = new System.Windows.Forms.ComboBox();
            ComboBoxSecurityPolicies = new System.Windows.Forms.ComboBox();
            LabelCertificate = new System.Windows.Forms.Label();
            ComboBoxCertificate = new System.Windows.Forms.ComboBox();
            label3 = new System.Windows.Forms.Label();
            groupBox2 = new System.Windows.Forms.GroupBox();
            RadioAuthentificationUsername = new System.Windows.Forms.RadioButton();
            RadioAuthentificationAnonymous = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(ErrorProvider)).BeginInit();
            groupBox3.SuspendLayout();
            GroupBoxConnectionSettings.SuspendLayout();
            groupBox.SuspendLayout();
            groupBox2.SuspendLayout();
            SuspendLayout();
            // 
            // comboBox1
            // 
            comboBox1.FormattingEnabled = true;
            comboBox1.Items.AddRange(new object[] { "opc.tcp://" });
            comboBox1.Location = new System.Drawing.Point(152, 18);
            comboBox1.Name = "comboBox1";
            comboBox1.Size = new System.Drawing.Size(284, 20);
            comboBox1.TabIndex = 5;
            // 
            // ButtonCreateConfigurationPOU
            // 
            ButtonCreateConfigurationPOU.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            ButtonCreateConfigurationPOU.Location = new System.Drawing.Point(232, 65);
            ButtonCreateConfigurationPOU.Margin = new System.Windows.Forms.Padding(2);
            ButtonCreateConfigurationPOU.Name = "ButtonCreateConfigurationPOU";
            ButtonCreateConfigurationPOU.Size = new System.Drawing.Size(189, 23);
            ButtonCreateConfigurationPOU.TabIndex = 15;
            ButtonCreateConfigurationPOU.Text = "创建身份验证提供者";
            toolTip1.SetToolTip(ButtonCreateConfigurationPOU, "Create a PROGRAM that is automatically called on application startup and\r\nprovides a username and password for the connection.");
            ButtonCreateConfigurationPOU.UseVisualStyleBackColor = true;
            // 
            // ErrorProvider
            // 
            ErrorProvider.ContainerControl = this;
            // 
            // TxtUsername
            // 
            TxtUsername.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            ErrorProvider.SetIconAlignment(TxtUsername, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            TxtUsername.Location = new System.Drawing.Point(88, 42);
            TxtUsername.Name = "TxtUsername";
            TxtUsername.Size = new System.Drawing.Size(353, 21);
            TxtUsername.TabIndex = 13;
            // 
            // label
            // 
            label.AutoSize = true;
            label.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label.Location = new System.Drawing.Point(6, 20);
            label.Name = "label";
            label.Size = new System.Drawing.Size(77, 12);
            label.TabIndex = 6;
            label.Text = "消息安全模式\n";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label2.Location = new System.Drawing.Point(6, 45);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(53, 12);
            label2.TabIndex = 5;
            label2.Text = "安全策略";
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(ComboBoxNodesetFile);
            groupBox3.Controls.Add(RadioLayoutFromLiveServer);
            groupBox3.Controls.Add(RadioLayoutFromNodesetFile);
            groupBox3.Location = new System.Drawing.Point(10, 24);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new System.Drawing.Size(461, 99);
            groupBox3.TabIndex = 40;
            groupBox3.TabStop = false;
            groupBox3.Text = "选择服务端布局";
            // 
            // ComboBoxNodesetFile
            // 
            ComboBoxNodesetFile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            ComboBoxNodesetFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ComboBoxNodesetFile.FormattingEnabled = true;
            ComboBoxNodesetFile.Location = new System.Drawing.Point(163, 41);
            ComboBoxNodesetFile.Margin = new System.Windows.Forms.Padding(2);
            ComboBoxNodesetFile.Name = "ComboBoxNodesetFile";
            ComboBoxNodesetFile.Size = new System.Drawing.Size(293, 20);
            ComboBoxNodesetFile.TabIndex = 3;
            // 
            // RadioLayoutFromLiveServer
            // 
            RadioLayoutFromLiveServer.AutoSize = true;
            RadioLayoutFromLiveServer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            RadioLayoutFromLiveServer.Location = new System.Drawing.Point(5, 18);
            RadioLayoutFromLiveServer.Margin = new System.Windows.Forms.Padding(2);
            RadioLayoutFromLiveServer.Name = "RadioLayoutFromLiveServer";
            RadioLayoutFromLiveServer.Size = new System.Drawing.Size(107, 16);
            RadioLayoutFromLiveServer.TabIndex = 1;
            RadioLayoutFromLiveServer.TabStop = true;
            RadioLayoutFromLiveServer.Text = "浏览在线服务端";
            RadioLayoutFromLiveServer.UseVisualStyleBackColor = true;
            // 
            // RadioLayoutFromNodesetFile
            // 
            RadioLayoutFromNodesetFile.AutoSize = true;
            RadioLayoutFromNodesetFile.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            RadioLayoutFromNodesetFile.Location = new System.Drawing.Point(5, 42);
            RadioLayoutFromNodesetFile.Margin = new System.Windows.Forms.Padding(2);
            RadioLayoutFromNodesetFile.Name = "RadioLayoutFromNodesetFile";
            RadioLayoutFromNodesetFile.Size = new System.Drawing.Size(95, 16);
            RadioLayoutFromNodesetFile.TabIndex = 2;
            RadioLayoutFromNodesetFile.TabStop = true;
            RadioLayoutFromNodesetFile.Text = "来自信息模型";
            RadioLayoutFromNodesetFile.UseVisualStyleBackColor = true;
            // 
            // GroupBoxConnectionSettings
            // 
            GroupBoxConnectionSettings.Controls.Add(groupBox);
            GroupBoxConnectionSettings.Controls.Add(comboBox1);
            GroupBoxConnectionSettings.Controls.Add(label3);
            GroupBoxConnectionSettings.Controls.Add(groupBox2);
            GroupBoxConnectionSettings.Location = new System.Drawing.Point(10, 149);
            GroupBoxConnectionSettings.Name = "GroupBoxConnectionSettings";
            GroupBoxConnectionSettings.Size = new System.Drawing.Size(461, 325);
            GroupBoxConnectionSettings.TabIndex = 39;
            GroupBoxConnectionSettings.TabStop = false;
            GroupBoxConnectionSettings.Text = "连接设置";
            // 
            // groupBox
            // 
            groupBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            groupBox.Controls.Add(ComboBoxMessageSecurityMode);
            groupBox.Controls.Add(label);
            groupBox.Controls.Add(label2);
            groupBox.Controls.Add(ComboBoxSecurityPolicies);
            groupBox.Controls.Add(LabelCertificate);
            groupBox.Controls.Add(ComboBoxCertificate);
            groupBox.Location = new System.Drawing.Point(9, 64);
            groupBox.Name = "groupBox";
            groupBox.Size = new System.Drawing.Size(446, 103);
            groupBox.TabIndex = 28;
            groupBox.TabStop = false;
            groupBox.Text = "安全";
            // 
            // ComboBoxMessageSecurityMode
            // 
            ComboBoxMessageSecurityMode.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            ComboBoxMessageSecurityMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ComboBoxMessageSecurityMode.FormattingEnabled = true;
            ComboBoxMessageSecurityMode.Items.AddRange(new object[] { "None" });
            ComboBoxMessageSecurityMode.Location = new System.Drawing.Point(143, 18);
            ComboBoxMessageSecurityMode.Name = "ComboBoxMessageSecurityMode";
            ComboBoxMessageSecurityMode.Size = new System.Drawing.Size(297, 20);
            ComboBoxMessageSecurityMode.TabIndex = 9;
            ComboBoxMessageSecurityMode.SelectedIndexChanged += ComboBoxMessageSecurityMode_SelectedIndexChanged;
            // 
            // ComboBoxSecurityPolicies
            // 
            ComboBoxSecurityPolicies.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            ComboBoxSecurityPolicies.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ComboBoxSecurityPolicies.FormattingEnabled = true;
            ComboBoxSecurityPolicies.Items.AddRange(new object[] { "None" });
            ComboBoxSecurityPolicies.Location = new System.Drawing.Point(143, 42);
            ComboBoxSecurityPolicies.Name = "ComboBoxSecurityPolicies";
            ComboBoxSecurityPolicies.Size = new System.Drawing.Size(297, 20);
            ComboBoxSecurityPolicies.TabIndex = 10;
            // 
            // LabelCertificate
            // 
            LabelCertificate.AutoSize = true;
            LabelCertificate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            LabelCertificate.Location = new System.Drawing.Point(6, 69);
            LabelCertificate.Name = "LabelCertificate";
            LabelCertificate.Size = new System.Drawing.Size(65, 12);
            LabelCertificate.TabIndex = 12;
            LabelCertificate.Text = "客户端证书";
            // 
            // ComboBoxCertificate
            // 
            ComboBoxCertificate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            ComboBoxCertificate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ComboBoxCertificate.FormattingEnabled = true;
            ComboBoxCertificate.Items.AddRange(new object[] { "None" });
            ComboBoxCertificate.Location = new System.Drawing.Point(143, 67);
            ComboBoxCertificate.Name = "ComboBoxCertificate";
            ComboBoxCertificate.Size = new System.Drawing.Size(297, 20);
            ComboBoxCertificate.TabIndex = 11;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label3.Location = new System.Drawing.Point(6, 20);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(65, 12);
            label3.TabIndex = 27;
            label3.Text = "服务端 URL";
            // 
            // groupBox2
            // 
            groupBox2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            groupBox2.Controls.Add(ButtonCreateConfigurationPOU);
            groupBox2.Controls.Add(TxtUsername);
            groupBox2.Controls.Add(RadioAuthentificationUsername);
            groupBox2.Controls.Add(RadioAuthentificationAnonymous);
            groupBox2.Location = new System.Drawing.Point(9, 190);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(446, 110);
            groupBox2.TabIndex = 32;
            groupBox2.TabStop = false;
            groupBox2.Text = "身份验证";
            // 
            // RadioAuthentificationUsername
            // 
            RadioAuthentificationUsername.AutoSize = true;
            RadioAuthentificationUsername.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            RadioAuthentificationUsername.Location = new System.Drawing.Point(9, 42);
            RadioAuthentificationUsername.Name = "RadioAuthentificationUsername";
            RadioAuthentificationUsername.Size = new System.Drawing.Size(59, 16);
            RadioAuthentificationUsername.TabIndex = 12;
            RadioAuthentificationUsername.TabStop = true;
            RadioAuthentificationUsername.Text = "用户名";
            RadioAuthentificationUsername.UseVisualStyleBackColor = true;
            // 
            // RadioAuthentificationAnonymous
            // 
            RadioAuthentificationAnonymous.AutoSize = true;
            RadioAuthentificationAnonymous.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            RadioAuthentificationAnonymous.Location = new System.Drawing.Point(9, 21);
            RadioAuthentificationAnonymous.Name = "RadioAuthentificationAnonymous";
            RadioAuthentificationAnonymous.Size = new System.Drawing.Size(59, 16);
            RadioAuthentificationAnonymous.TabIndex = 11;
            RadioAuthentificationAnonymous.TabStop = true;
            RadioAuthentificationAnonymous.Text = "匿名的";
            RadioAuthentificationAnonymous.UseVisualStyleBackColor = true;
            // 
            // ConnectServer
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(groupBox3);
            Controls.Add(GroupBoxConnectionSettings);
            Name = "ConnectServer";
            Size = new System.Drawing.Size(487, 486);
            Load += ConnectServer_Load;
            ((System.ComponentModel.ISupportInitialize)(ErrorProvider)).EndInit();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            GroupBoxConnectionSettings.ResumeLayout(false);
            GroupBoxConnectionSettings.PerformLayout();
            groupBox.ResumeLayout(false);
            groupBox.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ResumeLayout(false);
        }
        #endregion

        public System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button ButtonCreateConfigurationPOU;
        private System.Windows.Forms.ErrorProvider ErrorProvider;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox ComboBoxNodesetFile;
        private System.Windows.Forms.RadioButton RadioLayoutFromLiveServer;
        private System.Windows.Forms.RadioButton RadioLayoutFromNodesetFile;
        private System.Windows.Forms.GroupBox GroupBoxConnectionSettings;
        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.ComboBox ComboBoxMessageSecurityMode;
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox ComboBoxSecurityPolicies;
        private System.Windows.Forms.Label LabelCertificate;
        private System.Windows.Forms.ComboBox ComboBoxCertificate;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox TxtUsername;
        private System.Windows.Forms.RadioButton RadioAuthentificationUsername;
        private System.Windows.Forms.RadioButton RadioAuthentificationAnonymous;
    }
}
