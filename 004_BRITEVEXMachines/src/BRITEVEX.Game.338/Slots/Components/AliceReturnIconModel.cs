/*
 * Extends the symbol icon model with a second set of icons and sounds, stored at each symbol index
 * plus 32, and with per-reel wrappers around scene icons named bonus_0 to bonus_5. A non-animated
 * request for the complex index of the symbol indexed 1 or 14 returns that reel's wrapper. Every
 * other request goes to the base model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common;
using Symbol = ReelsEngine.Symbol;

namespace BRITEVEX.Machines.Slots.Games.Game338
{
    internal class AliceReturnIconModel : SymbolIconModel
    {
        private readonly Dictionary<int, ReferenceModelSceneObject> _bonusIcons;

        private readonly int _bonusComplexIndex;

        private readonly int _freespinBonusComplexIndex;

        public AliceReturnIconModel(SceneObject iconsScene, SceneObject soundsScene, IIconNameConvention nameConvention, List<Symbol> symbols, params FastString[] animationNames)
            : this(iconsScene, soundsScene, 30, nameConvention, symbols, animationNames)
        {
        }

        private AliceReturnIconModel(SceneObject iconsScene, SceneObject soundsScene, int iconsCount, IIconNameConvention nameConvention, List<Symbol> symbols, params FastString[] animationNames)
            : base(iconsScene, soundsScene, iconsCount, nameConvention, symbols, animationNames)
        {
            // First throws if no symbol has index 1, or none has index 14, so the symbol list must
            // contain both.
            _bonusComplexIndex = Symbols.First((Symbol s) => s.Index == 1).ComplexIndex;
            _freespinBonusComplexIndex = Symbols.First((Symbol s) => s.Index == 14).ComplexIndex;
            _bonusIcons = new Dictionary<int, ReferenceModelSceneObject>(6);
            CollectFiveInRowIcons(iconsScene, soundsScene, nameConvention, animationNames);
            for (int i = 0; i < 6; i++)
            {
                // A missing bonus_i object is skipped and leaves no dictionary entry for reel i.
                SceneObject icon = iconsScene.FindById<SceneObject>((FastString)$"bonus_{i}");
                if (icon != null)
                {
                    ReferenceModelSceneObject fiveInRowIcon = new ReferenceModelSceneObject(icon.Game, null);
                    SceneObject currentParent = icon.Parent as SceneObject;
                    // The icon is moved into a new ReferenceModelSceneObject, which is added to
                    // the icon's former parent, so the model hands out the wrapper rather than the
                    // bare icon.
                    currentParent.RemoveChild(icon);
                    fiveInRowIcon.AddChild(icon);
                    currentParent.AddChild(fiveInRowIcon);
                    _bonusIcons[i] = fiveInRowIcon;
                }
            }
        }

        private void CollectFiveInRowIcons(SceneObject iconsScene, SceneObject soundsScene, IIconNameConvention nameConvention, FastString[] animationNames)
        {
            foreach (Symbol symbol in Symbols)
            {
                // For example, symbol index 5 gets its icon and sound registered under 37.
                int index = symbol.Index + 32;
                ProcessIcon(index, iconsScene, soundsScene, nameConvention, animationNames);
                BaseSoundSceneObject sound = GetSound(soundsScene.FindById<SceneObject>((FastString)nameConvention.GetSoundName(index)));
                // A symbol with no matching sound object gets no sound entry.
                if (sound != null)
                {
                    Sounds.Add(index, sound);
                }
            }
        }

        protected override SceneObject GetIconInternal(int reelIndex, int iconIndex, bool animated)
        {
            if (iconIndex == _bonusComplexIndex || iconIndex == _freespinBonusComplexIndex)
            {
                if (!animated)
                {
                    // The dictionary indexer throws KeyNotFoundException if bonus_{reelIndex} was
                    // not found or reelIndex is 6 or more.
                    return _bonusIcons[reelIndex];
                }
            }
            return base.GetIconInternal(reelIndex, iconIndex, animated);
        }
    }
}
