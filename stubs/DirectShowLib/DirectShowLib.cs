// Stand-in for the DirectShowLib library (DirectShow for .NET) and for one webcam, on machines
// that have neither DirectShow nor a camera. It holds only the types and members that PerioS calls.
// The device list holds one device, "PerioS test camera"; a graph built on it gives frames of the
// size that was asked, RGB24, bottom-up as a DIB, drawn here with a running frame number.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace DirectShowLib
{
	public static class FilterCategory
	{
		/// <summary>
		/// Unlike DirectShowLib, whose category, media type and format GUIDs are fixed values, each
		/// GUID in this stub is made new by Guid.NewGuid() on every run, so it matches only this
		/// stub's own fields.
		/// </summary>
		public static readonly Guid VideoInputDevice = Guid.NewGuid();
	}

	public static class PinCategory
	{
		public static readonly Guid Capture = Guid.NewGuid();
	}

	public static class MediaType
	{
		public static readonly Guid Video = Guid.NewGuid();
	}

	public static class MediaSubType
	{
		public static readonly Guid RGB24 = Guid.NewGuid();
	}

	public static class FormatType
	{
		public static readonly Guid VideoInfo = Guid.NewGuid();
	}

	[Flags]
	public enum WindowStyle
	{
		ClipChildren = 0x02000000,
		Child = 0x40000000
	}

	public class AMMediaType
	{
		public Guid majorType;
		public Guid subType;
		public Guid formatType;
		public int formatSize;
		public IntPtr formatPtr;
	}

	public struct BitmapInfoHeader
	{
		public int Width;
		public int Height;
		public short BitCount;
	}

	[StructLayout(LayoutKind.Sequential)]
	public class VideoInfoHeader
	{
		/// <summary>
		/// In DirectShowLib this class also holds the source and target rectangles, bit rates and
		/// frame time ahead of the header, and the header has more fields, so formatSize here is
		/// smaller than the real structure's size.
		/// </summary>
		public BitmapInfoHeader BmiHeader;

		internal static AMMediaType NewMediaType(int width, int height)
		{
			VideoInfoHeader v = new VideoInfoHeader();
			v.BmiHeader.Width = width;
			v.BmiHeader.Height = height;
			v.BmiHeader.BitCount = 24;
			AMMediaType media = new AMMediaType();
			media.majorType = MediaType.Video;
			media.subType = MediaSubType.RGB24;
			media.formatType = FormatType.VideoInfo;
			media.formatSize = Marshal.SizeOf(typeof(VideoInfoHeader));
			media.formatPtr = Marshal.AllocCoTaskMem(media.formatSize);
			Marshal.StructureToPtr(v, media.formatPtr, false);
			return media;
		}
	}

	public static class DsError
	{
		internal const int E_NOINTERFACE = unchecked((int)0x80004002);
		internal const int E_INVALIDARG = unchecked((int)0x80070057);
		internal const int VFW_E_WRONG_STATE = unchecked((int)0x80040227);
		internal const int VFW_E_TYPE_NOT_ACCEPTED = unchecked((int)0x8004022A);

		public static void ThrowExceptionForHR(int hr)
		{
			if (hr < 0)
				throw new COMException("DirectShow error 0x" + hr.ToString("X8"), hr);
		}
	}

	public static class DsUtils
	{
		public static void FreeAMMediaType(AMMediaType mediaType)
		{
			if (mediaType.formatPtr != IntPtr.Zero)
				Marshal.FreeCoTaskMem(mediaType.formatPtr);
			mediaType.formatPtr = IntPtr.Zero;
			mediaType.formatSize = 0;
		}
	}

	public interface IBaseFilter
	{
	}

	public interface IGraphBuilder
	{
		int AddFilter(IBaseFilter pFilter, string pName);
	}

	public interface IMediaControl
	{
		int Run();
		int Stop();
	}

	public interface IVideoWindow
	{
		int put_Owner(IntPtr hwnd);
		int put_WindowStyle(WindowStyle windowStyle);
	}

	public interface IAMStreamConfig
	{
		int GetFormat(out AMMediaType pmt);
		int SetFormat(AMMediaType pmt);
	}

	public interface ISampleGrabber
	{
		int SetMediaType(AMMediaType pmt);
		int SetBufferSamples(bool bufferThem);
		int GetConnectedMediaType(AMMediaType pmt);
		int GetCurrentBuffer(ref int pBufferSize, IntPtr pBuffer);
	}

	public interface ICaptureGraphBuilder2
	{
		int SetFiltergraph(IGraphBuilder pfg);
		int FindInterface(Guid pCategory, Guid pType, IBaseFilter pbf, Guid riid, out object ppint);
		int RenderStream(Guid pCategory, Guid pType, object pSource, IBaseFilter pfCompressor, IBaseFilter pfRenderer);
	}

	public class DsDevice
	{
		public string Name { get; private set; }
		public Moniker Mon { get; private set; }

		public static DsDevice[] GetDevicesOfCat(Guid filterCategory)
		{
			// The category argument is ignored: any category gives this one device, where
			// DirectShowLib lists the system's devices of that category.
			return new DsDevice[] { new DsDevice { Name = "PerioS test camera", Mon = new Moniker() } };
		}
	}

	// the device's moniker: binding it gives the camera's source filter
	public class Moniker
	{
		public void BindToObject(object pbc, object pmkToLeft, ref Guid riidResult, out object ppvResult)
		{
			// The interface id and bind context are ignored; any request gives a new camera
			// filter.
			ppvResult = new TestCamera();
		}
	}

	// the webcam: a source filter that draws its frames itself
	class TestCamera : IBaseFilter, IAMStreamConfig
	{
		internal int width = 320, height = 240;
		int frame;

		public int GetFormat(out AMMediaType pmt)
		{
			pmt = VideoInfoHeader.NewMediaType(width, height);
			return 0;
		}

		public int SetFormat(AMMediaType pmt)
		{
			VideoInfoHeader v = (VideoInfoHeader)Marshal.PtrToStructure(pmt.formatPtr, typeof(VideoInfoHeader));
			if (v.BmiHeader.Width <= 0 || v.BmiHeader.Height <= 0 || v.BmiHeader.BitCount != 24)
				return DsError.VFW_E_TYPE_NOT_ACCEPTED;
			width = v.BmiHeader.Width;
			height = v.BmiHeader.Height;
			return 0;
		}

		internal int Stride
		{
			get { return (width * 3 + 3) & ~3; }
		}

		// draws the next frame upright, then copies it into the buffer bottom-up
		internal void DrawFrame(IntPtr buffer)
		{
			frame++;
			using (Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb))
			{
				using (Graphics g = Graphics.FromImage(bmp))
				using (Font font = new Font(FontFamily.GenericSansSerif, height / 10, FontStyle.Bold, GraphicsUnit.Pixel))
				{
					g.Clear(Color.FromArgb(40, 60, 90));
					g.FillRectangle(Brushes.White, 0, 0, width, height / 16);
					g.DrawString("PerioS test camera", font, Brushes.White, 10, height / 8);
					g.DrawString("frame " + frame, font, Brushes.Yellow, 10, height / 2);
				}
				BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
				byte[] row = new byte[width * 3];
				for (int y = 0; y < height; y++)
				{
					Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, row.Length);
					Marshal.Copy(row, 0, buffer + (height - 1 - y) * Stride, row.Length);
				}
				bmp.UnlockBits(data);
			}
		}
	}

	public class FilterGraph : IGraphBuilder, IMediaControl, IVideoWindow
	{
		internal bool running;

		public int AddFilter(IBaseFilter pFilter, string pName)
		{
			return pFilter == null ? DsError.E_INVALIDARG : 0;
		}

		public int Run()
		{
			running = true;
			return 0;
		}

		public int Stop()
		{
			running = false;
			return 0;
		}

		// there is no renderer window to place
		public int put_Owner(IntPtr hwnd)
		{
			return 0;
		}

		public int put_WindowStyle(WindowStyle windowStyle)
		{
			return 0;
		}
	}

	public class SampleGrabber : IBaseFilter, ISampleGrabber
	{
		internal Guid subType;
		bool buffering;
		TestCamera source;
		FilterGraph graph;

		public int SetMediaType(AMMediaType pmt)
		{
			subType = pmt.subType;
			return 0;
		}

		public int SetBufferSamples(bool bufferThem)
		{
			buffering = bufferThem;
			return 0;
		}

		internal void Connect(TestCamera camera, FilterGraph filterGraph)
		{
			source = camera;
			graph = filterGraph;
		}

		public int GetConnectedMediaType(AMMediaType pmt)
		{
			if (source == null)
				return DsError.VFW_E_WRONG_STATE;
			AMMediaType connected = VideoInfoHeader.NewMediaType(source.width, source.height);
			pmt.majorType = connected.majorType;
			pmt.subType = connected.subType;
			pmt.formatType = connected.formatType;
			pmt.formatSize = connected.formatSize;
			pmt.formatPtr = connected.formatPtr;
			return 0;
		}

		// with a null buffer it gives the size only; each filled buffer is the camera's next frame
		public int GetCurrentBuffer(ref int pBufferSize, IntPtr pBuffer)
		{
			if (!buffering || source == null || !graph.running)
				return DsError.VFW_E_WRONG_STATE;
			int size = source.Stride * source.height;
			if (pBuffer != IntPtr.Zero)
			{
				if (pBufferSize < size)
					return DsError.E_INVALIDARG;
				source.DrawFrame(pBuffer);
			}
			pBufferSize = size;
			return 0;
		}
	}

	public class CaptureGraphBuilder2 : ICaptureGraphBuilder2
	{
		FilterGraph graph;

		public int SetFiltergraph(IGraphBuilder pfg)
		{
			graph = (FilterGraph)pfg;
			return 0;
		}

		public int FindInterface(Guid pCategory, Guid pType, IBaseFilter pbf, Guid riid, out object ppint)
		{
			// Category, type and interface id are ignored: the stub only casts the filter it is
			// given, where DirectShowLib searches the graph for the interface.
			ppint = pbf as IAMStreamConfig;
			return ppint == null ? DsError.E_NOINTERFACE : 0;
		}

		// connects the camera to the grabber, which takes RGB24 only
		public int RenderStream(Guid pCategory, Guid pType, object pSource, IBaseFilter pfCompressor, IBaseFilter pfRenderer)
		{
			SampleGrabber grabber = (SampleGrabber)pfCompressor;
			if (grabber.subType != MediaSubType.RGB24)
				return DsError.VFW_E_TYPE_NOT_ACCEPTED;
			grabber.Connect((TestCamera)pSource, graph);
			return 0;
		}
	}
}
