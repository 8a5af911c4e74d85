/*
 * Builds icon and sound lookups for multi-cell symbols on top of the base icon model, keyed by
 * each symbol's ComplexIndex. The constructors store the symbol list, then CollectSymbols derives
 * a static, an animated and a sound id for each symbol. Each id comes from the name convention
 * plus the symbol's height and width, and whatever the icons and sounds scenes contain under those
 * ids is registered. At lookup, GetIconInternal first treats the requested index as a key
 * directly, otherwise it maps a symbol's Index to its ComplexIndex; the reel index does not change
 * the result.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    public class SymbolIconModel : AbstractIconModel
    {
        /// <summary>
        /// The arguments are the convention name, the height and the width, so a convention name of
        /// "wild" for a symbol 2 high and 3 wide gives "wild_2_3".
        /// </summary>
        private const string SymbolNameFormat = "{0}_{1}_{2}";
        public readonly IReadOnlyCollection<Symbol> Symbols;

        /// <summary>
        /// Passes 30 as the icons count to the full constructor.
        /// </summary>
        public SymbolIconModel(SceneObject iconsScene, SceneObject soundsScene,
            IIconNameConvention nameConvention, IList<Symbol> superSymbols,
            params FastString[] animationNames)
            : this(iconsScene, soundsScene, 30, nameConvention, superSymbols, animationNames) { }

        public SymbolIconModel(SceneObject iconsScene, SceneObject soundsScene,
            int iconsCount, IIconNameConvention nameConvention, IList<Symbol> superSymbols,
            params FastString[] animationNames)
            : base(iconsScene, soundsScene, nameConvention, animationNames, iconsCount)
        {
            // Symbols must be set before CollectSymbols runs, because that method iterates it.
            Symbols = new System.Collections.ObjectModel.ReadOnlyCollection<Symbol>(superSymbols);
            CollectSymbols(iconsScene, soundsScene, nameConvention, animationNames);
        }

        public SymbolIconModel(SceneObject iconsScene, SceneObject soundsScene,
            int iconsCount, IIconNameConvention nameConvention, IList<Symbol> superSymbols,
            string[] animationNames, int startIndex)
            : base(iconsScene, soundsScene, nameConvention, ToFastStrings(animationNames), iconsCount, startIndex)
        {
            // A null symbol list becomes an empty one, so this constructor registers no symbols in
            // that case.
            Symbols = new System.Collections.ObjectModel.ReadOnlyCollection<Symbol>(superSymbols ?? new List<Symbol>(0));
            CollectSymbols(iconsScene, soundsScene, nameConvention, ToFastStrings(animationNames));
        }

        private static FastString[] ToFastStrings(string[] names)
        {
            // Each string is cast to FastString so the string-based constructor can reuse the
            // FastString code paths.
            return names.Select(name => (FastString)name).ToArray();
        }

        private void CollectSymbols(SceneObject icons, SceneObject soundsScene, IIconNameConvention nameConvention, FastString[] animationNames)
        {
            foreach (var symbol in Symbols)
            {
                var staticSymbolName = GetStaticSymbolName(symbol, nameConvention);
                var animatedSymbolName = GetAnimatedSymbolName(symbol, nameConvention);
                var soundSymbolName = GetSymbolSoundName(symbol, nameConvention);
                CreateSymbol(symbol, icons, staticSymbolName, animatedSymbolName, animationNames);
                CreateSymbolSound(symbol, soundsScene, soundSymbolName);
            }
        }

        protected virtual string GetStaticSymbolName(Symbol symbol, IIconNameConvention nameConvention)
        {
            // The static and animated ids differ only by the animated flag passed to the
            // convention; overriding these three methods changes which scene ids are searched.
            return string.Format(SymbolNameFormat, nameConvention.GetName(symbol.Index, false), symbol.Height, symbol.Width);
        }

        protected virtual string GetAnimatedSymbolName(Symbol symbol, IIconNameConvention nameConvention)
        {
            return string.Format(SymbolNameFormat, nameConvention.GetName(symbol.Index, true), symbol.Height, symbol.Width);
        }

        protected virtual string GetSymbolSoundName(Symbol symbol, IIconNameConvention nameConvention)
        {
            return string.Format(SymbolNameFormat, nameConvention.GetSoundName(symbol.Index), symbol.Height, symbol.Width);
        }

        /// <summary>
        /// Load symbol`s static icon and animated icon.
        /// </summary>
        protected virtual void CreateSymbol(Symbol symbol, SceneObject icons, string staticId, string animatedId, FastString[] animationNames)
        {
            // Both icons are keyed by ComplexIndex, which is how GetIconInternal finds them for a
            // symbol. An id with no matching scene object is skipped, so a symbol may end up with
            // only a static or only an animated icon.
            var baseIndex = symbol.ComplexIndex;
            var staticIcon = icons.FindById<SceneObject>(staticId);
            var animatedIcon = icons.FindById<SceneObject>(animatedId);
            if (staticIcon != null)
            {
                var model = WrapIcon(staticIcon, animationNames, false);
                StaticIcons.Add(baseIndex, model);
            }
            if (animatedIcon != null)
            {
                var model = WrapIcon(animatedIcon, animationNames, true);
                AnimIcons.Add(baseIndex, model);
            }
        }

        protected virtual void CreateSymbolSound(Symbol symbol, SceneObject soundsScene, string soundId)
        {
            // A sound is registered only when GetSound returns a wrapper for the object found
            // under the id.
            var soundWrapper = GetSound(soundsScene.FindById<SceneObject>(soundId));
            if (soundWrapper != null)
            {
                Sounds.Add(symbol.ComplexIndex, soundWrapper);
            }
        }

        protected override SceneObject GetIconInternal(int reelIndex, int iconIndex, bool animated)
        {
            // Direct hit first: an index that is itself a registered key, such as a ComplexIndex,
            // is returned as it is.
            var icon = GetIcon(iconIndex, animated);
            if (icon != null)
            {
                return icon;
            }
            // Otherwise the index is read as a symbol Index and translated. A symbol with Index 5
            // and ComplexIndex 105 makes a request for 5 return the icon stored under 105.
            var symbolIndex = GetSymbolIndex(iconIndex);
            if (symbolIndex >= 0)
            {
                return GetIcon(symbolIndex, animated);
            }
            // The index is neither a registered key nor a known symbol.
            return null;
        }

        protected override BaseSoundSceneObject GetIconSoundInternal(int iconIndex)
        {
            BaseSoundSceneObject sound;
            // TryGetValue leaves the out value null when the key is absent, so a missing sound
            // yields null.
            Sounds.TryGetValue(iconIndex, out sound);
            return sound;
        }

        private SceneObject GetIcon(int iconIndex, bool animated)
        {
            SceneObject scene;
            if (animated)
            {
                AnimIcons.TryGetValue(iconIndex, out scene);
            }
            else
            {
                StaticIcons.TryGetValue(iconIndex, out scene);
            }
            return scene;
        }

        private int GetSymbolIndex(int iconIndex)
        {
            // The first symbol with a matching Index wins; -1 marks no match and is rejected by
            // the caller's check for values of 0 and above.
            var symbol = Symbols.FirstOrDefault(symb => symb.Index == iconIndex);
            if (symbol != null)
            {
                return symbol.ComplexIndex;
            }
            return -1;
        }
    }
}
