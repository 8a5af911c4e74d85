/*
 * Extends the symbol icon model with per-symbol render targets and their state machines, per-reel
 * bonus icons, and a fixed icon-to-symbol mapping. The constructor order matters:
 * CollectRenderTargets fills the symbol and complex-index tables, ProcessMapping then overwrites
 * some complex entries with targets read from those tables, and InitBonusIcons wraps a
 * bonus_<reel> object for each reel. GetIconInternal returns those bonus icons for non-animated
 * bonus ids. CreateSymbol registers static and animated models by complex index and gives the
 * animated object a blur effect taken from a marker component.
 */
using Evtero;
using Evtero.Graphics.RenderFilters;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects.Data;
using BRITEVEX.Machines.Slots.Games.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Evtero.Graphics;
using Evtero.Log;

namespace BRITEVEX.Machines.Slots.Games.Game312
{
    public class GiantWolfIconModel : SymbolIconModel
    {
        public const string StopState = "default";

        private const string StateMachineFormat = "stm_{0}";
        private const string RenderTargetFormat = "rt_{0}";
        private const string BonusIconFormat = "bonus_{0}";
        private const string AnimatedAction = "anim";
        /// <summary>
        /// Captures a single digit from 0 to 7 as the radius, as in blur_5; the pattern is not
        /// anchored, so a matching substring anywhere in an id counts.
        /// </summary>
        private const string BlurPattern = @"blur_(?<radius>[0-7])";

        /// <summary>
        /// Rows of (icon index, symbol index); for example, TryGetMappedIcon(4) yields 15, and
        /// ProcessMapping points complex entry 4 at the render target of symbol 15.
        /// </summary>
        private readonly int[,] _iconMapping = {
            { 2, 13},
            { 3, 14},
            { 4, 15},
            { 5, 16},
            { 6, 17}
        };

        private readonly int _reelCount;
        private readonly List<int> _bonusIds;
        /// <summary>
        /// Keyed by Symbol.Index and filled only for symbols whose rt_&lt;name&gt; object exists.
        /// </summary>
        private readonly IDictionary<int, RenderTargetSceneObject> _symbolRenderTargets;
        /// <summary>
        /// Keyed by ComplexIndex; several complex indexes can share one symbol's render target.
        /// </summary>
        private readonly IDictionary<int, RenderTargetSceneObject> _complexRenderTargets;
        private readonly IDictionary<RenderTargetSceneObject, SceneObject> _stateMachines;
        private Dictionary<int, SceneObject> _bonusIcons;

        public GiantWolfIconModel(SceneObject iconsScene, SceneObject soundsScene, IIconNameConvention nameConvention,
            IList<Symbol> superSymbols, int reelCount, List<int> bonusIds,
            params FastString[] animationNames)
            : base(iconsScene, soundsScene, nameConvention, superSymbols, animationNames)
        {
            _reelCount = reelCount;
            _bonusIds = bonusIds;
            _complexRenderTargets = new Dictionary<int, RenderTargetSceneObject>();
            _symbolRenderTargets = new Dictionary<int, RenderTargetSceneObject>();
            _stateMachines = new Dictionary<RenderTargetSceneObject, SceneObject>();

            CollectRenderTargets(iconsScene, nameConvention);
            ProcessMapping();
            InitBonusIcons(iconsScene);
        }

        public IDictionary<int, RenderTargetSceneObject> SymbolRenderTargets { get { return _symbolRenderTargets; } }
        public IDictionary<RenderTargetSceneObject, SceneObject> StateMachines { get { return _stateMachines; } }

        /// <summary>
        /// Returns null when no render target was registered for the index, because TryGetValue
        /// leaves the out value at its default.
        /// </summary>
        public SceneObject GetComplexRenderTargetIcon(int index)
        {
            RenderTargetSceneObject renderTarget;
            _complexRenderTargets.TryGetValue(index, out renderTarget);
            return renderTarget;
        }

        public bool TryGetMappedIcon(int iconIndex, out int symbolIndex)
        {
            // Scans the mapping rows in order; an unmapped index such as 7 returns false and
            // leaves symbolIndex at -1.
            symbolIndex = -1;
            for (int index = 0; index <= _iconMapping.GetUpperBound(0); index++)
            {
                if (iconIndex == _iconMapping[index, 0])
                {
                    symbolIndex = _iconMapping[index, 1];
                    return true;
                }
            }
            return false;
        }

