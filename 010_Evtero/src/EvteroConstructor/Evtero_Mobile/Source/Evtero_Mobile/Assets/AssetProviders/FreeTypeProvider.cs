/*
 * Wraps a font as a TTF resource. IsCompatible checks the opening bytes of a stream. The
 * constructor reads the rest of the stream into a byte array and builds one FreeTypeResource from
 * it, which GetTTFResource then returns unchanged.
 */
using System;
using System.IO;
using Evtero.Graphics;
using Evtero.FreeType;

namespace Evtero.Content
{
	public class FreeTypeProvider:ITTFProvider
	{
		private TTFResource res;
		public FreeTypeProvider (Stream st)
		{
			res = new FreeTypeResource (StreamToByteArray (st));
		}

		/// <summary>
		/// Compares the first five bytes read with a fixed pattern. The read advances the stream,
		/// and the constructor copies only from the current position onward.
		/// </summary>
		public static bool IsCompatible(Stream st)
		{
			byte[] ttf = new byte [5]{ 0, 1, 0, 0, 0 };
			byte[] buf = new byte[5];
			st.Read (buf, 0,5);
			bool isCmp = true;
			for (int i = 0; i<ttf.Length && isCmp != false ; i++)
				isCmp = isCmp && ttf[i] == buf[i];
			return isCmp;
		}

		public  TTFResource GetTTFResource ()
		{
			return res;
		}








		private static byte[] StreamToByteArray(Stream st)
		{
			byte[] buf;

			if(!(st is MemoryStream))
			{
				if(st.CanSeek)
				{
					var lengthToRead = st.Length - st.Position;

					buf = new byte[lengthToRead];

					st.Read(buf,0,(int)lengthToRead);
				}else{

					using(MemoryStream ms = new MemoryStream())
					{
						st.CopyTo(ms);
						buf = ms.GetBuffer();
					}
				}
			}else{

				var ms = st as MemoryStream;
				buf = new byte[ms.Length - ms.Position];
				ms.Read(buf, 0, buf.Length);
			}

			return buf;
		}


	}
}
