/*
 * Holds the injected art builders and looks one up by string key, through a key-to-type map that
 * is assigned after construction. Lookup resolves the key to a Type and then returns the first
 * builder whose runtime type equals it exactly, so a subclass of the mapped type does not match.
 * Disposal forwards to each builder that implements IDisposable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Evtero.Ext;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.SlotEngine.FeatureEngine.Contract;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Info;
using XLog;

namespace BRITEVEX.Machines.SlotEngine
{
	/// <summary>
    /// Hold and create mapping between JSON key and ART BUILDER to manage how to create DATA SLOTS RUNTIME -!!!-
    /// </summary>
	public class ArtEngineBuilderRegistrationComponent : SlotComponentBase, IDisposable
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("ArtEngineBuilderRegistrationComponent");

        readonly IArtBuilder[] _artBuilders;

        [NotNull] public Dictionary<string, Type> Builders = new Dictionary<string, Type>();

        public ArtEngineBuilderRegistrationComponent(IEnumerable<IArtBuilder> artBuilders)
        {
            _artBuilders = artBuilders.ToArray();
        }

        public IArtBuilder GetArtBuilder(string key)
        {
            // A null map or an unknown key leaves bType null, and since GetType never returns null
            // no builder matches, so the method logs the key and returns null.
            Type bType = null;
            if (Builders != null)
            {
                Builders.TryGetValue(key, out bType);
            }
            var result = _artBuilders.FirstOrDefault(x => x.GetType() == bType);

            if (result == null)
            {
                Log.Error("ArtEngine not found IArtBuilder by key:" + key);
                System.Diagnostics.Debugger.Break();
            }

            return result;
        }

        #region IDisposable

        public void Dispose()
        {
            if (_artBuilders == null)
            {
                return;
            }

            foreach (var builder in _artBuilders)
            {
                (builder as IDisposable).DisposeIfNotNull();
            }
        }

        #endregion IDisposable
    }
}
