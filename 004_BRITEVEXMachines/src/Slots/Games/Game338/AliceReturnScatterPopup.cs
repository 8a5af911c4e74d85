/*
 * Runs the scatter wheel popup. One tap on the spin button sends the minigame request, turns the
 * wheel to the sector the response chose, plays the win effects and closes with that sector's
 * reward. WithRequestor must be called before the button is tapped or the back button is used,
 * because both go through the requestor. WithStopToken decides whether a failure during the
 * sequence is dropped or rethrown. A null response skips the wheel and closes with an Error
 * result.
 */
namespace BRITEVEX.Machines.Slots.Games.Game338
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Evtero;
    using Evtero.Ext;
    using Evtero.Scene;
    using Evtero.SceneV2.Widgets;
    using SYDENOR.Common.UI;
    using BRITEVEX.Machines.Networking.Model;
    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.UI;

    [MachinesSceneResource(@"popups/scatter/scene.object")]
    internal class AliceReturnScatterPopup : Popup<ScatterPopupResult>
    {
        private const int SectorsCount = 10;
        /// <summary>
        /// Ten sectors of 36 degrees each; the integer division is exact.
        /// </summary>
        private const int DegreesPerSector = 360 / SectorsCount;

        private const string WinStateName = "win";
        private const string OnStateName = "on";

        private readonly Button _spinBtn;

        private ScatterMinigameRequestorComponent _requestor;
        private CancellationToken _token;

        /// <summary>
        /// Keys are sector ids 0 to 9, one per wheel sector. The count and type come from this
        /// table, while the freespin mode id is set from each response.
        /// </summary>
        private readonly Dictionary<int, ScatterPopupResult> _mapping = new Dictionary<int, ScatterPopupResult>
        {
            {0, new ScatterPopupResult { FeaturesCount = 10, Type = ScatterPopupResultType.RegularFreespins} },
            {1, new ScatterPopupResult { FeaturesCount = 10, Type = ScatterPopupResultType.WildReelsFreespins } },
            {2, new ScatterPopupResult { FeaturesCount = 12, Type = ScatterPopupResultType.RegularFreespins } },
            {3, new ScatterPopupResult { FeaturesCount =  0, Type = ScatterPopupResultType.BonusGame } },
            {4, new ScatterPopupResult { FeaturesCount = 15, Type = ScatterPopupResultType.RegularFreespins } },
            {5, new ScatterPopupResult { FeaturesCount = 10, Type = ScatterPopupResultType.RegularFreespins } },
            {6, new ScatterPopupResult { FeaturesCount = 15, Type = ScatterPopupResultType.WildReelsFreespins } },
            {7, new ScatterPopupResult { FeaturesCount = 12, Type = ScatterPopupResultType.RegularFreespins } },
            {8, new ScatterPopupResult { FeaturesCount = 25, Type = ScatterPopupResultType.RegularFreespins } },
            {9, new ScatterPopupResult { FeaturesCount =  0, Type = ScatterPopupResultType.BonusGame } },
        };

        public AliceReturnScatterPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _spinBtn = rootSceneObject.FindById<Button>("spin");
            _spinBtn.Clicked += OnButtonClicked;
        }

        /// <summary>
        /// Both setters return the popup so the creating call can chain them.
        /// </summary>
        public AliceReturnScatterPopup WithRequestor(ScatterMinigameRequestorComponent minigameRequestorComponent)
        {
            _requestor = minigameRequestorComponent;
            return this;
        }

        public AliceReturnScatterPopup WithStopToken(CancellationToken token)
        {
            _token = token;
            return this;
        }

        protected override void OnBackButton()
        {
            DispatchBackToArenaEvent();
        }

        private void DispatchBackToArenaEvent()
        {
            _requestor.DispatchBubblingEvent(Controllers.Events.BackToArenaEvent.Default);
        }

        private async void OnButtonClicked()
        {
            try
            {
                // Unsubscribing and disabling before the request starts makes the spin run once
                // per popup, even if the button is tapped again while the request is pending.
                _spinBtn.Clicked -= OnButtonClicked;
                _spinBtn.PostStateMachineEvent("dis");
                _spinBtn.IsTouchable = false;

                ScatterPopupResult result;
                var response = await _requestor.DoRequest();

                if (response != null)
                {
                    // The chosen feature's Id selects both the wheel stop angle and the reward
                    // entry.
                    var feature = response.ScatterFeatures[response.Choose];
                    // Sectors are counted backwards. Id 3 gives index 7, so the wheel turns to 7 ×
                    // 36 = 252 degrees; Id 0 gives 10, or 360 degrees, a full turn back to zero.
                    var wheelIndex = SectorsCount - feature.Id;
                    result = _mapping[feature.Id];
                    result.FreespinModeId = response.FreeSpinModeId;
                    await SceneParent.WaitAsync(500.0f);
                    SceneParent.FindById<SceneObject>("spin_sound").PostStateMachineEvent(OnStateName);
                    await SceneParent.FindById<SceneObject>("wheel").RotateAsync(2000.0f, 2000.0f, 4500.0f, 0.4f, (wheelIndex) * DegreesPerSector, false);
                    // The center's win state is awaited, so the win animation starts only after it
                    // ends.
                    await SceneParent.FindById<SceneObject>("center").PostStateMachineEventAsync(WinStateName);
                    SceneParent.FindById<SceneObject>("win_animation").PostStateMachineEvent(WinStateName);
                    // Only sectors 3 and 9 map to BonusGame, so only they add the bonus sound.
                    if (result.Type == ScatterPopupResultType.BonusGame)
                    {
                        SceneParent.FindById<SceneObject>("bonus_win_sound").PostStateMachineEvent(OnStateName);
                    }
                    // Keeps the result on screen for a while before the popup closes with it.
                    await SceneParent.WaitAsync(3000.0f);
                }
                else
                {
                    result = new ScatterPopupResult { Type = ScatterPopupResultType.Error };
                }
                DoClose(result);
            }
            catch (Exception)
            {
                if (!_token.IsCancellationRequested)
                {
                    throw;
                }
            }
        }
    }
}
