/*
 * Keeps one static ISyncStorage; Provider returns null until Initialize runs, and each later
 * Initialize replaces it.
 */
namespace SyncPclStorage
{
	public static class SyncStorage
	{
		private static ISyncStorage _provider;
		
		public static void Initialize (ISyncStorage provider)
		{
			_provider = provider;
		}

		public static ISyncStorage Provider {
			get {
				return _provider;
			}
		}

	}
}
