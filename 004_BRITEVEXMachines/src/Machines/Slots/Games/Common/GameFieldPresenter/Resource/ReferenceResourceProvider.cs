/*
 * Serves resources from one root node for every icon location: an empty or null name returns the
 * root, and any other name returns the node found by that id under it.
 */
using System;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter.Resource
{
    public class ReferenceResourceProvider : IReferenceResourceProvider
    {
        readonly AbstractNode _resourceSource;

        public ReferenceResourceProvider(AbstractNode resourceSource)
        {
	        _resourceSource = resourceSource;
	        // A null root is rejected at construction, so every provider has a root.
	        if (_resourceSource == null)
		        throw new ArgumentException(" in ReferenceResourceProvider _resourceSource is null");
        }

        public AbstractNode GetResource(string name, IIconLocation key)
        {
            if (string.IsNullOrEmpty(name))
                return _resourceSource;

            return _resourceSource.FindById(name);
        }

        public AbstractNode[] GetAllResources(string name)
        {
            // Returns a one-element array, since this provider has only one source.
            return new[] { GetResource(name, null) };
        }
    }
}
