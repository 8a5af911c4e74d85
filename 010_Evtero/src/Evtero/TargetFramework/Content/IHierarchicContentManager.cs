/*
 * Makes a content manager a node in a tree, with a settable Parent, a read-only Children view, and
 * calls to add or remove a child; it is also disposable.
 */
using System;
using System.Collections.ObjectModel;

namespace Evtero.Content {
	public interface IHierarchicContentManager: IContentManager, IDisposable {
		IHierarchicContentManager Parent {get; set;}
		ReadOnlyCollection<IContentManager> Children {get;}
		void AddChild(IHierarchicContentManager manager);
		void RemoveChild(IHierarchicContentManager manager);
	}
}
