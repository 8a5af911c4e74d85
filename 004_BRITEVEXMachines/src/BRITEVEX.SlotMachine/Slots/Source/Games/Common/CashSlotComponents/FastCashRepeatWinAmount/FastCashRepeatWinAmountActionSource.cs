/*
 * Builds the on-screen actions for the repeat-win-amount Fast Cash feature. OnInitialize must run
 * first, because both action factories read the fields it sets. It finds the "txt_repeat_win" text
 * node in the root scene and the first sound player under "coin_grab_start" in the sound scene,
 * and it creates a range formatter. FillAnimationSets maps two names to factories. "Anim Set"
 * reads the multi-engine view DTO and writes the formatted RepeatWinAmount of the first non-null
 * engine DTO into the text node, while "sound_anim" plays the start sound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions.Text;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.FastCash;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using SM.TextValueFormatter;
using SM.TextValueFormatter.Implementation.Container;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.FastCashRepeatWinAmount
{
    internal class FastCashRepeatWinAmountActionSource : FeatureActionSourceBase
    {
        private TextRendererNode _winAmountText;
        private RangeFormatContainer _textFormatter;
        private SoundPlayerNode _startSound;

        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
            {
                {"Anim Set", AnimSetFunc},
                {"sound_anim", SoundAnimFunc}
            };
        }

        private AbstractIntervalAction SoundAnimFunc(IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext actionFeatureContext)
        {
            return new PlaySoundAction(_startSound);
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            _winAmountText = featureInitializeContext.RootScene.BfSearch<TextRendererNode>("txt_repeat_win");
            _textFormatter = new RangeFormatContainer(RangeFormatterInfoPresets.DefaultRangeFormatterInfos);
            // First() throws InvalidOperationException if the container holds no SoundPlayerNode,
            // so the sound scene must contain one under that node.
            _startSound = featureInitializeContext.SoundScene.BfSearch<ContainerNode>("coin_grab_start")
                .FindByType<SoundPlayerNode>().First();
        }

        private AbstractIntervalAction AnimSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext actionFeatureContext)
        {
            var currentFeatureViewDto = (MultiEngineDto<FastCashFeatureModelDto>) featureBuilderViewInfo.CurrentFeatureViewDto;

            var actionBuilder = SeriesActionBuilder.CreateActionBuilder();

            // Only the first non-null engine DTO is read, so for engines [null, dtoB, dtoC] the
            // text shows the amount from dtoB. First throws if all entries are null, and the cast
            // requires that DTO to be a FastCashRepeatWinAmountFeatureModelDto.
            actionBuilder.Add(new ChangeTextAction(
                _textFormatter.Format(
                        ((FastCashRepeatWinAmountFeatureModelDto) currentFeatureViewDto.Dtos
                            .First(d => d != null)).RepeatWinAmount),
                () => _winAmountText));

            return actionBuilder.Build();
        }
    }
}
