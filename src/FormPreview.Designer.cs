namespace PerioS
{
    partial class FormPreview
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPreview));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.bClose = new System.Windows.Forms.Button();
            this.bRefresh = new System.Windows.Forms.Button();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.bText = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lText1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(10, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(640, 480);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // bClose
            // 
            this.bClose.Location = new System.Drawing.Point(596, 496);
            this.bClose.Name = "bClose";
            this.bClose.Size = new System.Drawing.Size(52, 25);
            this.bClose.TabIndex = 1;
            this.bClose.Text = "&Close";
            this.bClose.UseVisualStyleBackColor = true;
            this.bClose.Click += new System.EventHandler(this.bClose_Click);
            // 
            // bRefresh
            // 
            this.bRefresh.Image = ((System.Drawing.Image)(resources.GetObject("bRefresh.Image")));
            this.bRefresh.Location = new System.Drawing.Point(10, 496);
            this.bRefresh.Name = "bRefresh";
            this.bRefresh.Size = new System.Drawing.Size(28, 23);
            this.bRefresh.TabIndex = 2;
            this.bRefresh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.bRefresh, "Refresh");
            this.bRefresh.UseVisualStyleBackColor = true;
            this.bRefresh.Click += new System.EventHandler(this.bRefresh_Click);
            // 
            // fontDialog1
            // 
            this.fontDialog1.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.fontDialog1.FontMustExist = true;
            this.fontDialog1.ShowColor = true;
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // bText
            // 
            this.bText.AccessibleDescription = "Insert Text";
            this.bText.Image = ((System.Drawing.Image)(resources.GetObject("bText.Image")));
            this.bText.Location = new System.Drawing.Point(44, 496);
            this.bText.Name = "bText";
            this.bText.Size = new System.Drawing.Size(30, 25);
            this.bText.TabIndex = 6;
            this.toolTip1.SetToolTip(this.bText, "Insert text");
            this.bText.UseVisualStyleBackColor = true;
            this.bText.Click += new System.EventHandler(this.bText_Click);
            // 
            // lText1
            // 
            this.lText1.AccessibleDescription = "Ahoj";
            this.lText1.AutoSize = true;
            this.lText1.BackColor = System.Drawing.Color.Black;
            this.lText1.ForeColor = System.Drawing.Color.Gold;
            this.lText1.Location = new System.Drawing.Point(20, 20);
            this.lText1.Name = "lText1";
            this.lText1.Size = new System.Drawing.Size(0, 13);
            this.lText1.TabIndex = 7;
            this.lText1.UseMnemonic = false;
            this.lText1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lText1_MouseMove);
            this.lText1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lText1_MouseDown);
            this.lText1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lText1_MouseUp);
            // 
            // FormPreview
            // 
            this.ClientSize = new System.Drawing.Size(662, 526);
            this.Controls.Add(this.lText1);
            this.Controls.Add(this.bText);
            this.Controls.Add(this.bRefresh);
            this.Controls.Add(this.bClose);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormPreview";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Preview";
            this.Load += new System.EventHandler(this.FormPreview_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormPreview_FormClosed_1);
            this.Move += new System.EventHandler(this.FormPreview_Move);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lText1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button bClose;
        private System.Windows.Forms.Button bRefresh;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button bText;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
