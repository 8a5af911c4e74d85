/*
 * Result of a video popup: either the shared Close instance for a normal close, or an instance
 * carrying the playback exception, for which IsHasErrors is true.
 */
using System;

namespace BRITEVEX.Shared.FeatureInfoVideo
{
	public class FeatureInfoVideoPopupResult
	{
		public static readonly FeatureInfoVideoPopupResult Close = new FeatureInfoVideoPopupResult();
		public readonly Exception Exception;

		private FeatureInfoVideoPopupResult()
		{
		}

		public FeatureInfoVideoPopupResult(Exception ex)
		{
			Exception = ex;
		}

		public bool IsHasErrors
		{
			get { return Exception != null; }
		}
	}
}
