namespace melmenex.ide.opcuaeditor.Forms
{
    partial class SelectedVariable
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectedVariable));
            this.button1 = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.loadlal = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.button_AddWrite = new System.Windows.Forms.Button();
            this.listBox_Read = new System.Windows.Forms.ListBox();
            this.button_Del = new System.Windows.Forms.Button();
            this.button_AddRead = new System.Windows.Forms.Button();
            this.groupBox_read = new System.Windows.Forms.GroupBox();
            this.panel_Var = new System.Windows.Forms.Panel();
            this.listBox_Write = new System.Windows.Forms.ListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox_read.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button1.Location = new System.Drawing.Point(385, 21);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(86, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "获取变量";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.panel2.Controls.Add(this.loadlal);
            this.panel2.Controls.Add(this.pictureBox1);
            this.panel2.Controls.Add(this.button1);
            this.panel2.Location = new System.Drawing.Point(4, 497);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(487, 56);
            this.panel2.TabIndex = 3;
            // 
            // loadlal
            // 
            this.loadlal.AutoSize = true;
            this.loadlal.Location = new System.Drawing.Point(67, 24);
            this.loadlal.Name = "loadlal";
            this.loadlal.Size = new System.Drawing.Size(0, 12);
            this.loadlal.TabIndex = 3;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::melmenex.ide.opcuaeditor.Resource.load;
            this.pictureBox1.Location = new System.Drawing.Point(23, 11);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(31, 33);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // button_AddWrite
            // 
            this.button_AddWrite.Location = new System.Drawing.Point(526, 353);
            this.button_AddWrite.Name = "button_AddWrite";
            this.button_AddWrite.Size = new System.Drawing.Size(75, 23);
            this.button_AddWrite.TabIndex = 10;
            this.button_AddWrite.Text = "添加写";
            this.button_AddWrite.UseVisualStyleBackColor = true;
            this.button_AddWrite.Click += new System.EventHandler(this.button_AddWrite_Click);
            // 
            // listBox_Read
            // 
            this.listBox_Read.FormattingEnabled = true;
            this.listBox_Read.HorizontalScrollbar = true;
            this.listBox_Read.ItemHeight = 12;
            this.listBox_Read.Location = new System.Drawing.Point(8, 20);
            this.listBox_Read.Name = "listBox_Read";
            this.listBox_Read.Size = new System.Drawing.Size(438, 232);
            this.listBox_Read.TabIndex = 0;
            this.listBox_Read.SelectedIndexChanged += new System.EventHandler(this.listBox_Read_SelectedIndexChanged);
            // 
            // button_Del
            // 
            this.button_Del.Location = new System.Drawing.Point(526, 273);
            this.button_Del.Name = "button_Del";
            this.button_Del.Size = new System.Drawing.Size(75, 23);
            this.button_Del.TabIndex = 11;
            this.button_Del.Text = "删除";
            this.button_Del.UseVisualStyleBackColor = true;
            this.button_Del.Click += new System.EventHandler(this.button_Del_Click);
            // 
            // button_AddRead
            // 
            this.button_AddRead.Location = new System.Drawing.Point(526, 177);
            this.button_AddRead.Name = "button_AddRead";
            this.button_AddRead.Size = new System.Drawing.Size(75, 23);
            this.button_AddRead.TabIndex = 9;
            this.button_AddRead.Text = "添加读";
            this.button_AddRead.UseVisualStyleBackColor = true;
            this.button_AddRead.Click += new System.EventHandler(this.button_AddRead_Click);
            // 
            // groupBox_read
            // 
            this.groupBox_read.Controls.Add(this.listBox_Read);
            this.groupBox_read.Location = new System.Drawing.Point(630, 12);
            this.groupBox_read.Name = "groupBox_read";
            this.groupBox_read.Size = new System.Drawing.Size(453, 265);
            this.groupBox_read.TabIndex = 7;
            this.groupBox_read.TabStop = false;
            this.groupBox_read.Text = "读变量";
            // 
            // panel_Var
            // 
            this.panel_Var.Location = new System.Drawing.Point(4, 5);
            this.panel_Var.Name = "panel_Var";
            this.panel_Var.Size = new System.Drawing.Size(487, 486);
            this.panel_Var.TabIndex = 6;
            // 
            // listBox_Write
            // 
            this.listBox_Write.FormattingEnabled = true;
            this.listBox_Write.HorizontalScrollbar = true;
            this.listBox_Write.ItemHeight = 12;
            this.listBox_Write.Location = new System.Drawing.Point(8, 20);
            this.listBox_Write.Name = "listBox_Write";
            this.listBox_Write.Size = new System.Drawing.Size(438, 232);
            this.listBox_Write.TabIndex = 0;
            this.listBox_Write.SelectedIndexChanged += new System.EventHandler(this.listBox_Write_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listBox_Write);
            this.groupBox1.Location = new System.Drawing.Point(630, 283);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(453, 265);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "写变量";
            // 
            // SelectedVariable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(494, 560);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button_AddWrite);
            this.Controls.Add(this.button_Del);
            this.Controls.Add(this.button_AddRead);
            this.Controls.Add(this.groupBox_read);
            this.Controls.Add(this.panel_Var);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SelectedVariable";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "选择变量";
            this.Load += new System.EventHandler(this.SelectedVariable_Load);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox_read.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button button1;
        private ConnectServer connectServer= new ConnectServer();
        private VariableTable variableTable= new VariableTable();
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button Button_Finish= new System.Windows.Forms.Button();
        private System.Windows.Forms.PictureBox pictureBox1;
        private int chineseReplacementNumber = 1;
        private Opc.Ua.Client.Session m_session;
        private Opc.Ua.NodeId[] m_referenceTypeIds = new Opc.Ua.NodeId[] { Opc.Ua.ReferenceTypeIds.HierarchicalReferences };
        private Opc.Ua.BrowseDescriptionCollection nodesToBrowse = new Opc.Ua.BrowseDescriptionCollection();
        private melmenex.ide.opcuaeditor.NodeBrower.Brower BrowerNode;
        private melmenex.ide.opcuaeditor.Commons.Client client = new melmenex.ide.opcuaeditor.Commons.Client();
        private Opc.Ua.ReferenceDescription reference = new Opc.Ua.ReferenceDescription();
        private System.Windows.Forms.Label loadlal;
        private System.Windows.Forms.Button button_AddWrite;
        private System.Windows.Forms.ListBox listBox_Read;
        private System.Windows.Forms.Button button_Del;
        private System.Windows.Forms.Button button_AddRead;
        private System.Windows.Forms.GroupBox groupBox_read;
        private System.Windows.Forms.Panel panel_Var;
        private System.Windows.Forms.ListBox listBox_Write;
        private System.Windows.Forms.GroupBox groupBox1;
        private melmenex.ide.opcuaeditor.Model.NodeModel nodeModel;
        private System.Collections.Generic.List<System.Threading.Tasks.Task> tasks = new System.Collections.Generic.List<System.Threading.Tasks.Task>();
        private System.Collections.Generic.List<melmenex.ide.opcuaeditor.NodeBrower.ServerErrorNodeDescription> serverErrorNodeDescriptions = new System.Collections.Generic.List<melmenex.ide.opcuaeditor.NodeBrower.ServerErrorNodeDescription>();
    }
}
