namespace Evtero.Zlib
{
	/// <summary>zlib's compression levels: 0 stores, 1 is the fastest, 9 the smallest (EventSender deflates at 5).</summary>
	public enum CompressionLevel
	{
		Level0 = 0,
		Level1 = 1,
		Level2 = 2,
		Level3 = 3,
		Level4 = 4,
		Level5 = 5,
		Level6 = 6,
		Level7 = 7,
		Level8 = 8,
		Level9 = 9,
	}
}
