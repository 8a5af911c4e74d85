/*
 * Builds the jackpot indication's interval actions from a features event DTO by pulling named
 * animation sets of the "JackpotIndication" and "MultiJackpot" features. The before-win-lines
 * series and the preventive panel disable both depend on the same MultiJackpot check. A panel
 * disabled by one is therefore re-enabled at the end of the other's series exactly when that check
 * holds.
 */
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JackpotIndication
{
    public class JackpotAnimationBuilder
    {
        public AbstractIntervalAction BuildUpdateBetAnimation(FeaturesEventDto featuresEventDto)
        {
            // Asks for the "Update Set" of "JackpotIndication". In the action source that set is a
            // zero-duration jump of every indicator to its final amount.
            return new GetFeatureAnimationCommand(featuresEventDto, "JackpotIndication", "Update Set", null).GetCommandResult<AbstractIntervalAction>();
        }

        public virtual AbstractIntervalAction GetFeatureAnimationBeforeWinLines(FeaturesEventDto featuresEventDto, AbstractIntervalAction enablePanel)
        {
            // Series builder: the sets added below run one after another, in the order they are
            // added.
            var builder = CompositeActionBuilder.CreateSeriesActionBuilder(featuresEventDto);
            builder.AddSetIfFeatureAvailable("JackpotIndication", "Anim Set");
            builder.AddSetIfFeatureAvailable("MultiJackpot", "Anim Set");
            // The reset comes after both anim sets. It moves the indicators from the shown
            // (possibly won) amount to the final accumulated one, and enablePanel is added last so
            // the panel returns only after that.
            if (featuresEventDto.IsFeatureAvailable("MultiJackpot"))
            {
                builder.AddSetIfFeatureAvailable("JackpotIndication", "Reset Set");
                builder.Add(enablePanel);
            }
            return builder.Build();
        }
        
        public AbstractIntervalAction PreventiveBottomPanelDisable(FeaturesEventDto featuresEventDto, AbstractIntervalAction disablePanel)
        {
            if (featuresEventDto.IsFeatureAvailable("MultiJackpot"))
            {
                return disablePanel;
            }
            // A zero-length action keeps the caller's sequence usable when MultiJackpot is absent.
            return new EmptyIntervalAction(0);
        }
    }
}
