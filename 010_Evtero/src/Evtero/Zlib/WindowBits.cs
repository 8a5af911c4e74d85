namespace Evtero.Zlib
{
	/// <summary>
	/// The wrapping of deflated data as zlib's windowBits tells it (deflateInit2, InflateStream): raw deflate (-15), a zlib
	/// stream with its header and Adler-32 (15), or gzip (16 + 15).
	/// </summary>
	public enum WindowBits
	{
		RAW = -15,
		ZLIB = 15,
		GZIP = 31,
	}
}
