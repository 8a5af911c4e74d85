/*
 * Lists three window-bits values; under zlib's convention, sign and offset select the stream
 * framing.
 */
namespace Evtero.Zlib
{
	public enum WindowBits
	{
		RAW = -15,
		ZLIB = 15,
		GZIP = 31,
	}
}
