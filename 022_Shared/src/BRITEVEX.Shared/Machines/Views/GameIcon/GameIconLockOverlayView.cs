/*
 * Shows a lock overlay on a game icon. The icon is dimmed first, then a single LockLevelOverlay,
 * created on first use inside the lock container, gets its text according to the session type.
 * After the overlay's show animation has been awaited, the icon's normal colour effect is
 * reapplied from the game model. Both hide methods do nothing until the overlay exists.
 */
using System;
using System.Threading.Tasks;
using Evtero.Scene.V3;
using SYDENOR.Common.View;
using SM.Features.GameIcons.Helpers;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Shared.Machines.Views.GameIcon
{
    public class GameIconLockOverlayView
    {
        private readonly GameIconColorEffect _gameIconColorEffect;
        private readonly ContainerNode _lockContainer;
        private readonly IUIFactory _uiFactory;
        /// <summary>
        /// Null until the first ShowLockOverlay, after which the same overlay is reused.
        /// </summary>
        private LockLevelOverlay _lockOverlay;

        public GameIconLockOverlayView(
            GameIconColorEffect gameIconColorEffect,
            ContainerNode lockContainer,
            IUIFactory uiFactory)
        {
            _gameIconColorEffect = gameIconColorEffect;
            _lockContainer = lockContainer;
            _uiFactory = uiFactory;
        }

        /// <summary>
        /// Order matters: the locked brightness stays while the overlay shows, and SetColorEffect
        /// then replaces it with the coming-soon, maintenance or default effect.
        /// </summary>
        public async Task ShowLockOverlay(GameIconViewModel game, bool isLevelMapSession)
        {
            _gameIconColorEffect.SetLockedBrightness();
            await ShowTooltip(game, isLevelMapSession);
            _gameIconColorEffect.SetColorEffect(game.GameModel);
        }

        public void HideImmediatelyLockOverlay()
        {
            if (_lockOverlay != null)
            {
                _lockOverlay.MovingPart_Default();
            }
        }

        public void HideLockOverlay()
        {
            if (_lockOverlay != null)
            {
                _lockOverlay.MovingPart_HideElement();
            }
        }


        private Task ShowTooltip(GameIconViewModel game, bool isLevelMapSession)
        {
            var lockOverlay = CreateLockOverlay(game);
            // Level-map sessions get level-up text; other sessions show the level the game unlocks
            // from as regular.
            if (isLevelMapSession)
            {
                lockOverlay.WithLevelUpText();
            }
            else
            {
                lockOverlay.WithFromLevelText(game.GameModel.UnlockedAsRegularFromLevel);
            }

            return lockOverlay.ShowLockElementAsync();
        }


        private LockLevelOverlay CreateLockOverlay(GameIconViewModel game)
        {
            // The overlay is added to the container only once, so repeated shows never stack
            // overlays.
            if (_lockOverlay == null)
            {
                _lockOverlay = _uiFactory.CreateAndInitialize<LockLevelOverlay>();
                _lockContainer.AddChild(_lockOverlay);
            }

            return _lockOverlay;
        }
    }
}
