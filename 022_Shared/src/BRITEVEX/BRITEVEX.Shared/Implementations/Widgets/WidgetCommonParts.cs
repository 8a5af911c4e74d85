/*
 * Provides shared widget pieces: a request carrying the view context, registrator, widget types,
 * flow and machine id, and a model base with type, click action and an active flag. It also
 * provides a generic scroll-item view that stores its model and redraws on SetData. Views raise
 * clicks and focus requests through public delegate fields that start as no-ops, so they can be
 * invoked before anything subscribes.
 */
using System;
using System.Threading.Tasks;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using SYDENOR.Common.UI.ModelView.V3;
using SM.Scene.Common;
using SM.Segmentation.API;

namespace BRITEVEX.Widgets.API
{
	public class GetWidgetRequest
	{
		public readonly IWidgetRegistrator WidgetRegistrator;
		public readonly IViewContext ViewContext;
		public readonly WidgetType[] WidgetTypes;
		public readonly WidgetFlow WidgetFlow;
		public readonly int MachineId;

		public GetWidgetRequest(IViewContext viewContext, IWidgetRegistrator widgetRegistrator, WidgetType[] widgetTypes, WidgetFlow widgetFlow, int machineId)
		{
			ViewContext = viewContext;
			WidgetRegistrator = widgetRegistrator;
			WidgetFlow = widgetFlow;
			WidgetTypes = widgetTypes;
			MachineId = machineId;
		}
	}

	public class WidgetModelBase
	{
		public bool IsActive { get; protected set; }
		public readonly WidgetType Type;
		public readonly WidgetClickActionType ClickActionType;

		public WidgetModelBase(WidgetType widgetType, WidgetClickActionType clickActionType)
		{
			Type = widgetType;
			ClickActionType = clickActionType;
		}

		/// <summary>
		/// Lets outside code change IsActive, whose setter is otherwise open only to derived
		/// models.
		/// </summary>
		public void SetActivity(bool isActive)
		{
			IsActive = isActive;
		}
	}

	public class WidgetViewBase<T> : ScrollItemNode, IDataView<T> where T : WidgetModelBase
	{
		protected T Model;

		public Action WidgetClicked = () => { };
		public Action<Func<Task>, GameFeature> WidgetAskForFocus = (a, b) => { };
		public Action<Func<Task>, GameFeature> WidgetAskForPermanentFocus = (a, b) => { };

		public WidgetViewBase(ContainerNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
		{
		}

		/// <summary>
		/// UpdateView runs after Model is assigned, so overrides can read the new model.
		/// </summary>
		public void SetData(T model, int tag)
		{
			Model = model;
			UpdateView();
		}

		public virtual void WidgetReadyForFocusing() {}

		protected virtual void UpdateView(){}
	}
}
