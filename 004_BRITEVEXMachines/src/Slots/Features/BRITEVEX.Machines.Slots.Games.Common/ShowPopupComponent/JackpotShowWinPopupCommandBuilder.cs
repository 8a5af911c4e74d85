/*
 * Builds the command that shows the reels jackpot win popup. The event info's jackpot index
 * selects the scene path. Its prize pool and the optional formatter go into a
 * ReelsJackpotInitializeWinPopupCommand, which is wrapped in a ShowUnitPopupCommand.
 */
using BRITEVEX.Machines.Slots.Games.Common.Commands.ReelsJackpot;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.ReelsJackpot;
using SM.TextValueFormatter.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ReelsJackpot;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent
{
  public class JackpotShowWinPopupCommandBuilder : IShowPopupCommandBuilder
  {
    private readonly IValueFormatter _formatter;


    public JackpotShowWinPopupCommandBuilder(IValueFormatter formatter = null, bool isV3 = false)
    {
      _formatter = formatter;
    }

    public BRITEVEX.Machines.Slots.Games.Common.Commands.Base.ICommandWithResult<System.Threading.Tasks.Task> Build(IShowPopupCommandContext context, IShowPopupEventInfo showPopupEventInfo)
    {
      // Event info of any other type makes this cast throw InvalidCastException.
      var eventInfo = (ReelsJackpotShowPopupEventInfo)showPopupEventInfo;
      return CreateCommand<ReelsJackpotWinPopupBase>(context, eventInfo);
    }

    /// <summary>
    /// Passes the context's DefaultShowingBehavior, which is null unless the component uses the
    /// global view context.
    /// </summary>
    protected ShowUnitPopupCommand<T> CreateCommand<T>(IShowPopupCommandContext context, ReelsJackpotShowPopupEventInfo info) where T : ReelsJackpotWinPopupBase
    {
      return new ShowUnitPopupCommand<T>(
          context.Controller,
          context.LoadingOverlayFactory,
          new ReelsJackpotInitializeWinPopupCommand<T>(GetPopupPath(info), context.MachineUiFactory, info.PrizePool, _formatter),
          context.StopTokenSource,
          context.DefaultShowingBehavior);
    }

    protected virtual string GetPopupPath(ReelsJackpotShowPopupEventInfo info)
    {
      // Example: JackpotIndex 2 gives slot/popups/jackpotWin/scene_2.object. A subclass can
      // override this method to use other paths.
      return $"slot/popups/jackpotWin/scene_{info.JackpotIndex}.object";
    }
  }
}
