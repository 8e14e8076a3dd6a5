// Stand-in for the two servers that PerioS talks to and these machines can't reach: an IP camera
// and the PerioS update server. A small web server on 127.0.0.1 only, that takes a request with the
// whole URL (as a proxy gets it) or with the path alone:
//   /axis-cgi/jpg/image.cgi[?resolution=WxH]  a JPEG frame (640x480 unless asked), drawn here with
//                                             the time and a frame number, so that each one differs
//   /update.php?version=NNN                   "1" when NNN is older than the latest version, else "0"
// Usage: mono WebServer.exe PORT LATEST   (e.g. mono WebServer.exe 8080 041)
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

namespace Stubs
{
	public class WebServer
	{
		TcpListener listener;
		int latest;
		int frame;

		public WebServer(int port, int latestVersion)
		{
			latest = latestVersion;
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
		}

		public int Port
		{
			get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
		}

		static void Main(string[] args)
		{
			WebServer server = new WebServer(int.Parse(args[0]), int.Parse(args[1]));
			Console.WriteLine("PerioS web stand-in on http://127.0.0.1:" + server.Port + "/");
			server.Serve();
		}

		public void Serve()
		{
			while (true)
			{
				using (TcpClient client = listener.AcceptTcpClient())
				{
					try
					{
						Answer(client.GetStream());
					}
					catch (IOException)
					{
					}
				}
			}
		}

		void Answer(NetworkStream net)
		{
			StreamReader reader = new StreamReader(net, Encoding.ASCII);
			string[] request = reader.ReadLine().Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine()))
			{
			}
			string target = request[1];
			if (target.StartsWith("http://"))
				target = new Uri(target).PathAndQuery;
			string[] parts = target.Split(new char[] { '?' }, 2);
			NameValueCollection query = HttpUtility.ParseQueryString(parts.Length > 1 ? parts[1] : "");

			string status = "200 OK", type;
			byte[] body;
			if (parts[0] == "/update.php")
			{
				type = "text/plain";
				body = Encoding.ASCII.GetBytes(int.Parse(query["version"]) < latest ? "1" : "0");
			}
			else if (parts[0] == "/axis-cgi/jpg/image.cgi")
			{
				type = "image/jpeg";
				string[] size = (query["resolution"] ?? "640x480").Split('x');
				body = Frame(int.Parse(size[0]), int.Parse(size[1]));
			}
			else
			{
				status = "404 Not Found";
				type = "text/plain";
				body = Encoding.ASCII.GetBytes("not found");
			}
			byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
			net.Write(head, 0, head.Length);
			net.Write(body, 0, body.Length);
		}

		byte[] Frame(int width, int height)
		{
			frame++;
			using (Bitmap bmp = new Bitmap(width, height))
			using (Graphics g = Graphics.FromImage(bmp))
			using (Font font = new Font(FontFamily.GenericSansSerif, height / 10, FontStyle.Bold, GraphicsUnit.Pixel))
			using (MemoryStream jpeg = new MemoryStream())
			{
				g.Clear(Color.FromArgb(30, 90, 50));
				g.DrawString(DateTime.Now.ToString("HH:mm:ss"), font, Brushes.White, 10, height / 8);
				g.DrawString("frame " + frame, font, Brushes.Yellow, 10, height / 2);
				bmp.Save(jpeg, ImageFormat.Jpeg);
				return jpeg.ToArray();
			}
		}
	}
}
