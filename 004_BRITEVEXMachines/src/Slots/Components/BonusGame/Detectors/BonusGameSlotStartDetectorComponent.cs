/*
 * Announces configured bonus game types when the slot starts. InitData reads the type list and an
 * optional start kind. OnInitialize appends the game's suffix from BonusGameSlotUtil to each type.
 * If the start game response is in a state enabled by the start-kind flags, it then raises one
 * BonusGameDetected event per type. When no types are configured, nothing is raised.
 */
using ArtEngine.Core;
using BonusGame.Api.Model.Dto;
using Evtero.Ext;
using BRITEVEX.Games.API.Games;
using BRITEVEX.Machines.Slots.Components.BonusGame.Contracts;
using BRITEVEX.Machines.Slots.Components.BonusGame.Utils;
using System;

namespace BRITEVEX.Machines.Slots.Components.BonusGame.Detectors
{
    public class BonusGameSlotStartDetectorComponent : SlotComponentBase, IBonusGameDetector
    {
        private string[] _bonusGameTypes;
        private readonly IGamesRepository _gameRepository;
        private SlotStartDetectorType _slotStartDetectorType;

        public event Action<BonusGameData> BonusGameDetected = a => { };

        public BonusGameSlotStartDetectorComponent(IGamesProvider gameProvider)
        {
            _gameRepository = gameProvider.GamesRepository;
            // The default flag set covers regular, free-spin and respin starts but leaves bonus
            // starts out.
            _slotStartDetectorType = SlotStartDetectorType.Regular | SlotStartDetectorType.FreeSpins |
                                     SlotStartDetectorType.Respin;
        }

        /// <summary>
        /// Replaces the whole flag set rather than adding to it.
        /// </summary>
        public void SetSlotStartType(SlotStartDetectorType slotStartDetectorType)
        {
            _slotStartDetectorType = slotStartDetectorType;
        }

        public void SetBonusGameTypes(params string[] bonusGameTypes)
        {
            _bonusGameTypes = bonusGameTypes;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            if (_bonusGameTypes != null)
            {
                string postfix = BonusGameSlotUtil.GetPrefix(_gameRepository.GetById(GameId));
                if (!string.IsNullOrEmpty(postfix))
                {
                    for (int i = 0; i < _bonusGameTypes.Length; i++)
                    {
                        // The string is appended in place, so with "_x" from GetPrefix a type
                        // "wheel" becomes "wheel_x" in the stored array too.
                        _bonusGameTypes[i] = _bonusGameTypes[i] + postfix;
                    }
                }

                if (ShouldDetect())
                {
                    foreach (var gameType in _bonusGameTypes)
                    {
                        // Slot-start detections carry an empty game uid, unlike those built from
                        // response triggers.
                        BonusGameDetected.Invoke(new BonusGameData(string.Empty, 0, gameType,
                            BonusLaunchModes.None));
                    }
                }
            }
        }

        private bool ShouldDetect()
        {
            bool isDetectFreeSpins = StartGameResponse.Spin.NextSpinWillBeFreeSpin &&
                                     _slotStartDetectorType.HasFlag(SlotStartDetectorType.FreeSpins);

            // A regular next spin counts only when no respin is pending, so a pending respin is
            // detected only through the Respin flag.
            bool isDetectRegular = StartGameResponse.Spin.NextSpinWillBeRegular &&
                                   !StartGameResponse.Respin.NextSpinWillBeRespin &&
                                   _slotStartDetectorType.HasFlag(SlotStartDetectorType.Regular);

            bool isDetectRespins = StartGameResponse.Respin.NextSpinWillBeRespin &&
                                   _slotStartDetectorType.HasFlag(SlotStartDetectorType.Respin);

            bool isDetectBonus = StartGameResponse.IsBonus &&
                                _slotStartDetectorType.HasFlag(SlotStartDetectorType.Bonus);

            // Any one enabled state is enough. With only the FreeSpins flag set, for example, a
            // start whose next spin is regular raises nothing.
            return isDetectFreeSpins || isDetectRegular || isDetectRespins || isDetectBonus;
        }

        public override void InitData(System.Collections.Generic.Dictionary<string, object> data)
        {
            if (data.ContainsKey("bonusGameTypes"))
            {
                SetBonusGameTypes(BRITEVEX.Machines.SlotEngine.SlotEngineExt.GetStringArr(data["bonusGameTypes"]));
            }

            if (data.ContainsKey("slotStartType"))
            {
                var stype = Convert.ToString(data["slotStartType"]);
                // The config holds a single start kind, so this setting narrows detection to that
                // one state; an unknown value leaves the default flag set.
                switch (stype)
                {
                    case "regular": SetSlotStartType(SlotStartDetectorType.Regular);
                        break;
                    case "freeSpins": SetSlotStartType(SlotStartDetectorType.FreeSpins);
                        break;
                    case "respin": SetSlotStartType(SlotStartDetectorType.Respin);
                        break;
					case "bonus": SetSlotStartType(SlotStartDetectorType.Bonus);
						break;
                }
            }
        }
    }
}
