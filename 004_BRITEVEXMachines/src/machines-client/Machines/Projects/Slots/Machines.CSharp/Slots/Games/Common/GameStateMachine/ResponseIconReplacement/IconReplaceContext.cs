/*
 * Carries one replacement pass's inputs to every replacer: the mutable view grid (outer list by
 * reel, inner list by row), the spin response, the engine switcher and a game field id that
 * defaults to 0. The fields are readonly references, but the lists stay mutable, and that is how
 * replacers deliver their results.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.MultiEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement
{
    public class IconReplaceContext
    {
        public readonly List<List<int>> ViewReels;
        public readonly SpinResponseEx SpinResponse;
        public readonly IMultiEngineSwitcher EngineSwitcher;
        public readonly int GameFieldId;

        public IconReplaceContext(List<List<int>> viewReels, SpinResponseEx spinResponse, IMultiEngineSwitcher engineSwitcher, int gameFieldId = 0)
        {
            ViewReels = viewReels;
            SpinResponse = spinResponse;
            EngineSwitcher = engineSwitcher;
            GameFieldId = gameFieldId;
        }
    }
}
