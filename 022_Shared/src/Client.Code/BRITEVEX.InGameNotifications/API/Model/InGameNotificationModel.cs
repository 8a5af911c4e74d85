/*
 * Describes one in-game notification: title, asset tag, icon, type, an async view factory and one
 * slot of typed extra data. AsDemand and AsDemandAsync wrap this same model in a demand that
 * either completes at once or waits for SetResult.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.InGameNotifications.API.Contracts.View;

namespace BRITEVEX.InGameNotifications.API.Model
{
	public class InGameNotificationModel
	{
		public static InGameNotificationModel Empty = new InGameNotificationModel();

		public string Title;
		public string AssetTag = string.Empty;
		public int ValueInTitle;

		public ContainerNode IconNode;
		public InGameNotificationType Type;
		public Func<IUIFactory, CancellationToken, Task<IInGameNotificationView>> ViewFactory;

		private InGameNotificationAdditionalDataBase _additionalData;
		/// <summary>
		/// Returns null when no data is stored or the stored data is another type, because as
		/// yields null on a mismatch.
		/// </summary>
		public T GetAdditionalData<T>() where T : InGameNotificationAdditionalDataBase => _additionalData as T;

		/// <summary>
		/// Replaces any earlier data, whatever its type.
		/// </summary>
		public void SetAdditionalData<T>(T data) where T : InGameNotificationAdditionalDataBase
		{
			_additionalData = data;
		}

		public InGameNotificationDemand AsDemand()
		{
			return new InGameNotificationDemand { Model = this };
		}

		public InGameNotificationDemand AsDemandAsync()
		{
			return new InGameNotificationDemandAsync { Model = this };
		}
	}
}
