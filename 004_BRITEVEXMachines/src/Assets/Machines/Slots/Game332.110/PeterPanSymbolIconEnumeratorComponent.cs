/*
 * Supplies the symbol enumerator and swaps reel strips when free spins start or stop. OnInitialize
 * builds one reel set per free-spin mode id in _freeSpinReels. OnStart subscribes to the slot
 * state's free-spin events when that map is non-empty. When free spins start, OnStartFreeSpins
 * picks the set for the response's mode id or falls back to RegularSpinReels. Mode 4 also sets
 * _tigerLilyFreeSpins, which the enumerator reads through a lambda, and calls CorrectTopIcons. The
 * handlers use _iconEnumerator, so they depend on CreateIconEnumerator having run first.
 */
using System;
using System.Collections.Generic;

using Evtero;
using Evtero.Content;
using Evtero.Scene;

using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;

using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Game332
{
    class PeterPanSymbolIconEnumeratorComponent : GameConfigIconEnumeratorComponent
    {
        /// <summary>
        /// One shared generator for every random low-icon substitution in this component.
        /// </summary>
        private readonly Random _rnd = new Random();
        private PeterPanSymbolEnumerator _iconEnumerator;

        /// <summary>
        /// Keyed by free-spin mode id. Dictionary.Add throws on a repeated key, so the Peter Pan
        /// ids, the Mermaid ids and 4 must not overlap.
        /// </summary>
        private readonly Dictionary<int, List<List<int>>> _freeSpinReels =
            new Dictionary<int, List<List<int>>>();

        private bool _tigerLilyFreeSpins;

        protected override IIconEnumerator CreateIconEnumerator()
        {
            // The flag is passed as a lambda, so the enumerator sees later changes to
            // _tigerLilyFreeSpins without being recreated.
            _iconEnumerator = new PeterPanSymbolEnumerator(Params.SlotColumns, Params.SlotRows, Params.Symbols, CorrectFunction, () => _tigerLilyFreeSpins, null);

            return _iconEnumerator;
        }

        private int CorrectFunction(int reel)
        {
            // Each call draws independently, so successive substitutions can yield different low
            // icons.
            return PeterPanConstants.LowIcons[_rnd.Next(PeterPanConstants.LowIcons.Length)];
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            CollectPeterPanFreeSpinsFreeSpinReels();
            CollectMermaidFreeSpinsFreeSpinReels();
            CollectTigerLilyFreeSpinsFreeSpinReels();

            // Taken from the start response, so a session whose start response reports mode 4
            // starts with the flag on. A null response leaves it false.
            _tigerLilyFreeSpins = StartGameResponse != null && StartGameResponse.FreeSpinModeId == 4;
        }

        private void CollectMermaidFreeSpinsFreeSpinReels()
        {
            // Each bonus icon on the static strips becomes a low icon drawn separately per cell.
            // The resulting single list is then shared by every Mermaid id.
            var reels = PrepareReels(GameEnvironment.GameConfig.StaticConfig.SpinedReels.Select(r => r.Select(c =>
                Params.BonusIcons.Contains(c) ? 
                PeterPanConstants.LowIcons[_rnd.Next(PeterPanConstants.LowIcons.Length)] : c).ToArray()).ToArray(), true);

            foreach (var id in PeterPanConstants.MermaidFreeSpinsIds)
            {
                _freeSpinReels.Add(id, reels);
            }
        }

        private void CollectTigerLilyFreeSpinsFreeSpinReels()
        {
            // Built from FreeSpinConfig rather than StaticConfig, with every icon 2 replaced by
            // icon 4.
            _freeSpinReels.Add(4, PrepareReels(GameEnvironment.GameConfig.FreeSpinConfig.SpinedReels.Select(
                r => r.Select(c => c == 2 ? 4 : c).ToArray()).ToArray(), true));
        }

        private void CollectPeterPanFreeSpinsFreeSpinReels()
        {
            foreach (var id in PeterPanConstants.PeterPanFreeSpinsIds)
            {
                // A per-iteration copy for the lambda below. ToArray runs the query within the
                // same iteration.
                var freeSpinId = id;
                // The id test comes before the bonus test. For id 13, every icon 3 becomes 13,
                // even if 3 is a bonus icon, and any other bonus icon becomes a random low icon.
                _freeSpinReels.Add(freeSpinId, PrepareReels(GameEnvironment.GameConfig.StaticConfig.SpinedReels.Select(r => r.Select(c =>
                    c == (freeSpinId - 10) ? freeSpinId : Params.BonusIcons.Contains(c) ? 
                    PeterPanConstants.LowIcons[_rnd.Next(PeterPanConstants.LowIcons.Length)] : c).ToArray()).ToArray(), true));
            }
        }
        
        protected override void OnStart()
        {
            base.OnStart();
            // OnStop checks the same condition, so unsubscription mirrors subscription.
            if (_freeSpinReels != null && _freeSpinReels.Keys.Count > 0)
            {
                GameEnvironment.SlotState.StartGeneralFreeSpins += OnStartFreeSpins;
                GameEnvironment.SlotState.StopFreeSpins += OnStopFreeSpins;
            }
        }

        protected override void OnStop()
        {
            base.OnStop();
            if (_freeSpinReels != null && _freeSpinReels.Keys.Count > 0)
            {
                GameEnvironment.SlotState.StartGeneralFreeSpins -= OnStartFreeSpins;
                GameEnvironment.SlotState.StopFreeSpins -= OnStopFreeSpins;
            }
        }

        /// <summary>
        /// Returns null because free-spin strips are served from _freeSpinReels by mode id instead.
        /// </summary>
        protected override List<List<int>> CollectFreeSpinReels()
        {
            return null;
        }

        protected override List<List<int>> CollectGiftSpinReels()
        {
            return null;
        }

        protected override void OnStartFreeSpins(SpinResponseEx response)
        {
            // An unknown mode id falls back to the regular strips, so such a mode gets no special
            // reels.
            GameEnvironment.IconEnumerator.SetSpinedReels(_freeSpinReels.ContainsKey(response.FreeSpinModeId) ?
                _freeSpinReels[response.FreeSpinModeId] : RegularSpinReels);
            if (response.FreeSpinModeId == 4)
            {
                _tigerLilyFreeSpins = true;
                _iconEnumerator.CorrectTopIcons(GameEnvironment.ReelEngine);
            }
        }

        protected override void OnStopFreeSpins(SpinResponseEx response)
        {
            base.OnStopFreeSpins(response);
            _tigerLilyFreeSpins = false;
            // The flag is already cleared here. The top icons are corrected again only when the
            // previous response was mode 4, undoing what the start handler applied.
            if (StateMachine.MakeRequest.PreviousResponse != null && StateMachine.MakeRequest.PreviousResponse.FreeSpinModeId == 4)
            {
                _iconEnumerator.CorrectTopIcons(GameEnvironment.ReelEngine);
            }
        }
    }

    /// <summary>
    /// Orders symbols by descending area (Height × Width), then by descending width. A 2×2 symbol
    /// (area 4) precedes a 1×3 (area 3). Between 1×2 and 2×1 (both area 2), the one of width 2
    /// comes first.
    /// </summary>
    class SymbolComparer : IComparer<Symbol>
    {
        public int Compare(Symbol s1, Symbol s2)
        {
            var size1 = Size(s1);
            var size2 = Size(s2);

            if (size1 > size2)
            {
                return -1;
            }

            if (size1 < size2)
            {
                return 1;
            }

            if (s1.Width > s2.Width)
            {
                return -1;
            }

            if (s1.Width < s2.Width)
            {
                return 1;
            }

            return 0;
        }

        private int Size(Symbol symbol)
        {
            return symbol.Height * symbol.Width;
        }
    }
}
