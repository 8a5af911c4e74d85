/*
 * Single shared instance with a private constructor; reading its Event throws
 * NotSupportedException, so callers must not ask it for an event.
 */
using System;

namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
	/// <summary>
	/// Singleton
	/// </summary>
	public class SharingThroughSendingGifts : SharingBase
	{
		private SharingThroughSendingGifts()
		{
		}

		public static readonly SharingThroughSendingGifts Instance = new SharingThroughSendingGifts();

		public override SharingEvent Event
		{
			get { throw new NotSupportedException();}
		}
	}
}
