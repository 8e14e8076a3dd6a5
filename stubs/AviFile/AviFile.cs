// Replacement for the AviFile library (a wrapper over Windows' AVI functions), which these machines
// lack. It holds only what PerioS calls, and writes a RIFF AVI file itself: one Motion-JPEG video
// stream at the given frame rate, one JPEG frame per image, and an index.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace AviFile
{
	public class AviManager
	{
		string fileName;
		VideoStream stream;

		public AviManager(string fileName, bool open)
		{
			this.fileName = fileName;
		}

		public VideoStream AddVideoStream(bool isCompressed, double frameRate, Bitmap firstFrame)
		{
			stream = new VideoStream(frameRate, firstFrame);
			return stream;
		}

		// writes the file: the headers, the frames ('movi') and the index ('idx1')
		public void Close()
		{
			List<byte[]> frames = stream.frames;
			int moviSize = 4, maxFrame = 0;
			foreach (byte[] f in frames)
			{
				moviSize += 8 + f.Length + (f.Length & 1);
				maxFrame = Math.Max(maxFrame, f.Length);
			}
			int rate = (int)Math.Round(stream.frameRate * 1000);

			using (BinaryWriter w = new BinaryWriter(File.Create(fileName)))
			{
				int hdrlSize = 4 + (8 + 56) + 8 + (4 + (8 + 56) + (8 + 40));
				int idxSize = 16 * frames.Count;
				Fourcc(w, "RIFF"); w.Write(4 + (8 + hdrlSize) + (8 + moviSize) + (8 + idxSize)); Fourcc(w, "AVI ");

				Fourcc(w, "LIST"); w.Write(hdrlSize); Fourcc(w, "hdrl");
				Fourcc(w, "avih"); w.Write(56);
				w.Write((int)Math.Round(1000000 / stream.frameRate));	// microseconds per frame
				w.Write((int)(maxFrame * stream.frameRate));			// max bytes per second
				w.Write(0);						// padding granularity
				w.Write(0x10);					// AVIF_HASINDEX
				w.Write(frames.Count);
				w.Write(0);						// initial frames
				w.Write(1);						// streams
				w.Write(maxFrame);				// suggested buffer size
				w.Write(stream.width);
				w.Write(stream.height);
				w.Write(new byte[16]);			// reserved

				Fourcc(w, "LIST"); w.Write(4 + (8 + 56) + (8 + 40)); Fourcc(w, "strl");
				Fourcc(w, "strh"); w.Write(56);
				Fourcc(w, "vids"); Fourcc(w, "MJPG");
				w.Write(0);						// flags
				w.Write((short)0); w.Write((short)0);	// priority, language
				w.Write(0);						// initial frames
				w.Write(1000); w.Write(rate);	// scale, rate: rate / scale = frames per second
				w.Write(0);						// start
				w.Write(frames.Count);			// length
				w.Write(maxFrame);				// suggested buffer size
				w.Write(-1);					// quality
				w.Write(0);						// sample size
				w.Write((short)0); w.Write((short)0); w.Write((short)stream.width); w.Write((short)stream.height);
				Fourcc(w, "strf"); w.Write(40);	// BITMAPINFOHEADER
				w.Write(40);
				w.Write(stream.width);
				w.Write(stream.height);
				w.Write((short)1);				// planes
				w.Write((short)24);				// bits per pixel
				Fourcc(w, "MJPG");
				w.Write(stream.width * stream.height * 3);
				w.Write(new byte[16]);

				Fourcc(w, "LIST"); w.Write(moviSize); Fourcc(w, "movi");
				foreach (byte[] f in frames)
				{
					Fourcc(w, "00dc"); w.Write(f.Length); w.Write(f);
					if ((f.Length & 1) == 1)
						w.Write((byte)0);
				}

				Fourcc(w, "idx1"); w.Write(idxSize);
				int offset = 4;					// from the 'movi' mark
				foreach (byte[] f in frames)
				{
					Fourcc(w, "00dc");
					w.Write(0x10);				// AVIIF_KEYFRAME
					w.Write(offset);
					w.Write(f.Length);
					offset += 8 + f.Length + (f.Length & 1);
				}
			}
		}

		static void Fourcc(BinaryWriter w, string code)
		{
			w.Write(Encoding.ASCII.GetBytes(code));
		}
	}

	public class VideoStream
	{
		internal double frameRate;
		internal int width, height;
		internal List<byte[]> frames = new List<byte[]>();

		internal VideoStream(double frameRate, Bitmap firstFrame)
		{
			this.frameRate = frameRate;
			width = firstFrame.Width;
			height = firstFrame.Height;
			AddFrame(firstFrame);
		}

		public void AddFrame(Bitmap bmp)
		{
			using (MemoryStream jpeg = new MemoryStream())
			{
				bmp.Save(jpeg, ImageFormat.Jpeg);
				frames.Add(jpeg.ToArray());
			}
		}
	}
}
