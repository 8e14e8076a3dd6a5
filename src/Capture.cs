using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DirectShowLib;

namespace PerioS
{
	// opens a video input device in a DirectShow graph: device -> sample grabber (RGB24, buffering samples) -> renderer
	public class Capture : IDisposable
	{
		IGraphBuilder graph;
		ISampleGrabber grabber;
		object source;
		ICaptureGraphBuilder2 builder;
		object config;
		public int Width;
		public int Height;
		public int Stride;

		public Capture(int iDeviceNum, int iWidth, int iHeight, short iBPP, Control hControl)
		{
			// iDeviceNum indexes the list of video input devices; a number past its end throws
			// before any graph is built.
			DsDevice dev = DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice)[iDeviceNum];
			Guid id = typeof(IBaseFilter).GUID;
			dev.Mon.BindToObject(null, null, ref id, out source);

			graph = (IGraphBuilder)new FilterGraph();
			DsError.ThrowExceptionForHR(graph.AddFilter((IBaseFilter)source, dev.Name));

			grabber = (ISampleGrabber)new SampleGrabber();
			AMMediaType media = new AMMediaType();
			media.majorType = MediaType.Video;
			// The grabber accepts only RGB24 video, so the buffer that Click returns is always in
			// that format.
			media.subType = MediaSubType.RGB24;
			media.formatType = FormatType.VideoInfo;
			DsError.ThrowExceptionForHR(grabber.SetMediaType(media));
			DsUtils.FreeAMMediaType(media);
			// Without sample buffering, GetCurrentBuffer in Click has no frame to copy.
			DsError.ThrowExceptionForHR(grabber.SetBufferSamples(true));
			DsError.ThrowExceptionForHR(graph.AddFilter((IBaseFilter)grabber, "Grabber"));

			builder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
			DsError.ThrowExceptionForHR(builder.SetFiltergraph(graph));

			// ask the device for the size and depth
			DsError.ThrowExceptionForHR(builder.FindInterface(PinCategory.Capture, MediaType.Video, (IBaseFilter)source, typeof(IAMStreamConfig).GUID, out config));
			DsError.ThrowExceptionForHR(((IAMStreamConfig)config).GetFormat(out media));
			VideoInfoHeader v = (VideoInfoHeader)Marshal.PtrToStructure(media.formatPtr, typeof(VideoInfoHeader));
			// These are only a request. The device may choose another size, which is read back
			// after RenderStream.
			v.BmiHeader.Width = iWidth;
			v.BmiHeader.Height = iHeight;
			v.BmiHeader.BitCount = iBPP;
			Marshal.StructureToPtr(v, media.formatPtr, false);
			// The format is set before RenderStream so that the pins connect with the requested
			// size.
			DsError.ThrowExceptionForHR(((IAMStreamConfig)config).SetFormat(media));
			DsUtils.FreeAMMediaType(media);

			DsError.ThrowExceptionForHR(builder.RenderStream(PinCategory.Capture, MediaType.Video, source, (IBaseFilter)grabber, null));

			// the size the device has really given
			media = new AMMediaType();
			DsError.ThrowExceptionForHR(grabber.GetConnectedMediaType(media));
			v = (VideoInfoHeader)Marshal.PtrToStructure(media.formatPtr, typeof(VideoInfoHeader));
			Width = v.BmiHeader.Width;
			Height = v.BmiHeader.Height;
			// For example, 640 px at 24 bits gives 1920 bytes, already a multiple of 4. A width of
			// 641 gives 1923 + 3 = 1926, and masking yields 1924.
			Stride = (Width * (v.BmiHeader.BitCount / 8) + 3) & ~3;	// DIB rows are DWORD aligned
			DsUtils.FreeAMMediaType(media);

			// the renderer's window lives in the (hidden) control
			IVideoWindow window = (IVideoWindow)graph;
			DsError.ThrowExceptionForHR(window.put_Owner(hControl.Handle));
			DsError.ThrowExceptionForHR(window.put_WindowStyle(WindowStyle.Child | WindowStyle.ClipChildren));

			DsError.ThrowExceptionForHR(((IMediaControl)graph).Run());
		}

		// copies the current frame (RGB24, bottom-up) into memory that the caller frees with Marshal.FreeCoTaskMem
		public IntPtr Click()
		{
			int size = 0;
			// A first call with a zero pointer only returns the buffer size in bytes. The second
			// call fills the block.
			DsError.ThrowExceptionForHR(grabber.GetCurrentBuffer(ref size, IntPtr.Zero));
			// The block belongs to the caller from here on.
			IntPtr ip = Marshal.AllocCoTaskMem(size);
			DsError.ThrowExceptionForHR(grabber.GetCurrentBuffer(ref size, ip));
			return ip;
		}

		public void Dispose()
		{
			// Dispose may run more than once; graph is nulled at the end so later calls do
			// nothing.
			if(graph == null)
				return;
			((IMediaControl)graph).Stop();
			((IVideoWindow)graph).put_Owner(IntPtr.Zero);
			// the device stays open while the graph, its filters or an interface taken from them is held
			foreach(object com in new object[] { config, builder, grabber, source, graph })
				if(Marshal.IsComObject(com))
					Marshal.ReleaseComObject(com);
			graph = null;
		}
	}
}
