/*
 * Builds the per-medal animations shown inside the medals explorer dialog. Initialize maps each
 * configured medal ID to its icon node and to a holder node with the same ID suffix, and
 * optionally finds a sound player. Both later methods look nodes up by MedalDto.MedalId and
 * HolderId in those dictionaries, so every ID they get must be one of the constructor's IDs. The
 * init action places and resets all icons at once. The update action runs one series per medal,
 * with all the series in parallel.
 */
using Evtero.Actions.Interval;
using Evtero.Fsm;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.Hierarchy;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.AnimationActions.Text;
using BRITEVEX.Machines.Slots.Components.Actions;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.Medals;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Networking.Model;
using ReelsEngine.BaseGame.StateMachine.States;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Common.Medals {
    /// <summary>
    /// Билдер, который создаёт анимации для мед.
    /// </summary>
    public class MedalsAnimationBuilder {
        /// <summary>
        /// Все ID активируемых мед, которые нужно показать. Предварительно нужно отфильтровать по ActivatedProgressives
        /// </summary>
        private readonly int[] _medals;
        /// <summary>
        /// When true, Initialize fetches the first sound player under "medal_collected_sound", and
        /// each medal's update series plays it once.
        /// </summary>
        private readonly bool _needPlayMedalCollectedSound;
        /// <summary>
        /// Icon nodes keyed by medal ID, found as "icon_{id}" inside the dialog.
        /// </summary>
        private readonly Dictionary<int, ControlNode> _medalItems = new Dictionary<int, ControlNode>();
        /// <summary>
        /// Holder nodes keyed by the same IDs, found as "holder_{id}"; an icon goes into another
        /// medal's holder whenever HolderId differs from MedalId.
        /// </summary>
        private readonly Dictionary<int, ContainerNode> _holders = new Dictionary<int, ContainerNode>();
        private SoundPlayerNode _medalCollectedSound;

        public MedalsAnimationBuilder(int[] medals, bool needPlayMedalCollectedSound) {
            _medals = medals;
            _needPlayMedalCollectedSound = needPlayMedalCollectedSound;
        }

        public void Initialize(ContainerNode rootScene) {
            var holdersParent = rootScene.FindById<ContainerNode>("medals_explorer_dialog");
            foreach (var medal in _medals) {
                // Dictionary.Add throws on a repeated key, so the medal IDs must be distinct and
                // Initialize can run only once per instance.
                _holders.Add(medal, holdersParent.FindById<ContainerNode>(string.Format("holder_{0}", medal)));
                _medalItems.Add(medal, holdersParent.FindById<ControlNode>(string.Format("icon_{0}", medal)));
            }

            if (_needPlayMedalCollectedSound) {
                // First() throws when no sound player sits under that node, so a scene that
                // enables the sound must contain one.
                _medalCollectedSound = rootScene.FindById<AbstractNode>("medal_collected_sound").FindByType<SoundPlayerNode>().First();
            }
        }

        public AbstractIntervalAction CreateInitAnimation(List<MedalDto> medals) {
            var actionBuilder = ParallelActionBuilder.CreateActionBuilder();

            foreach (var medalDto in medals) {
                var medal = _medalItems[medalDto.MedalId]; ;

                // All three steps for every medal go into one parallel action, so even a single
                // medal's reparenting, state and text are not ordered among themselves.
                actionBuilder.Add(new AddChildToHolderAction(_holders[medalDto.HolderId], medal, true));
                actionBuilder.Add(new ChangeStateAction("static", () => medal.StateMachine, false));
                actionBuilder.Add(new ChangeTextAction(medalDto.MedalsAmount.ToString(), () => medal, false));
            }

            return actionBuilder.Build();
        }

        public AbstractIntervalAction CreateUpdateAnimation(List<MedalDto> medals) {
            var actionBuilder = ParallelActionBuilder.CreateActionBuilder();

            foreach (var medalDto in medals) {
                var medal = _medalItems[medalDto.MedalId];

                var seriesBuilder = SeriesActionBuilder.CreateActionBuilder();

                // Only a medal's first animation moves its icon into the holder; later updates
                // expect it to be there already.
                if (medalDto.IsFirstAnimation) {
                    seriesBuilder.Add(new AddChildToHolderAction(_holders[medalDto.HolderId], medal, true));
                }

                if (_needPlayMedalCollectedSound) {
                    seriesBuilder.Add(new PlaySoundOnceAction(() => _medalCollectedSound, false, true));
                }

                // For example, IsFirstAnimation true gives "anim" and false gives "twink"; the
                // result is passed together with "static" to WaitAndChangeStateAction.
                var stateName = medalDto.IsFirstAnimation ? "anim" : "twink";

                seriesBuilder.Add(new WaitAndChangeStateAction(stateName, "static", medal, true));
                // Because this is a series, the new amount is written only after the state step
                // above.
                seriesBuilder.Add(new ChangeTextAction(medalDto.MedalsAmount.ToString(), () => medal, false));

                // Each medal's series joins the parallel builder, so different medals animate at
                // the same time.
                actionBuilder.Add(seriesBuilder.Build());
            }

            return actionBuilder.Build();
        }
    }
}
