/*
 * Routes each icon location to its own resource provider, held in a dictionary keyed by location.
 * GetAllResources asks every provider for the named resource at its own location, giving one
 * result per entry in enumeration order.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter.Resource
{
    public class CompositeReferenceResourceProvider : IReferenceResourceProvider
    {
        readonly IDictionary<IIconLocation, IReferenceResourceProvider> _referenceResourceProviders;

        public CompositeReferenceResourceProvider(IDictionary<IIconLocation, IReferenceResourceProvider> referenceResourceProviders)
        {
            _referenceResourceProviders = referenceResourceProviders;
        }

        public AbstractNode GetResource(string name, IIconLocation key)
        {
            // A location with no entry makes the dictionary indexer throw.
            return _referenceResourceProviders[key].GetResource(name, key);
        }

        public AbstractNode[] GetAllResources(string name)
        {
            return _referenceResourceProviders.Select(a => GetResource(name, a.Key)).ToArray();
        }
    }
}
