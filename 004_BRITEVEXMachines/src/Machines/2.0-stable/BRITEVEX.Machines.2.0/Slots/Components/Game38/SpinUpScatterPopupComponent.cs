/*
 * Runs the scatter pick-one bonus when the state machine enters its scatter state. It collects the
 * positions of the scatter symbols on the stopped reels, shows the scatter popup over them and
 * awaits the player's choice. A completed choice is sent down as a WinAmountEvent, and also as a
 * gift sharing event when sharing was ticked; the state machine is resumed afterward whatever the
 * outcome.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Scene;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.Components;
using ReelsEngine.Views;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations.Strategies;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.Tournamania.Views;

namespace BRITEVEX.Machines.Slots.Games.Game38
{
    public class SpinUpScatterPopupComponent : SlotComponentBase
    {
        private const int ScatterIconIndex = 1;
        private readonly MachinesUIFactory _uiFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly GameSession _gameSession;

        public SpinUpScatterPopupComponent(MachinesUIFactory uiFactory, IOverlayFactory overlayFactory, GameSession gameSession)
        {
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
            _gameSession = gameSession;
        }

        protected override void OnInitialize()
        {
            SetViewContext(GameViewContext);
        }

        protected override void OnStart()
        {
            StateMachine.Scatter.ParamedEntered += ScatterParamedEntered;
        }

        protected override void OnStop()
        {
            StateMachine.Scatter.ParamedEntered -= ScatterParamedEntered;
        }

        private async void ScatterParamedEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            var positions = FindScatterIconsPositions(current);
            var iconsHolder = FindIconsHolderOffset();
            // Positions are enumerated lazily and only materialized when the factory lambda runs
            // SetPositions, which calls ToArray.
            var result = await this.CreateAndShowPopup<Tuple<double, SharingPopupResult>>(_overlayFactory,
                () => _uiFactory.CreateAndInitialize<SpinUpScatterPopup>(ResourceManager)
                    .SetPositions(positions)
                    .SetIconsHolder(iconsHolder));
            // A cancelled popup or a null result, as from the back button's DoClose(null), skips
            // the win events but still reaches the resume below.
            if (result.IsCompleted && result.Result != null)
            {
                var win = result.Result.Item1;
                var game = _gameSession.Games.GetById(GameId);
                Parent.DispatchDivingEvent(new WinAmountEvent(win));
                if (result.Result.Item2 == SharingPopupResult.Share)
                {
                    // The win is truncated to a whole number for sharing, e.g. 125.75 becomes 125.
                    DispatchBubblingEvent(new GiftSharingEvent(new MiniBonusGameSharing((long)win, game.Name, game.GameId)));
                }
            }
            // Called on every path once the await returns.
            StateMachine.Resume();
        }

        private IEnumerable<Vector2D> FindScatterIconsPositions(SpinResponseEx current)
        {
            var iconsComps = current.ViewReels;
            var positions = GameEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.Position);
            // Scans reel by reel and by increasing position within each reel, so a scatter at reel
            // 0 position 2 comes before one at reel 3 position 1 and gets button 0.
            for (int reelNo = 0; reelNo < iconsComps.Count; ++reelNo)
            {
                for (int pos = 0; pos < iconsComps[reelNo].Count; ++pos)
                {
                    // A symbol id of 1 marks a scatter; its position is read from the stopped
                    // entity's position component.
                    if (iconsComps[reelNo][pos] == ScatterIconIndex)
                    {
                        var entity = GameEnvironment.ReelEngine.GetStopedEntity(reelNo, pos);
                        var vector2D = entity.Get<Vector2D>(positions);
                        yield return vector2D;
                    }
                }
            }
        }

        private SceneObject FindIconsHolderOffset()
        {
            return GameEnvironment.RootScene.FindById<SceneObject>("icons_holder");
        }
    }
}
