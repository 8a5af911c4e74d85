/*
 * Bit-flag log categories stored in a long so they can be combined; each member occupies its own
 * bit.
 */
namespace BRITEVEX.Shared.Logging
{
	[System.FlagsAttribute]
	public enum LogCategory : long
	{
		/// <summary>
		/// None is bit 0 (value 1), not zero, so it acts as a real flag rather than an empty set.
		/// For example, Network | Core is 2 | 32 = 34.
		/// </summary>
		None = 0x1,
		Network = 0x1 << 1,
		Feature = 0x1 << 2,
		UiEngine = 0x1 << 3,
		Application = 0x1 << 4,
		Core = 0x1 << 5,
		ThirdParty = 0x1 << 6,
		Machine = 0x1 << 7,
		Payments = 0x1 << 8,
		Performance = 0x1 << 9,
		Resources = 0x1 << 10,
		Dispose = 0x1 << 11,
		Social = 0x1 << 12,
		Event = 0x1 << 13,
		Api = 0x1 << 14,
		Create = 0x1 << 15,
		Read = 0x1 << 16,
		Update = 0x1 << 17,
		Delete = 0x1 << 18,
		Add = 0x1 << 19,
		Init = 0x1 << 20,
	}
}
