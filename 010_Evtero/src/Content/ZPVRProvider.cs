/*
 * Recognizes a stream whose first four bytes match the ZPVR signature and decodes the rest as a
 * PVR image. isCompatible compares the signature bytes, and CreateImage skips them and inflates
 * the remainder into PVRImage.
 */
using System.IO;
using Evtero.Graphics;
using System.Text;
using Evtero.Zlib;
using Evtero.Images;

namespace Evtero.Content
{
	public static class ZPVRProvider
	{
		private static byte[] signature = Encoding.UTF8.GetBytes ("ZPVR");

		public static bool isCompatible (Stream st)
		{
			bool isComp = true;
			byte[] data = new byte[4];
			st.Read (data, 0, 4);
			
			for (int i = 0; i < 4; i++) {
				if (signature [i] != data [i]) {
					isComp = false;
					break;
				}
			}

			return isComp;
		}

		public static Image CreateImage (Stream st, ImageOption option, PVRConversionFlags flags)
		{
			Image image = null;
			// This is an absolute seek to offset 4, so the stream must be seekable and the
			// signature must sit at position 0, whether or not isCompatible ran first.
			st.Seek (4, SeekOrigin.Begin);
			
			using (var ws = new InflateStream(st, 15))
			{
				image = PVRImage.CreateImage (ws, option, flags);
			}

			return image;
		}
	}
}
