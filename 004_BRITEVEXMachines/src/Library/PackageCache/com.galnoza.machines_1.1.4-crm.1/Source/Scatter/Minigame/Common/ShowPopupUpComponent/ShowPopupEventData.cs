/*
 * Event info that carries popup settings as a string-keyed map of values of any type.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Common {
	public class ShowPopupEventData : IShowPopupEventInfo {
		public Dictionary<string, object> PopupData { get; set; }
	}
}
