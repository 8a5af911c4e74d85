/*
 * Returns one scene node by resource name and icon location, or every node sharing a name.
 */
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter.Resource
{
	public interface IReferenceResourceProvider
	{
        AbstractNode GetResource(string name, IIconLocation key);

		AbstractNode[] GetAllResources(string name);
	}
}
