using System;
using System.Drawing;
using System.Windows.Forms;
namespace PerioS
{
    partial class FormText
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormText));
            this.lText = new System.Windows.Forms.Label();
            this.tbText1 = new System.Windows.Forms.TextBox();
            this.lPosition = new System.Windows.Forms.Label();
            this.udX1 = new System.Windows.Forms.NumericUpDown();
            this.udY1 = new System.Windows.Forms.NumericUpDown();
            this.lX1 = new System.Windows.Forms.Label();
            this.lY1 = new System.Windows.Forms.Label();
            this.bFont1 = new System.Windows.Forms.Button();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.bColor = new System.Windows.Forms.Button();
            this.bDate = new System.Windows.Forms.Button();
            this.bTime = new System.Windows.Forms.Button();
            this.bCount = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.cbTransp1 = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.udX1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udY1)).BeginInit();
            this.SuspendLayout();
            // 
            // lText
            // 
            this.lText.AutoSize = true;
            this.lText.Location = new System.Drawing.Point(13, 13);
            this.lText.Name = "lText";
            this.lText.Size = new System.Drawing.Size(31, 13);
            this.lText.TabIndex = 0;
            this.lText.Text = "Text:";
            // 
            // tbText1
            // 
            this.tbText1.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::PerioS.Properties.Settings.Default, "Text1", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.tbText1.Location = new System.Drawing.Point(16, 29);
            this.tbText1.Name = "tbText1";
            this.tbText1.Size = new System.Drawing.Size(175, 20);
            this.tbText1.TabIndex = 1;
            this.tbText1.Text = global::PerioS.Properties.Settings.Default.Text1;
            this.tbText1.TextChanged += new System.EventHandler(this.tbText1_TextChanged);
            // 
            // lPosition
            // 
            this.lPosition.AutoSize = true;
            this.lPosition.Location = new System.Drawing.Point(13, 117);
            this.lPosition.Name = "lPosition";
            this.lPosition.Size = new System.Drawing.Size(44, 13);
            this.lPosition.TabIndex = 2;
            this.lPosition.Text = "Position";
            // 
            // udX1
            // 
            this.udX1.Location = new System.Drawing.Point(40, 138);
            this.udX1.Maximum = new decimal(new int[] {
            640,
            0,
            0,
            0});
            this.udX1.Name = "udX1";
            this.udX1.Size = new System.Drawing.Size(44, 20);
            this.udX1.TabIndex = 3;
            this.udX1.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.udX1.ValueChanged += new System.EventHandler(this.ud_ValueChanged);
            // 
            // udY1
            // 
            this.udY1.Location = new System.Drawing.Point(146, 138);
            this.udY1.Maximum = new decimal(new int[] {
            480,
            0,
            0,
            0});
            this.udY1.Name = "udY1";
            this.udY1.Size = new System.Drawing.Size(45, 20);
            this.udY1.TabIndex = 4;
            this.udY1.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.udY1.ValueChanged += new System.EventHandler(this.ud_ValueChanged);
            // 
            // lX1
            // 
            this.lX1.AutoSize = true;
            this.lX1.Location = new System.Drawing.Point(13, 140);
            this.lX1.Name = "lX1";
            this.lX1.Size = new System.Drawing.Size(21, 13);
            this.lX1.TabIndex = 5;
            this.lX1.Text = "x =";
            // 
            // lY1
            // 
            this.lY1.AutoSize = true;
            this.lY1.Location = new System.Drawing.Point(119, 140);
            this.lY1.Name = "lY1";
            this.lY1.Size = new System.Drawing.Size(21, 13);
            this.lY1.TabIndex = 6;
            this.lY1.Text = "y =";
            // 
            // bFont1
            // 
            this.bFont1.Image = ((System.Drawing.Image)(resources.GetObject("bFont1.Image")));
            this.bFont1.Location = new System.Drawing.Point(16, 55);
            this.bFont1.Name = "bFont1";
            this.bFont1.Size = new System.Drawing.Size(28, 23);
            this.bFont1.TabIndex = 7;
            this.toolTip1.SetToolTip(this.bFont1, "Change font");
            this.bFont1.UseVisualStyleBackColor = true;
            this.bFont1.Click += new System.EventHandler(this.bFont1_Click);
            // 
            // fontDialog1
            // 
            this.fontDialog1.Color = System.Drawing.Color.Gold;
            this.fontDialog1.FontMustExist = true;
            this.fontDialog1.ShowColor = true;
            this.fontDialog1.Apply += new System.EventHandler(this.fontDialog1_Apply);
            // 
            // bColor
            // 
            this.bColor.Image = ((System.Drawing.Image)(resources.GetObject("bColor.Image")));
            this.bColor.Location = new System.Drawing.Point(50, 55);
            this.bColor.Name = "bColor";
            this.bColor.Size = new System.Drawing.Size(28, 23);
            this.bColor.TabIndex = 8;
            this.toolTip1.SetToolTip(this.bColor, "Change background color");
            this.bColor.UseVisualStyleBackColor = true;
            this.bColor.Click += new System.EventHandler(this.bColor_Click);
            // 
            // bDate
            // 
            this.bDate.Image = ((System.Drawing.Image)(resources.GetObject("bDate.Image")));
            this.bDate.Location = new System.Drawing.Point(197, 29);
            this.bDate.Name = "bDate";
            this.bDate.Size = new System.Drawing.Size(28, 23);
            this.bDate.TabIndex = 9;
            this.toolTip1.SetToolTip(this.bDate, "Insert current date");
            this.bDate.UseVisualStyleBackColor = true;
            this.bDate.Click += new System.EventHandler(this.bDate_Click);
            this.bDate.MouseHover += new System.EventHandler(this.bDate_MouseHover);
            // 
            // bTime
            // 
            this.bTime.Image = ((System.Drawing.Image)(resources.GetObject("bTime.Image")));
            this.bTime.Location = new System.Drawing.Point(231, 29);
            this.bTime.Name = "bTime";
            this.bTime.Size = new System.Drawing.Size(28, 23);
            this.bTime.TabIndex = 10;
            this.toolTip1.SetToolTip(this.bTime, "Insert current time");
            this.bTime.UseVisualStyleBackColor = true;
            this.bTime.Click += new System.EventHandler(this.bTime_Click);
            // 
            // bCount
            // 
            this.bCount.Image = ((System.Drawing.Image)(resources.GetObject("bCount.Image")));
            this.bCount.Location = new System.Drawing.Point(265, 29);
            this.bCount.Name = "bCount";
            this.bCount.Size = new System.Drawing.Size(28, 23);
            this.bCount.TabIndex = 11;
            this.toolTip1.SetToolTip(this.bCount, "Insert frame counter");
            this.bCount.UseVisualStyleBackColor = true;
            this.bCount.Click += new System.EventHandler(this.bCount_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 700;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // cbTransp1
            // 
            this.cbTransp1.AutoSize = true;
            this.cbTransp1.Location = new System.Drawing.Point(84, 59);
            this.cbTransp1.Name = "cbTransp1";
            this.cbTransp1.Size = new System.Drawing.Size(83, 17);
            this.cbTransp1.TabIndex = 12;
            this.cbTransp1.Text = "Transparent";
            this.cbTransp1.UseVisualStyleBackColor = true;
            this.cbTransp1.Visible = false;
            this.cbTransp1.CheckedChanged += new System.EventHandler(this.cbTransp1_CheckedChanged);
            // 
            // FormText
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(305, 183);
            this.Controls.Add(this.cbTransp1);
            this.Controls.Add(this.bCount);
            this.Controls.Add(this.bTime);
            this.Controls.Add(this.bDate);
            this.Controls.Add(this.bColor);
            this.Controls.Add(this.bFont1);
            this.Controls.Add(this.lY1);
            this.Controls.Add(this.lX1);
            this.Controls.Add(this.udY1);
            this.Controls.Add(this.udX1);
            this.Controls.Add(this.lPosition);
            this.Controls.Add(this.tbText1);
            this.Controls.Add(this.lText);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormText";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Insert Text";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormText_FormClosed);
            this.LocationChanged += new System.EventHandler(this.FormText_LocationChanged);
            ((System.ComponentModel.ISupportInitialize)(this.udX1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udY1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label lText;
        private TextBox tbText1;
        private Label lPosition;
        private NumericUpDown udX1;
        private NumericUpDown udY1;
        private Label lX1;
        private Label lY1;
        private Button bFont1;
        private FontDialog fontDialog1;
        private ColorDialog colorDialog1;
        private Button bColor;
        private Button bDate;
        private Button bTime;
        private Button bCount;
        private ToolTip toolTip1;
        private CheckBox cbTransp1;
        private Timer timer1;

    }
}
