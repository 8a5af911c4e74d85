/*
 * Icon state for a game whose sprite sheet is already available; it carries that sheet next to the
 * view model kept by the base class.
 */
using Evtero.Graphics;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Shared.Machines.Views.GameIcon
{
    public class GameIconDataLoaded : GameIconModel
    {
        public SpriteFrameSheet SpriteFrameSheet { get; private set; }

        public GameIconDataLoaded(GameIconViewModel gameIconViewModel, SpriteFrameSheet spriteFrameSheet)
            : base(gameIconViewModel)
        {
            SpriteFrameSheet = spriteFrameSheet;
        }
    }
}
