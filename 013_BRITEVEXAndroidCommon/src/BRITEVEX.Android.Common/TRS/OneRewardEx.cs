/*
 * Subclasses the SDK's OneReward to expose its dispatched events as plain .NET events.
 * DispatchEvent routes each event by its type string to the matching delegate and then passes it
 * on to the base implementation, so base handling still runs. Event types other than the four
 * listed reach only the base. The events are declared with new, hiding base members of the same
 * names, and each backing delegate starts as a no-op, so dispatch needs no null check.
 */
using System;
using Com.Cie;
using Com.Cie.Events;
using Com.Cie.One.Reward;

namespace BRITEVEX.Android.Common.TRS
{
	public class OneRewardEx : OneReward
	{
		private Action<Event> _dataReceived = data => { };
		public new event Action<Event> DataReceived
		{
			add => _dataReceived += value;
			remove => _dataReceived -= value;
		}

		private Action<Event> _errorOccured = error => { };
		public new event Action<Event> ErrorOccured
		{
			add => _errorOccured += value;
			remove => _errorOccured -= value;
		}

		private Action<Event> _popupDataReceived = data => { };
		public new event Action<Event> PopupDataReceived
		{
			add => _popupDataReceived += value;
			remove => _popupDataReceived -= value;
		}

		private Action<Event> _statusChanged = e => { };
		public new event Action<Event> StatusChanged
		{
			add => _statusChanged += value;
			remove => _statusChanged -= value;
		}

		public override void DispatchEvent(Event e)
		{
			switch(e.Type)
			{
				case "OneRewardEvent.received":
					_dataReceived(e);
					break;
				case "OneRewardEvent.error":
					_errorOccured(e);
					break;
				case "OneRewardEvent.statusChange":
					_statusChanged(e);
					break;
				case "OneRewardPopupEvent.dataReceived":
					_popupDataReceived(e);
					break;
			}

			base.DispatchEvent(e);
		}
	}
}
