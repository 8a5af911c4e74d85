/*
 * Declares creation of a WebImageNode from a URL, either standalone or attached to a given
 * ContainerNode, and removal of such a node from its container.
 */
using Evtero.Scene.V3;
using SYDENOR.Common.UI.Controls.V3;

namespace BRITEVEX.SlotoCardsV2.Common.View.Factory
{
	public interface IWebImageNodeFactory
	{
		WebImageNode Create(string url);
		WebImageNode CreateAndAttach(ContainerNode containerNode, string url);
		void Remove(ContainerNode containerNode, WebImageNode imageNode);
	}
}
