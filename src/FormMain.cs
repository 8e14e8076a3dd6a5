/*
 * Captures still images at a fixed period, either from a DirectShow video device or by downloading
 * from a URL, and saves each one as a numbered file in a chosen folder; it can later build an AVI
 * from that series. A timer drives each capture: the tick builds the file name from the counter,
 * calls getImage, saves the image and then advances the counter. The radio buttons set capType,
 * which chooses the source. The device combo rebuilds the Capture object whenever the selection
 * changes. getImage stamps a text overlay with %date%, %time% and %count% placeholders, but only
 * while the preview window is open; that window reads and changes the overlay settings through the
 * public getters and setters. Export reads the files back in counter order, starting at 00000.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using AviFile;
using System.Net;
using System.IO;
using System.Diagnostics;
using System.Data;

namespace PerioS
{
	public class FormMain : System.Windows.Forms.Form
	{
		//webcam render values
		const int VIDEODEVICE = 0; // zero based index of video capture device to use
		const int VIDEOWIDTH = 640; //video capture width
		const int VIDEOHEIGHT = 480; //video capture height
		/// <summary>
		/// 24 bits is 3 bytes per pixel, which matches the Format24bppRgb bitmap that
		/// getCaptureImage copies frames into.
		/// </summary>
		const int VIDEOBITSPERPIXEL = 24; // BitsPerPixel values determine the size and color of the bitmap

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button bStartStop;
		private Timer timer1;
		private FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.Button bReset;
		private PictureBox pictureBox2;
		private GroupBox groupBox1;
		private TextBox tbURL;
		private RadioButton rbURL;
		private RadioButton rbCam;
		/// <summary>
		/// Created by setDeviceIndex and left null when opening fails; getCaptureImage dereferences
		/// it, so a null here surfaces as a camera capture error.
		/// </summary>
		private Capture cam;
		private Button bPreview;
		private ComboBox comboBox1;
		private Button bExport;
		private SaveFileDialog saveFileDialog1;
		private NumericUpDown udFPS;
		private Label lFPS;
		private Button bAbout;
		private GroupBox groupBox2;
		private Label lPath;
		private NumericUpDown udPeriod;
		private Label lFileName;
		private TextBox tbFileName;
		private Label lDownCounter;
		private Label lDownloaded;
		private TextBox tbFileExt;
		private Label lPeriod;
		private Button bPath;
		private PictureBox pictureBox1;

		Image img;
		/// <summary>
		/// Holds the latest webcam frame; getCaptureImage disposes it and replaces it on every
		/// capture.
		/// </summary>
		Bitmap b;
		public int deviceIndex;
		IntPtr m_ip = new IntPtr();
		/// <summary>
		/// Shared by every URL download in getImage; checkUpdate uses its own local instance.
		/// </summary>
		WebClient Client = new WebClient();
		Uri myUri;
		/// <summary>
		/// Count of saved images; it is also the next file index, and export uses it as the frame
		/// count.
		/// </summary>
		int numDownloads;
		/// <summary>
		/// The period value stored by tbPeriod_enter, which tbPeriod_check puts back when the input
		/// is rejected.
		/// </summary>
		int intOld;
		/// <summary>
		/// Set only by rbCam_CheckedChanged; getImage, bStartStop_Click and the preview window
		/// branch on it.
		/// </summary>
		captureTypes capType;

		FormPreview frmPreview;
		string[] urlHistory;

		public bool prevOpen; //true, pokud je nebo bylo otevreno okno prevew. Nutno jen pro zachování, aby se v preview vykreslilo posledne nacetne

		#region text overlay variables

		/// <summary>
		/// Overlay template; getImage replaces its placeholders on each capture.
		/// </summary>
		string strText1 = "";
		Font fntText1 = new Font("Lucida Sans Unicode", 12, FontStyle.Bold);
		Brush text1bgColor = Brushes.Black;
		Brush text1brush = Brushes.Gold;
		/// <summary>
		/// Top-left corner of the overlay, in image pixels.
		/// </summary>
		int x1 = 10, y1 = 10;
		int prevX = 100, prevY = 10; //pozice window Preview, pokud uzivatel zmeni pozici, zmeni se prom.

		//pro ulozeni posledni pozice technologickeho okna
		int winTextLeft;
		int winTextTop;
		#endregion

		/// <summary>
		/// Disposing components also disposes timer1, because the timer was created with that
		/// container.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PerioS.FormMain));
			this.bStartStop = new System.Windows.Forms.Button();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.bReset = new System.Windows.Forms.Button();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.bPreview = new System.Windows.Forms.Button();
			this.rbCam = new System.Windows.Forms.RadioButton();
			this.tbURL = new System.Windows.Forms.TextBox();
			this.rbURL = new System.Windows.Forms.RadioButton();
			this.bExport = new System.Windows.Forms.Button();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.udFPS = new System.Windows.Forms.NumericUpDown();
			this.lFPS = new System.Windows.Forms.Label();
			this.bAbout = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lPath = new System.Windows.Forms.Label();
			this.udPeriod = new System.Windows.Forms.NumericUpDown();
			this.lFileName = new System.Windows.Forms.Label();
			this.tbFileName = new System.Windows.Forms.TextBox();
			this.lDownCounter = new System.Windows.Forms.Label();
			this.lDownloaded = new System.Windows.Forms.Label();
			this.tbFileExt = new System.Windows.Forms.TextBox();
			this.lPeriod = new System.Windows.Forms.Label();
			this.bPath = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.udFPS)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.udPeriod)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// bStartStop
			// 
			this.bStartStop.BackColor = System.Drawing.Color.Transparent;
			this.bStartStop.Cursor = System.Windows.Forms.Cursors.Default;
			this.bStartStop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.bStartStop.Location = new System.Drawing.Point(305, 119);
			this.bStartStop.Name = "bStartStop";
			this.bStartStop.Size = new System.Drawing.Size(74, 23);
			this.bStartStop.TabIndex = 9;
			this.bStartStop.Text = "&Start";
			this.bStartStop.UseVisualStyleBackColor = false;
			this.bStartStop.Click += new System.EventHandler(this.bStartStop_Click);
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// folderBrowserDialog1
			// 
			this.folderBrowserDialog1.SelectedPath = global::PerioS.Properties.Settings.Default.path;
			// 
			// bReset
			// 
			this.bReset.Location = new System.Drawing.Point(305, 150);
			this.bReset.Name = "bReset";
			this.bReset.Size = new System.Drawing.Size(74, 23);
			this.bReset.TabIndex = 10;
			this.bReset.Text = "&Reset";
			this.bReset.UseVisualStyleBackColor = true;
			this.bReset.Click += new System.EventHandler(this.bReset_Click);
			// 
			// pictureBox2
			// 
			this.pictureBox2.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(305, 218);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(74, 29);
			this.pictureBox2.TabIndex = 18;
			this.pictureBox2.TabStop = false;
			this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.comboBox1);
			this.groupBox1.Controls.Add(this.bPreview);
			this.groupBox1.Controls.Add(this.rbCam);
			this.groupBox1.Controls.Add(this.tbURL);
			this.groupBox1.Controls.Add(this.rbURL);
			this.groupBox1.Location = new System.Drawing.Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(373, 81);
			this.groupBox1.TabIndex = 44;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Source";
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.Location = new System.Drawing.Point(87, 46);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(211, 21);
			this.comboBox1.TabIndex = 3;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// bPreview
			// 
			this.bPreview.Location = new System.Drawing.Point(304, 46);
			this.bPreview.Name = "bPreview";
			this.bPreview.Size = new System.Drawing.Size(63, 23);
			this.bPreview.TabIndex = 4;
			this.bPreview.Text = "&Preview";
			this.bPreview.UseVisualStyleBackColor = true;
			this.bPreview.Click += new System.EventHandler(this.bPreview_Click);
			// 
			// rbCam
			// 
			this.rbCam.AutoSize = true;
			this.rbCam.Location = new System.Drawing.Point(7, 49);
			this.rbCam.Name = "rbCam";
			this.rbCam.Size = new System.Drawing.Size(61, 17);
			this.rbCam.TabIndex = 2;
			this.rbCam.TabStop = true;
			this.rbCam.Text = "Camera";
			this.rbCam.UseVisualStyleBackColor = true;
			this.rbCam.CheckedChanged += new System.EventHandler(this.rbCam_CheckedChanged);
			// 
			// tbURL
			// 
			this.tbURL.AllowDrop = true;
			this.tbURL.AutoCompleteCustomSource.AddRange(new string[] {
            "http://203.0.113.10/axis-cgi/jpg/image.cgi?resolution=640x480"});
			this.tbURL.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.tbURL.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.RecentlyUsedList;
			this.tbURL.Location = new System.Drawing.Point(87, 20);
			this.tbURL.Name = "tbURL";
			this.tbURL.Size = new System.Drawing.Size(280, 20);
			this.tbURL.TabIndex = 1;
			this.tbURL.Text = "http://203.0.113.10/axis-cgi/jpg/image.cgi?resolution=640x480";
			this.tbURL.DragDrop += new System.Windows.Forms.DragEventHandler(this.tbURL_DragDrop);
			this.tbURL.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tbURL_MouseClick);
			this.tbURL.DragEnter += new System.Windows.Forms.DragEventHandler(this.tbURL_DragEnter);
			// 
			// rbURL
			// 
			this.rbURL.AutoSize = true;
			this.rbURL.Checked = true;
			this.rbURL.Location = new System.Drawing.Point(7, 20);
			this.rbURL.Name = "rbURL";
			this.rbURL.Size = new System.Drawing.Size(50, 17);
			this.rbURL.TabIndex = 0;
			this.rbURL.TabStop = true;
			this.rbURL.Text = "URL:";
			this.rbURL.UseVisualStyleBackColor = true;
			this.rbURL.CheckedChanged += new System.EventHandler(this.rbURL_CheckedChanged);
			// 
			// bExport
			// 
			this.bExport.Image = ((System.Drawing.Image)(resources.GetObject("bExport.Image")));
			this.bExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bExport.Location = new System.Drawing.Point(12, 249);
			this.bExport.Name = "bExport";
			this.bExport.Size = new System.Drawing.Size(79, 31);
			this.bExport.TabIndex = 11;
			this.bExport.Text = "E&xport";
			this.bExport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bExport.UseVisualStyleBackColor = true;
			this.bExport.Click += new System.EventHandler(this.bExport_Click);
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "avi";
			this.saveFileDialog1.FileName = "C:\\TEMP\\perios.avi";
			this.saveFileDialog1.Filter = "AVI files|*.avi";
			// 
			// udFPS
			// 
			this.udFPS.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.udFPS.Location = new System.Drawing.Point(131, 256);
			this.udFPS.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
			this.udFPS.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.udFPS.Name = "udFPS";
			this.udFPS.Size = new System.Drawing.Size(41, 20);
			this.udFPS.TabIndex = 12;
			this.udFPS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.udFPS.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			// 
			// lFPS
			// 
			this.lFPS.AutoSize = true;
			this.lFPS.Location = new System.Drawing.Point(178, 258);
			this.lFPS.Name = "lFPS";
			this.lFPS.Size = new System.Drawing.Size(48, 13);
			this.lFPS.TabIndex = 49;
			this.lFPS.Text = "frames/s";
			// 
			// bAbout
			// 
			this.bAbout.Location = new System.Drawing.Point(305, 253);
			this.bAbout.Name = "bAbout";
			this.bAbout.Size = new System.Drawing.Size(74, 23);
			this.bAbout.TabIndex = 13;
			this.bAbout.Text = "&About";
			this.bAbout.UseVisualStyleBackColor = true;
			this.bAbout.Click += new System.EventHandler(this.bAbout_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.lPath);
			this.groupBox2.Controls.Add(this.udPeriod);
			this.groupBox2.Controls.Add(this.lFileName);
			this.groupBox2.Controls.Add(this.tbFileName);
			this.groupBox2.Controls.Add(this.lDownCounter);
			this.groupBox2.Controls.Add(this.lDownloaded);
			this.groupBox2.Controls.Add(this.tbFileExt);
			this.groupBox2.Controls.Add(this.lPeriod);
			this.groupBox2.Controls.Add(this.bPath);
			this.groupBox2.Location = new System.Drawing.Point(12, 108);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(238, 124);
			this.groupBox2.TabIndex = 51;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Target";
			// 
			// lPath
			// 
			this.lPath.AutoSize = true;
			this.lPath.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::PerioS.Properties.Settings.Default, "path", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.lPath.Location = new System.Drawing.Point(84, 47);
			this.lPath.Name = "lPath";
			this.lPath.Size = new System.Drawing.Size(49, 13);
			this.lPath.TabIndex = 55;
			this.lPath.Text = global::PerioS.Properties.Settings.Default.path;
			// 
			// udPeriod
			// 
			this.udPeriod.Location = new System.Drawing.Point(170, 73);
			this.udPeriod.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
			this.udPeriod.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.udPeriod.Name = "udPeriod";
			this.udPeriod.Size = new System.Drawing.Size(53, 20);
			this.udPeriod.TabIndex = 8;
			this.udPeriod.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.udPeriod.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
			// 
			// lFileName
			// 
			this.lFileName.AutoSize = true;
			this.lFileName.Location = new System.Drawing.Point(6, 16);
			this.lFileName.Name = "lFileName";
			this.lFileName.Size = new System.Drawing.Size(57, 13);
			this.lFileName.TabIndex = 53;
			this.lFileName.Text = "File Name:";
			// 
			// tbFileName
			// 
			this.tbFileName.Location = new System.Drawing.Point(87, 14);
			this.tbFileName.Name = "tbFileName";
			this.tbFileName.Size = new System.Drawing.Size(100, 20);
			this.tbFileName.TabIndex = 5;
			this.tbFileName.Text = "file";
			this.tbFileName.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lDownCounter
			// 
			this.lDownCounter.AutoSize = true;
			this.lDownCounter.Location = new System.Drawing.Point(210, 105);
			this.lDownCounter.Name = "lDownCounter";
			this.lDownCounter.Size = new System.Drawing.Size(13, 13);
			this.lDownCounter.TabIndex = 52;
			this.lDownCounter.Text = "0";
			this.lDownCounter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lDownloaded
			// 
			this.lDownloaded.AutoSize = true;
			this.lDownloaded.Location = new System.Drawing.Point(6, 105);
			this.lDownloaded.Name = "lDownloaded";
			this.lDownloaded.Size = new System.Drawing.Size(47, 13);
			this.lDownloaded.TabIndex = 51;
			this.lDownloaded.Text = "Counter:";
			// 
			// tbFileExt
			// 
			this.tbFileExt.Location = new System.Drawing.Point(193, 14);
			this.tbFileExt.Name = "tbFileExt";
			this.tbFileExt.Size = new System.Drawing.Size(30, 20);
			this.tbFileExt.TabIndex = 6;
			this.tbFileExt.Text = "jpg";
			// 
			// lPeriod
			// 
			this.lPeriod.AutoSize = true;
			this.lPeriod.Location = new System.Drawing.Point(6, 80);
			this.lPeriod.Name = "lPeriod";
			this.lPeriod.Size = new System.Drawing.Size(54, 13);
			this.lPeriod.TabIndex = 49;
			this.lPeriod.Text = "Period [s]:";
			// 
			// bPath
			// 
			this.bPath.Image = ((System.Drawing.Image)(resources.GetObject("bPath.Image")));
			this.bPath.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bPath.Location = new System.Drawing.Point(6, 42);
			this.bPath.Name = "bPath";
			this.bPath.Size = new System.Drawing.Size(65, 23);
			this.bPath.TabIndex = 6;
			this.bPath.Tag = "";
			this.bPath.Text = "&Browse";
			this.bPath.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bPath.UseVisualStyleBackColor = true;
			this.bPath.Click += new System.EventHandler(this.bPath_Click_1);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(305, 182);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(73, 31);
			this.pictureBox1.TabIndex = 52;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Visible = false;
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(397, 293);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.bAbout);
			this.Controls.Add(this.lFPS);
			this.Controls.Add(this.udFPS);
			this.Controls.Add(this.bExport);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.bReset);
			this.Controls.Add(this.bStartStop);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(200, 200);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(411, 327);
			this.Name = "FormMain";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "PerioS v0.4.0b";
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
			this.Leave += new System.EventHandler(this.FormMain_Leave);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.udFPS)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.udPeriod)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Fills the combo with the names of the video input devices.
		/// </summary>
		public FormMain()
		{
			InitializeComponent();
			// Count video/capture devices...
			try
			{
				DirectShowLib.DsDevice[] captureDevices;

				//...and capture device
				captureDevices = DirectShowLib.DsDevice.GetDevicesOfCat(DirectShowLib.FilterCategory.VideoInputDevice);
				for(int i=0; i<captureDevices.Length;i++)
				{
					string name = captureDevices[i].Name;
					comboBox1.Items.Add(name);
				}
				// Setting the index raises comboBox1_SelectedIndexChanged, which opens the camera
				// through setDeviceIndex(0). With no devices the combo is empty, so this
				// assignment throws and the catch disables the combo.
				comboBox1.SelectedIndex = 0;

				object    filter;
				Guid      id; 
				DirectShowLib.DsDevice dev;
				dev = captureDevices[VIDEODEVICE];
				id = typeof(DirectShowLib.IBaseFilter).GUID;
				// The bound filter is not kept; a device that cannot be bound throws here and
				// falls into the warning below.
				dev.Mon.BindToObject(null, null, ref id, out filter);
			}
			catch
			{
				comboBox1.Enabled = false;
				MessageBox.Show("No capture device available", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		#region supporting fuctions
		/// <summary>
		/// Lets other windows recolour the Preview button.
		/// </summary>
		public void setBprevBgColor(Color color)
		{
			bPreview.BackColor = color;
		}

		public void setDeviceIndex(int devIndex)
		{
			// The old index is kept so that a failed open can restore it; in that case cam is left
			// null, not pointing at the old device.
			int temp = this.deviceIndex;
			this.deviceIndex = devIndex;
			try
			{
				// Close the current device, if any.
				if(cam != null)
					cam.Dispose();
				// The previous Capture is disposed first, so only one instance holds a device at a
				// time. Frames render into pictureBox1, which is hidden.
				cam = new Capture(deviceIndex, VIDEOWIDTH, VIDEOHEIGHT, VIDEOBITSPERPIXEL, pictureBox1);
			}
			catch
			{
				MessageBox.Show("Device not ready", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				if(cam != null)
					cam.Dispose();
				cam = null;
				this.deviceIndex = temp;
			}
		}

		/// <summary>
		/// Returns one frame from the source selected by capType. Camera failures are reported and
		/// the timer is stopped here. URL failures are rethrown as plain Exceptions with short
		/// messages, which timer1_Tick catches and shows.
		/// </summary>
		public Image getImage()
		{
			if(capType == captureTypes.CAMERA)
			{
				try{img = getCaptureImage;}
				catch(Exception)
				{
					MessageBox.Show("Can't acquire an image from webcam", "Error (getCaptureImage)");
					timer1.Enabled = false;
				}
			}
			else
			{
				try
				{
					// This local variable hides the myUri field; each call parses the current text
					// again.
					Uri myUri = new Uri(tbURL.Text);
					img = Image.FromStream(Client.OpenRead(myUri));
				}
				catch (WebException)
				{
					throw new Exception("Can't download image");
				}
				catch (UriFormatException)
				{
					throw new Exception("Wrong URL");
				}
			}

			DateTime time = DateTime.Now;
			// Dots instead of colons keep the time usable in text, e.g. 14:05:09 becomes
			// "14.05.09"; the date is year-month-day with hyphens.
			string hms = String.Format("{0:HH.mm.ss}", time);
			string ymd = String.Format("{0:yyyy-MM-dd}", time);

			//kontrola priznaku zobrazeni okna Preview

			Graphics g;
			g = Graphics.FromImage(img);
			// The overlay's background size comes from frmPreview, so drawing happens only while
			// that window exists.
			if(prevOpen)
			{
				string final_str1=strText1.Replace("%date%", ymd);
				final_str1=final_str1.Replace("%time%", hms);
				// The count is the value before this tick increments it, so it matches the number
				// in the file name. For example, with the template "#%count%" and numDownloads 7,
				// the text is "#7" and the file is …00007.
				final_str1=final_str1.Replace("%count%", this.numDownloads.ToString());
				
				// The background box is filled before the text so the text stays readable on any
				// image.
				g.FillRectangle(text1bgColor, x1, y1, frmPreview.getLtext1Size().X, frmPreview.getLtext1Size().Y);
				g.DrawString(final_str1, fntText1, text1brush, x1, y1);
			}
			g.Dispose();
			return img;
		}

		private void bStartStop_Click(object sender, System.EventArgs e)
		{
			// Seconds to milliseconds: 30 gives 30000. The control allows at most 3600, which
			// gives 3,600,000 ms and fits in an int.
			this.timer1.Interval = (int)udPeriod.Value*1000;	// interval [ms]
			switch(capType)
			{
				case captureTypes.CAMERA:
					if(timer1.Enabled == false)
					{
						bStartStop.Text = "&Stop";
						// The tick is called directly so the first image is taken at once, not
						// after a full period.
						timer1_Tick(this, e);
						timer1.Enabled = true;
						// Disabling the other source while running keeps capType from changing
						// mid-series.
						rbURL.Enabled = false;
					}
					else
					{
						bStartStop.Text = "&Start";
						timer1.Enabled = false;
						rbURL.Enabled = true;
						bPreview.BackColor = SystemColors.Control; //"zhasne" query button
					}
					break;
				case captureTypes.URL:						//get image from URL
					try
					{
						// Parsing is used here only as validation; malformed text jumps to the
						// UriFormatException handler.
						myUri = new Uri(tbURL.Text);
						if(tbURL.Text != "http://")
						{
							if(!timer1.Enabled)
							{
								// Adds each started URL to the suggestion list.
								tbURL.AutoCompleteCustomSource.Add(tbURL.Text);
								bStartStop.Text = "&Stop";
								timer1_Tick(this, e);
								timer1.Enabled = true;
								rbCam.Enabled = false;
							}
							else
							{
								bStartStop.Text = "&Start";
								timer1.Enabled = false;
								rbCam.Enabled = true;
							}
						}
						else
						{
							MessageBox.Show("Please specify the URL", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
					}
					catch (UriFormatException)
					{
						MessageBox.Show("Wrong URL", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					break;
			}
		}

		/// <summary>
		/// cam.Click returns a frame in unmanaged memory. The frame is copied into a managed array,
		/// then into the locked bitmap, and the unmanaged memory is freed. The single block copy
		/// assumes the bitmap's stride equals cam.Stride. At 640 × 3 = 1920 bytes per row, that is
		/// 921,600 bytes for 480 rows.
		/// </summary>
		private Image getCaptureImage
		{
			get
			{
				// Free capture image memory
				IntPtr ip = IntPtr.Zero;
				if(ip != IntPtr.Zero) {Marshal.FreeCoTaskMem(ip); ip = IntPtr.Zero;}
				ip = cam.Click(); 
				if(b != null) {b.Dispose();}
				b = new Bitmap(cam.Width, cam.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
				//the frame is copied in: Mono's libgdiplus reads a 24-bit bitmap laid over foreign memory as 32-bit
				System.Drawing.Imaging.BitmapData bits = b.LockBits(new Rectangle(0, 0, cam.Width, cam.Height), System.Drawing.Imaging.ImageLockMode.WriteOnly, b.PixelFormat);
				byte[] frame = new byte[cam.Stride * cam.Height];
				Marshal.Copy(ip, frame, 0, frame.Length);
				Marshal.Copy(frame, 0, bits.Scan0, frame.Length);
				b.UnlockBits(bits);
				Marshal.FreeCoTaskMem(ip);
				ip = IntPtr.Zero;
				// This combination mirrors the rows top to bottom, so the first row copied ends up
				// at the bottom.
				b.RotateFlip(RotateFlipType.Rotate180FlipX);
				return(b);
			}
		}

		/// <summary>
		/// The label shows the count before this capture.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			lDownCounter.Text = numDownloads.ToString();
			string download_as;
			Image myimg;
			// For example, folder C:\img, name "file", counter 42 and extension "jpg" give
			// C:\img\file00042.jpg. The data is always JPEG, whatever the extension.
			download_as = Path.Combine(folderBrowserDialog1.SelectedPath, tbFileName.Text + numDownloads.ToString("00000") + "." + tbFileExt.Text);
			try
			{
				myimg = getImage();
				myimg.Save(download_as, System.Drawing.Imaging.ImageFormat.Jpeg);
				myimg.Dispose();
				// The counter advances only after a successful save, so a failed tick leaves no
				// gap in the numbering.
				numDownloads++;
			}
			catch (Exception ex)
			{
				timer1.Enabled = false;
				rbURL.Enabled = true;
				bStartStop.Text = "Start";
				MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void bReset_Click(object sender, System.EventArgs e)
		{
			// The prompt appears only when images exist. After a reset, new captures overwrite
			// files from 00000 upward, and export sees only the new count.
			if(numDownloads>0 && MessageBox.Show("Are you sure to reset the counter? \nYou won't be able to make a video from the acquired images!","Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
			{
				numDownloads = 0;
				lDownCounter.Text = numDownloads.ToString();
			}
		}

		private void tbURLclick(object sender, System.EventArgs e)
		{
			tbURL.Select(0, tbURL.Text.Length);
		}

		private void tbPeriod_check(object sender, System.EventArgs e)
		{
			try
			{
				// Changing Interval on a running timer applies the new period immediately.
				this.timer1.Interval = (int)udPeriod.Value*1000;
			}
			catch(System.FormatException)
			{
				MessageBox.Show("Please specify the period in a correct format", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				udPeriod.Value = intOld;
			}
		}

		private void tbPeriod_enter(object sender, System.EventArgs e)
		{
			// Paired with tbPeriod_check, which restores this value when the input is rejected.
			intOld = (int)udPeriod.Value;
		}

		private void checkUpdate()
		{
			WebClient Client = new System.Net.WebClient();
			try
			{
				// The first line of the response is "1" when a newer version exists. A
				// WebException is silently ignored. This call is synchronous, so Load waits for
				// the request to finish or fail.
				Stream strm = Client.OpenRead("http://perios.example/update.php?version=040");
				using(StreamReader sr = new StreamReader(strm))
				{
					string line = sr.ReadLine();
					if(line == "1")
					{
						if(MessageBox.Show("New version available!\nDo you want to download it?", "Update Info", MessageBoxButtons.YesNo) == DialogResult.Yes)
						{
							Process.Start("http://perios.example/getPerios.php");
						}
					}
				}
			}
			catch(WebException) {}	//no update info when the server can't be reached
		}
		#endregion

		private void FormMain_Load(object sender, System.EventArgs e)
		{
			checkUpdate();
			// Ten slots; loadConfig fills only the first.
			urlHistory = new string[10];
			loadConfig();
		}

		private void pictureBox2_Click(object sender, System.EventArgs e)
		{
			// Opens the donation page in the default browser.
			Process.Start("https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&business=donate@perios.example&currency_code=&amount=&return=&item_name=Perios+Donation");
		}

		private void bPreview_Click(object sender, System.EventArgs e)
		{
			// Toggles the preview window, with prevOpen tracking its state. The window is placed
			// after Show at prevX/prevY, which the preview updates through setPrevX/setPrevY, so
			// reopening restores its last position.
			if(!prevOpen)
			{
				bPreview.BackColor = SystemColors.Highlight;
				frmPreview = new FormPreview(this, capType);
				Cursor.Current = Cursors.WaitCursor;
				frmPreview.Show();
				frmPreview.Location = new Point(prevX, prevY);
				prevOpen = true;
			}
			else
			{
				bPreview.BackColor = SystemColors.ButtonFace;
				frmPreview.Close();
				frmPreview.Dispose();
				prevOpen = false;
			}
		}

		private void rbCam_CheckedChanged(object sender, System.EventArgs e)
		{
			// This runs on both check and uncheck, so capType follows rbCam alone.
			if(rbCam.Checked)
			{
				tbURL.Enabled = false;
				capType = captureTypes.CAMERA;
			}
			else
			{
				tbURL.Enabled = true;
				capType = captureTypes.URL;
			}
		}

		private void rbURL_CheckedChanged(object sender, System.EventArgs e)
		{
			// If a preview is open, it is rebuilt with the current capType. When the URL box is
			// empty, the preview is dropped and prevOpen is cleared.
			if(prevOpen)
			{
				frmPreview.Dispose();
				bPreview.BackColor = SystemColors.ButtonFace;
				if(tbURL.Text != "")
				{
					frmPreview = new FormPreview(this, capType);
					bPreview.BackColor = SystemColors.ButtonHighlight;
					frmPreview.Show();
				}
				else
				{
					prevOpen = false;
				}
			}
		}

		private void tbURL_MouseClick(object sender, MouseEventArgs e)
		{
			tbURL.SelectAll();
		}

		private void bPath_Click(object sender, System.EventArgs e)
		{
			// Assigning the label's text pushes the folder into the path setting through its data
			// binding.
			if(folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				lPath.Text = folderBrowserDialog1.SelectedPath;
			}
		}

		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				setDeviceIndex(comboBox1.SelectedIndex);
			}
			catch
			{}
			Cursor.Current = Cursors.Arrow;
		}

		private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Releases unmanaged memory held in m_ip, if any, when the window closes.
			if(m_ip != IntPtr.Zero) 
			{
				Marshal.FreeCoTaskMem(m_ip);
				m_ip = IntPtr.Zero;
			}
		}

		private void bExport_Click(object sender, System.EventArgs e)
		{
			// At least two images are needed, because the first file only creates the stream.
			if(numDownloads > 1)
			{
				if(saveFileDialog1.ShowDialog() == DialogResult.OK)
				{
					FormProgress progressForm = new FormProgress(numDownloads);
					Bitmap bmp;
					AviManager aviManager;
					VideoStream aviStream;
					int j;
					
					// Reads files using the current folder, name and extension, so these must
					// still match the ones used during capture.
					bmp = (Bitmap)Bitmap.FromFile(Path.Combine(folderBrowserDialog1.SelectedPath, tbFileName.Text+"00000."+tbFileExt.Text));
					aviManager = new AviManager(saveFileDialog1.FileName, false);

					progressForm.Show();
					progressForm.update(1);
					
					// The first frame sets the stream's size and format. The rate comes from
					// udFPS, 5 to 60 in steps of 5; for example, 120 images at 5 fps make a
					// 24-second video.
					aviStream = aviManager.AddVideoStream(true, (double)udFPS.Value, bmp); 

					int i = 1;
					// i and j advance together, and i names the file. With numDownloads 4, frames
					// 00001 to 00003 are appended after 00000.
					for(j=i; j<numDownloads; j++)	//at first there is no need to add the first frame, because its stream has alredy been added :)
					{
						progressForm.update(i);
						progressForm.Update();
						bmp= (Bitmap)Bitmap.FromFile(Path.Combine(folderBrowserDialog1.SelectedPath, tbFileName.Text+i.ToString("00000")+"."+tbFileExt.Text));
						aviStream.AddFrame(bmp);
						bmp.Dispose();
						i++;
					}
					progressForm.Close();
					aviManager.Close();
				}
			}
			else
			{
				MessageBox.Show("Nothing to be done.","Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void bAbout_Click(object sender, System.EventArgs e)
		{
			FormAbout FormAbout = new FormAbout();
			FormAbout.Show();
		}

		private void bPath_Click_1(object sender, System.EventArgs e)
		{
			if(folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				lPath.Text = folderBrowserDialog1.SelectedPath;
			}
		}

		private void tbURL_DragEnter(object sender, DragEventArgs e)
		{
			// Only text drops are accepted.
			if (e.Data.GetDataPresent(DataFormats.StringFormat)) {e.Effect = DragDropEffects.Copy;}
		}

		private void tbURL_DragDrop(object sender, DragEventArgs e)
		{
			tbURL.Text = (string)e.Data.GetData(DataFormats.StringFormat);
		}

		/// <summary>
		/// Accessors for windows that receive this form, such as FormPreview, which is constructed
		/// with it.
		/// </summary>
		public int getNumDwnl()
		{return this.numDownloads;}

		public int getX1()
		{return x1;}
		public void setX1(int x)
		{x1=x;}

		public int getY1()
		{return y1;}
		public void setY1(int y)
		{y1=y;}

		public string getStrText1()
		{return strText1;}
		public void setStrText1(string newText1)
		{strText1 = newText1;}

		public void setFont1(Font newFont1)
		{fntText1 = newFont1;}

		public void setPrevX(int value)
		{prevX = value;}
		public void setPrevY(int value)
		{prevY = value;}

		public void setText1bgColor(Brush _brush)
		{text1bgColor = _brush;}

		public void setText1brush(Brush _brush)
		{text1brush = _brush;}

		public void setWinTextLeft(int _left)
		{winTextLeft = _left;}

		public void setWinTextTop(int _top)
		{winTextTop = _top;}
		public int getWinTextLeft()
		{return winTextLeft;}
		public int getWinTextTop()
		{return winTextTop;}




		#region configuration file
		private void loadConfig()
		{
			// Runs only when app.config exists in the working directory. It writes the current URL
			// under the CountryLoc key and reads urlHistory1 into the first history slot; any
			// error is ignored.
			if(File.Exists("app.config"))
			{
				try
				{
					Config cfg = new Config();
					cfg.cfgFile = "app.config";
					cfg.SetValue("//appSettings//add[@key='CountryLoc']", tbURL.Text);
					urlHistory[0] = cfg.GetValue("//appSettings//add[@key='urlHistory1']");
				}
				catch(Exception)
				{}
			}
		}

		private void FormMain_Leave(object sender, EventArgs e)
		{
			// Stores the current URL under urlHistory1, the key that loadConfig reads back.
			Config cfg = new Config();
			cfg.cfgFile = "app.config";
			cfg.SetValue("//appSettings//add[@key='urlHistory1']", tbURL.Text);
		}
		#endregion
	}
}