        protected override SceneObject GetIconInternal(int reelIndex, int iconIndex, bool animated)
        {
            // A static request for a bonus id returns this reel's bonus_<reel> icon, which relies
            // on InitBonusIcons having found one for that reel.
            if (_bonusIds.Contains(iconIndex) && !animated)
            {
                return _bonusIcons[reelIndex];
            }

            return base.GetIconInternal(reelIndex, iconIndex, animated);
        }

        protected override void CreateSymbol(Symbol symbol, SceneObject icons, string staticId, string animatedId, FastString[] animationNames)
        {
            int complexIndex = symbol.ComplexIndex;
            SceneObject iconSceneObject = icons.FindById<SceneObject>((FastString)staticId);
            SceneObject animationSceneObject = icons.FindById<SceneObject>((FastString)animatedId);

            if (iconSceneObject != null)
            {
                // Both models are keyed by ComplexIndex rather than Index.
                var staticModel = WrapIcon(iconSceneObject, animationNames, false);
                StaticIcons.Add(complexIndex, staticModel);
            }

            if (animationSceneObject != null)
            {
                CreateBlurWrap(animationSceneObject);
                var animationModel = WrapIcon(animationSceneObject, animationNames, true);
                AnimIcons.Add(complexIndex, animationModel);
            }
        }

        private void CreateBlurWrap(SceneObject sceneObject)
        {
            var blurRegExp = new Regex(BlurPattern);
            GameComponent blurEntity = null;
            // Only the first component whose id matches is used: it sets a Blur effect with the
            // captured radius (id blur_3 gives Radius 3), and is then removed and disposed.
            foreach (var entity in sceneObject.Components.All)
            {
                FastString id = entity.Id;
                if (id == null) continue;
                var m = blurRegExp.Match(id.ToString());
                if (m.Success)
                {
                    var rGroup = m.Groups["radius"];
                    sceneObject.Effect = new Blur(sceneObject.RenderSupport)
                    {
                        Radius = Convert.ToInt32(rGroup.Value)
                    };
                    blurEntity = entity;
                    break;
                }
            }

            if (blurEntity != null)
            {
                sceneObject.RemoveChild(blurEntity, ComponentRemoveMode.Dispose);
            }
        }

        private void CollectRenderTargets(SceneObject iconsScene, IIconNameConvention nameConvention)
        {
            foreach (var s in Symbols)
            {
                RenderTargetSceneObject renderTarget;
                // Symbols that share an Index reuse the cached target instead of searching the
                // scene again.
                _symbolRenderTargets.TryGetValue(s.Index, out renderTarget);

                if (renderTarget == null)
                {
                    // Finds rt_<name> using the animated name from the naming convention, and
                    // looks up stm_<name> inside it as that target's state machine.
                    var name = nameConvention.GetName(s.Index, true);
                    renderTarget = iconsScene.FindById<RenderTargetSceneObject>((FastString)string.Format(RenderTargetFormat, name));

                    if (renderTarget == null)
                    {
                        // A symbol without a render target gets no complex entry either.
                        continue;
                    }

                    CollectActions(renderTarget, (FastString)AnimatedAction);
                    _symbolRenderTargets[s.Index] = renderTarget;
                    _stateMachines[renderTarget] = renderTarget.FindById<SceneObject>((FastString)string.Format(StateMachineFormat, name));
                }
                _complexRenderTargets[s.ComplexIndex] = renderTarget;
            }
        }

        private void ProcessMapping()
        {
            for (int index = 0; index <= _iconMapping.GetUpperBound(0); index++)
            {
                // Every mapped symbol index needs a render target here, because the indexer throws
                // on a missing key.
                _complexRenderTargets[_iconMapping[index, 0]] =
                    _symbolRenderTargets[_iconMapping[index, 1]];
            }
        }

        private void InitBonusIcons(SceneObject iconsScene)
        {
            // Reels without a bonus_<reel> object are left out of the table.
            _bonusIcons = new Dictionary<int, SceneObject>(_reelCount);
            for (int reelIndex = 0; reelIndex < _reelCount; reelIndex++)
            {
                SceneObject bonusIcon = iconsScene.FindById<SceneObject>((FastString)string.Format(BonusIconFormat, reelIndex));
                if (bonusIcon != null)
                {
                    // Wrapped as a static icon with no animation names.
                    _bonusIcons[reelIndex] = WrapIcon(bonusIcon, new FastString[0], false);
                }
            }
        }
    }
}
