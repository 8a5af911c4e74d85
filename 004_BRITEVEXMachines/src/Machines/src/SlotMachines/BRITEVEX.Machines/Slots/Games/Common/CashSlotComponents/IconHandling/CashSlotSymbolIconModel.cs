/*
 * Symbol icon model for cash slots that adds two things to the base. It falls back from animated
 * to static nodes for some icon ids, and it remaps icon ids from key to value for sound lookup
 * only. Icon requests outside three fixed id ranges go straight to the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Ext;
using Evtero.Scene.V3;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.IconModels;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.IconHandling
{
    public class CashSlotSymbolIconModel : IconModels.SymbolIconModel
    {
        private readonly KeyValuePair<int, int>[] _soundMapping;

        public CashSlotSymbolIconModel(
            AbstractNode iconsScene,
            AbstractNode soundsScene,
            int iconsCount,
            IIconNameConvention nameConvention,
            List<Symbol> superSymbols,
            KeyValuePair<int, int>[] soundMapping,
            params string[] animationNames)
            : base(
                iconsScene,
                soundsScene,
                iconsCount,
                nameConvention,
                superSymbols,
                animationNames)
        {
            _soundMapping = soundMapping;
        }


        protected override AbstractNode GetIconInternal(int reelIndex, int iconIndex, bool animated)
        {
            // The ranges are inclusive: 25–35, 47–57 and 80–90. Inside them, when the animated
            // node is missing and the id is in FastCashIconIndexes or
            // FastCashIconFakeReelsRespinIndexes, a static node is requested instead. Null is
            // still returned if both lookups yield nothing.
            if ((iconIndex >= 25 && iconIndex <= 35) ||
                (iconIndex >= 80 && iconIndex <= 90) ||
                (iconIndex >= 47 && iconIndex <= 57))
            {
                var node = base.GetIconInternal(reelIndex, iconIndex, animated);
                var isFastOrFakeReel = (Array.IndexOf(CashSlotConstants.FastCashIconIndexes, iconIndex) != -1) ||
                                       !(Array.IndexOf(CashSlotConstants.FastCashIconFakeReelsRespinIndexes, iconIndex) == -1);
                if (node == null && isFastOrFakeReel && animated)
                {
                    node = base.GetIconInternal(reelIndex, iconIndex, false);
                }

                return node;
            }

            return base.GetIconInternal(reelIndex, iconIndex, animated);
        }

        protected override SoundPlayerNode GetIconSoundInternal(int iconIndex)
        {
            var soundIconIndex = GetMappedIconIndex(iconIndex);
            return base.GetIconSoundInternal(soundIconIndex);
        }

        private int GetMappedIconIndex(int iconIndex)
        {
            var soundIconIndex = iconIndex;
            // The first pair whose key equals the icon id wins, so later pairs with a duplicate
            // key are ignored. Example: a pair (31, 26) makes icon 31 use icon 26's sound, while
            // unmapped ids keep their own index.
            if (!_soundMapping.IsNullOrEmpty() &&
                _soundMapping.Any(id => id.Key == iconIndex))
            {
                soundIconIndex = _soundMapping.First(id => id.Key == iconIndex).Value;
            }

            return soundIconIndex;
        }
    }
}
