/*
 * Builds effects from a bit mask of effect interfaces. Each known bit becomes its interface type,
 * and the type list goes to a registrator that was given a single Joint constructor covering nine
 * interfaces.
 */
using System;
using System.Collections.Generic;
using Evtero.Graphics.RenderFilters;

namespace Evtero.Graphics.Effects
{
    public class EffectFactory
    {
        /// <summary>
        /// Bits this factory can translate: only the mask and multi-texture bits are listed, so any
        /// other bit makes CreateEffect throw.
        /// </summary>
        private static readonly KeyValuePair<int, Type>[] Interfaces =
        {
            new KeyValuePair<int, Type>(Mask.InterfaceMask, typeof(IMask)),
            new KeyValuePair<int, Type>(MultiTexture.InterfaceMask, typeof(IMultiTexture))
        };

        private readonly EffectRegistrator _registrator = new EffectRegistrator();

        public EffectFactory(RenderSupport renderSupport)
        {
            _registrator.RegisterEffect(types => new Joint(renderSupport, types),
                typeof(IBrightness), typeof(IContrast), typeof(ISaturation), typeof(IHue), typeof(IColorModulation),
                typeof(IColorOffset), typeof(IMask), typeof(IYUVConversion), typeof(IMultiTexture));
        }

        public Effect CreateEffect(int interfaceMask)
        {
            var types = new List<Type>();
            int known = 0;
            foreach (var pair in Interfaces)
            {
                if ((interfaceMask & pair.Key) == 0)
                    continue;
                types.Add(pair.Value);
                known |= pair.Key;
            }
            // Example: 64 | 256 gives [IMask, IMultiTexture]; 65 leaves bit 1 unknown and throws;
            // 0 finds no type and also throws.
            if (known != interfaceMask || types.Count == 0)
                throw new ArgumentException("No effect interface for the mask bits " + (interfaceMask & ~known), "interfaceMask");
            return _registrator.CreateEffect(types.ToArray());
        }
    }
}
