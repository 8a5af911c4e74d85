/*
 * Counts consecutive reconnects; the flow stays active while the count is below the maximum and
 * the flow is enabled.
 */
namespace SYDENOR.Common
{
	public class ConnectionLostErrorHandler
	{
		public int ReconnectsInRow
		{
			get;
			private set;
		}

		int _maxReconnectsCount;
		bool _isFlowEnabled;

		public void Init(bool isFlowEnabled, int maxReconnectsCount)
		{
			_isFlowEnabled = isFlowEnabled;
			_maxReconnectsCount = maxReconnectsCount;
		}

		public void Reset()
		{
			ReconnectsInRow = 0;
		}

		public bool IsReconnectFlowActive()
		{
			// With a maximum of 3, counts 0 to 2 are active; before Init the maximum is 0, so the
			// flow is never active.
			return ReconnectsInRow < _maxReconnectsCount && _isFlowEnabled;
		}

		public void IncreaseReconnects()
		{
			ReconnectsInRow++;
		}
	}
}
