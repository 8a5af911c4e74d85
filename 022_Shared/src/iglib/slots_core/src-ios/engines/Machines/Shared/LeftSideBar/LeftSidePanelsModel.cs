using System;
using System.Collections.Generic;
using System.Linq;
using SYDENOR.Common.Utils;

namespace BRITEVEX.LeftSideBar
{
	/// <summary> Model of left sidePanelController's buttons </summary>
	public class LeftSidePanelsModel : IDisposable
	{
		protected readonly List<ILeftSidePanel> PanelsList = new List<ILeftSidePanel>();
		protected readonly object LockObject = new object();

		/// <summary> Adds and shows a button on the left panel</summary>
		public virtual void Add(ILeftSidePanel panel)
		{
			lock (LockObject)
			{
				PanelsList.Add(panel);
				// Share between buttons
				foreach (var item in PanelsList)
				{
					PanelsList.Each(p => p.ShowButton(item.PanelType));
				}
			}
		}

		/// <summary>
		/// Runs the handler for every registered panel.
		/// </summary>
		public void ProcessItems(Action<ILeftSidePanel> handler)
		{
			lock (LockObject)
			{
				PanelsList.Each(handler);
			}
		}

		/// <summary> returns a panel by its type. </summary>
		public bool TryGet(LeftPanelType panelType, out ILeftSidePanel result)
		{
			lock (LockObject)
			{
				var panel = PanelsList.FirstOrDefault(p => p.PanelType == panelType);
				result = panel ?? null;
				return panel != null;
			}
		}

		public void Dispose()
		{
			lock (LockObject)
			{
				PanelsList.Clear();
			}
		}
	}
}
