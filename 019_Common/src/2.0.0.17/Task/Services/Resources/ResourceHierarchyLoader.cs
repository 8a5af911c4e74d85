/*
 * Holds a loaded content manager hierarchy as a name-to-manager map plus its root. Disposal
 * detaches the root from its parent, disposes it, then runs the optional callback.
 */
using System;
using System.Collections.Generic;

using Evtero.Content;

namespace SYDENOR.Common.Resources
{
	public class ResourceHierarchyHolder : IDisposable
	{
		private readonly Action _onDispose;

		public readonly Dictionary<string, IHierarchicContentManager> Map;
		public readonly IHierarchicContentManager Root;

		public ResourceHierarchyHolder(Dictionary<string, IHierarchicContentManager> map, IHierarchicContentManager root, Action onDispose)
		{
			_onDispose = onDispose;

			Map = map;
			Root = root;
		}

		public void Dispose()
		{
			Root.Parent = null;

			Root.Dispose();

			if (_onDispose != null)
			{
				_onDispose();
			}
		}
	}
}
