/*
 * Maps skin builders by SkinId. A lookup returns the matching builder, or else the subclass's
 * default builder, or else throws ArgumentException. Dictionary.Add in the constructor throws if
 * two builders share a SkinId.
 */
using System;
using System.Collections.Generic;

namespace BRITEVEX.Viper.Extensions.Skins
{
    public abstract class SkinBuilderProviderBase : ISkinBuilderProvider
    {
        protected readonly Dictionary<string, ISkinBuilder> _buildersMap = new Dictionary<string, ISkinBuilder>();
        /// <summary>
        /// Null in the base class, so an unknown id throws unless a subclass overrides this.
        /// </summary>
        protected virtual ISkinBuilder DefaultSkinBuilder { get; } = null;

        public SkinBuilderProviderBase(IEnumerable<ISkinBuilder> featureInfoSkins)
        {
            foreach (ISkinBuilder skinBuilder in featureInfoSkins)
            {
                _buildersMap.Add(skinBuilder.SkinId, skinBuilder);
            }
        }

        public ISkinBuilder GetSkinBuilder(string featureId)
        {
            if(_buildersMap.ContainsKey(featureId))
                return _buildersMap[featureId];
            if (DefaultSkinBuilder != null)
                return DefaultSkinBuilder;
            throw new ArgumentException("Not found skin builder for " + featureId);
        }
    }
}
