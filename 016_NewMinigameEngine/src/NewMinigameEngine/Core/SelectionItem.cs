/*
 * Wraps one scene object as a selectable item, passing state changes to the StateHelpers
 * extensions and amount updates to the TextHelpers ones.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;

using NewMinigameEngine.Helpers;

using System.Threading.Tasks;

namespace NewMinigameEngine.Core
{
	public class SelectionItem
	{
		public readonly SceneObject Item;

		public SelectionItem(SceneObject item)
		{
			Item = item;
		}

		public void ChangeState(string eventId)
		{
			Item.ToState(eventId);
		}

		public Task ChangeStateAsync(string eventId)
		{
			return Item.ToStateAsync(eventId);
		}

		public void SetAmount(long amount)
		{
			Item.ChangeText(amount);
		}

		/// <summary>
		/// Writes the formatted amount only into text children with this id, while the overload
		/// above fills every text child.
		/// </summary>
		public void SetAmount(long amount, FastString textId)
		{
			Item.ChangeText(textId, amount.ToCommaSeparatedString());
		}
	}
}
