/*
 * Derives an emotions game component whose sound path is the base component's path placed under
 * the "emotions_sounds/" folder.
 */
using SYDENOR.Common.Sound;
using BRITEVEX.Shared;

namespace BRITEVEX.Machines.Slots.Components
{
    class SeparateEmotionsGameComponent : EmotionsGameComponent
    {
        public SeparateEmotionsGameComponent(Evtero.Game game, BetManager betManager) : base(game, betManager)
        {
        }

        protected override string Path
        {
            get { return "emotions_sounds/" + base.Path; }
        }
    }
}
