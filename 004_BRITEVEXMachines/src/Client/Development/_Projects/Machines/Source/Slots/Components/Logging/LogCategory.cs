/*
 * Log categories as an Int64 flags enum; every member is a distinct power of two, so categories
 * combine into one mask with bitwise OR.
 */
using System;

namespace BRITEVEX.Shared.Logging
{
	[Flags]
	public enum LogCategory : Int64
	{
		None = 1,

		Network = 2,

		Feature = 4,
		UiEngine = 8,
		Application = 16,
		Core = 32,
		ThirdParty = 64,
		Machine = 128,
		Payments = 256,
		Performance = 512,
		Resources = 1024,
		Dispose = 2048,
		Social = 4096,
		Event = 8192,



		Api = 16384,
		Create = 32768,
		Read = 65536,
		Update = 131072,
		Delete = 262144,
		Add = 524288,

		Init = 1048576
	}
}
