/*
 * drives FormMain's private handlers by reflection, with a new form and temp folder for each test
 * and one shared stub web server started once on a free port. The stub is made the default web
 * proxy, so camera URLs and update checks reach it. Parallel runs are off because the tests share
 * the proxy, the saved settings and the working directory. Dispose closes every form a test opened
 * and deletes its folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PerioS.Tests
{
	// drives FormMain through its own handlers, as the user's clicks do, against the stand-ins of stubs/
	public class FormMainTests : IDisposable
	{
		static readonly Stubs.WebServer server;
		/// <summary>
		/// unique per test instance: "N" gives 32 hex digits without dashes.
		/// </summary>
		readonly string folder = Path.Combine(Path.GetTempPath(), "perios-" + Guid.NewGuid().ToString("N"));
		readonly FormMain main;

		static FormMainTests()
		{
			// port 0 lets the system pick a free port, which Port then reads back.
			server = new Stubs.WebServer(0, 40);	// this version is the latest: no update question
			new Thread(server.Serve) { IsBackground = true }.Start();
			WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", server.Port);	// as http_proxy does for the program
		}

		public FormMainTests()
		{
			Directory.CreateDirectory(folder);
			// set before FormMain is built, since the constructor reads it.
			object settings = typeof(FormMain).Assembly.GetType("PerioS.Properties.Settings").GetProperty("Default").GetValue(null);
			settings.GetType().GetProperty("path").SetValue(settings, folder);	// as a saved user.config gives it at start
			main = new FormMain();
			Assert.Equal(folder, Field<FolderBrowserDialog>(main, "folderBrowserDialog1").SelectedPath);	// the pictures go where lPath shows
			// points captures at the stub's 640x480 JPEG endpoint.
			Field<TextBox>(main, "tbURL").Text = CameraUrl;
		}

		public void Dispose()
		{
			// copied to an array first because disposing a form removes it from OpenForms while
			// the loop walks it.
			foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				form.Dispose();
			main.Dispose();
			Directory.Delete(folder, true);
		}

		static string CameraUrl
		{
			get { return "http://127.0.0.1:" + server.Port + "/axis-cgi/jpg/image.cgi?resolution=640x480"; }
		}

		static T Field<T>(object owner, string name)
		{
			// only non-public instance fields; a wrong name gives null and so a
			// NullReferenceException.
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		/// <summary>
		/// unwraps TargetInvocationException so Assert.Throws sees the handler's own exception.
		/// </summary>
		static void Call(object owner, string method, params object[] args)
		{
			try
			{
				owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		void Click(string handler)
		{
			Call(main, handler, main, EventArgs.Empty);
		}

		byte[] Saved(int number)
		{
			// number 7 reads "file00007.jpg"; each saved picture must also decode at 640x480.
			byte[] file = File.ReadAllBytes(Path.Combine(folder, "file" + number.ToString("00000") + ".jpg"));
			using (Image image = Image.FromStream(new MemoryStream(file)))
				Assert.Equal(new Size(640, 480), image.Size);
			return file;
		}

		[Fact]
		public void StartAsksForUpdatesAndPutsTheUrlIntoAppConfig()
		{
			// a port that was just closed refuses connections: a proxy with nothing behind it.
			TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
			closed.Start();
			closed.Stop();
			IWebProxy updateServer = WebRequest.DefaultWebProxy;
			string config = Path.Combine(folder, "app.config");
			string workingFolder = Environment.CurrentDirectory;
			// the second start finds no update server: it goes on without one
			foreach (IWebProxy proxy in new IWebProxy[] { updateServer, new WebProxy("127.0.0.1", ((IPEndPoint)closed.LocalEndpoint).Port) })
			{
				// rewritten each pass so the second pass can't pass on the first pass's value.
				File.WriteAllText(config, "<configuration><appSettings><add key=\"CountryLoc\" value=\"\" /><add key=\"urlHistory1\" value=\"\" /></appSettings></configuration>");
				FormMain start = new FormMain();
				// a relative app.config path then lands on the file written here.
				Environment.CurrentDirectory = folder;
				WebRequest.DefaultWebProxy = proxy;
				try
				{
					start.Show();	// the update check comes first: had it failed, app.config would stay as it is
				}
				finally
				{
					// both are process-wide, so they are put back even when Show throws.
					Environment.CurrentDirectory = workingFolder;
					WebRequest.DefaultWebProxy = updateServer;
				}
				XmlDocument doc = new XmlDocument();
				doc.Load(config);
				// after Show, CountryLoc holds what tbURL shows.
				Assert.Equal(Field<TextBox>(start, "tbURL").Text, doc.SelectSingleNode("//add[@key='CountryLoc']").Attributes["value"].Value);
			}
		}

		[Fact]
		public void UrlCaptureSavesEachDownloadIntoTheFolder()
		{
			Click("bStartStop_Click");	// takes the first picture at once
			// the stub numbers its frames, so these two downloads differ.
			Click("timer1_Tick");
			Click("bStartStop_Click");
			Assert.False(Field<System.Windows.Forms.Timer>(main, "timer1").Enabled);
			Assert.NotEqual(Saved(0), Saved(1));
		}

		[Fact]
		public void GetImageTellsAWrongUrlFromAFailedDownload()
		{
			// not a URL at all; the next one is a URL the stub answers with 404. Throws<Exception>
			// demands that exact type, not a subclass.
			Field<TextBox>(main, "tbURL").Text = "camera here";
			Assert.Equal("Wrong URL", Assert.Throws<Exception>(() => main.getImage()).Message);
			Field<TextBox>(main, "tbURL").Text = "http://127.0.0.1:" + server.Port + "/nothing.jpg";
			Assert.Equal("Can't download image", Assert.Throws<Exception>(() => main.getImage()).Message);
		}

		[Fact]
		public void CameraCaptureSavesUprightFrames()
		{
			Field<RadioButton>(main, "rbCam").Checked = true;
			Click("timer1_Tick");
			Click("timer1_Tick");
			Assert.NotEqual(Saved(0), Saved(1));
			// the test camera draws a white bar over its top 30 rows: upside down it would lie at the bottom, with a wrong stride it would slant
			using (Bitmap frame = new Bitmap(new MemoryStream(Saved(1))))
			{
				foreach (int x in new int[] { 2, 320, 637 })
				{
					// brightness runs from 0 to 1; rows 0 to 29 are the bar, so y = 3 is inside it
					// and y = 40 is below; a slanted bar would miss one of the three columns.
					Assert.True(frame.GetPixel(x, 3).GetBrightness() > 0.9, "white at the top, x = " + x);
					Assert.True(frame.GetPixel(x, 40).GetBrightness() < 0.5, "dark below the bar, x = " + x);
				}
			}
		}

		[Fact]
		public void PreviewKeepsItsPictureWhenTheTextMoves()
		{
			Click("bPreview_Click");
			FormPreview preview = Field<FormPreview>(main, "frmPreview");
			PictureBox picture = Field<PictureBox>(preview, "pictureBox1");
			Assert.Equal(640, picture.Image.Width);
			// the picture must keep its 640 width after the redraw.
			preview.updatePic();	// as FormText's timer does after each move
			Assert.Equal(640, picture.Image.Width);
		}

		[Fact]
		public void OverlayTextIsDrawnWhileThePreviewIsOpen()
		{
			Field<RadioButton>(main, "rbCam").Checked = true;
			// udX1 moves x to 40 below; y stays at 60.
			main.setX1(30);	// where an earlier preview left the text
			main.setY1(60);
			Click("bPreview_Click");
			FormPreview preview = Field<FormPreview>(main, "frmPreview");
			Call(preview, "bText_Click", preview, EventArgs.Empty);
			FormText text = Field<FormText>(preview, "frmText");
			Field<TextBox>(text, "tbText1").Text = "Cam %count% %date% %time%";
			Field<NumericUpDown>(text, "udX1").Value = 40;
			// %count% is 0 before any picture is saved; the time is left out because it changes.
			Assert.StartsWith("Cam 0 " + DateTime.Now.ToString("yyyy-MM-dd") + " ", preview.getLtext1Text());

			Bitmap image = (Bitmap)main.getImage();
			int gold = 0;
			for (int y = 0; y < 480; y++)
				for (int x = 0; x < 640; x++)
					if (image.GetPixel(x, y).ToArgb() == Color.Gold.ToArgb())
					{
						Assert.InRange(x, 40, 400);
						Assert.InRange(y, 60, 90);
						gold++;
					}
			// every gold pixel lies near the text drawn from (40, 60); more than 50 shows the text
			// was really drawn.
			Assert.True(gold > 50, gold + " gold pixels");
		}

		[Fact]
		public void ExportWritesTheSavedImagesIntoAnAvi()
		{
			Field<RadioButton>(main, "rbCam").Checked = true;
			for (int i = 0; i < 3; i++)
				Click("timer1_Tick");
			string avi = Path.Combine(folder, "perios.avi");
			Field<SaveFileDialog>(main, "saveFileDialog1").FileName = avi;
			// bExport_Click blocks in a modal form; this timer still ticks in that form's message
			// loop, presses its AcceptButton and stops after the first one.
			using (System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer())
			{
				answer.Interval = 100;
				answer.Tick += delegate
				{
					Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Modal && form.AcceptButton != null);
					if (dialog != null)
					{
						answer.Stop();
						((Button)dialog.AcceptButton).PerformClick();
					}
				};
				answer.Start();
				Click("bExport_Click");
			}

			byte[] file = File.ReadAllBytes(avi);
			Assert.Equal("RIFF", Encoding.ASCII.GetString(file, 0, 4));
			// offset 32 is past the RIFF, LIST and avih headers (12 + 12 + 8); 1000000 / 5 =
			// 200000. Offset 48 is the frame count, after four ints.
			Assert.Equal(200000, BitConverter.ToInt32(file, 32));	// microseconds a frame: 5 frames/s
			Assert.Equal(3, BitConverter.ToInt32(file, 48));	// frames
			// the first "movi" is the list mark; +8 is the first frame's size and +12 its JPEG
			// data.
			int movi = Encoding.ASCII.GetString(file).IndexOf("movi");
			using (Image first = Image.FromStream(new MemoryStream(file, movi + 12, BitConverter.ToInt32(file, movi + 8))))
				Assert.Equal(new Size(640, 480), first.Size);
		}

		[Fact]
		public void AboutOpensFormAbout()
		{
			Click("bAbout_Click");
			// Single fails unless exactly one FormAbout is open.
			FormAbout about = Application.OpenForms.OfType<FormAbout>().Single();
			Assert.Contains(about.Controls.Cast<Control>(), control => control.Text == "PerioS v0.4.0b");
		}

		[Fact]
		public void UrlDroppedOntoTheUrlBoxBecomesTheSource()
		{
			// "&x=1" makes the dropped text differ from the current URL, so the last assertion
			// proves the drop.
			DragEventArgs drop = new DragEventArgs(new DataObject(DataFormats.StringFormat, CameraUrl + "&x=1"), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
			Call(main, "tbURL_DragEnter", main, drop);
			Assert.Equal(DragDropEffects.Copy, drop.Effect);
			Call(main, "tbURL_DragDrop", main, drop);
			Assert.Equal(CameraUrl + "&x=1", Field<TextBox>(main, "tbURL").Text);
		}
	}
}
