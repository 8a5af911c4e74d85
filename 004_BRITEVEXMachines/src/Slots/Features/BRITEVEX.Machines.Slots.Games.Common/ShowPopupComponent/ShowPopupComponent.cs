/*
 * Slot component that turns dispatched popup events into shown popups. Builders are registered per
 * event id, and HandleEvent intercepts any SimpleEventWithId whose id has a builder. For such an
 * event, a fresh context is created, the builder's command is executed and its task is awaited.
 * Afterwards CloseMachinePopupEventId is dispatched with the original id, and the event's wait
 * action is marked Skip. The context carries Share, which forwards share requests from popups to
 * the dispatcher as a SlotShareEvent, and GetStopToken, which is read when each command runs.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ViewContext;
using SYDENOR.Common.View;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;
using BRITEVEX.Machines.Settings;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.SlotEventDispatcher.EventData;
using BRITEVEX.Sharing.API.Model;
using BRITEVEX.GameSharing.API.Model;
using SM.TextValueFormatter.Implementation.Container;
using Evtero.Scene.V3;
using BRITEVEX.Machines.SlotEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent
{
  public class ShowPopupComponent : SlotComponentBase, IFeatureCore
  {
    /// <summary>
    /// Must be set before initialization, because OnInitialize reads it to pick the view context.
    /// It is also read each time a context and a showing behavior are created.
    /// </summary>
    public bool UseGlobalViewContext = false;

    private readonly IOverlayFactory _loadingOverlayFactory;
    private readonly MachinesUIFactory _machineUiFactory;
    private readonly Dictionary<string, IShowPopupCommandBuilder> _popupShowCommandBuilders;
    private readonly MachinePopupSharingSettings _machinePopupSharingSettings;

    public ShowPopupComponent(IOverlayFactory loadingOverlayFactory, MachinesUIFactory machineUiFactory, MachinePopupSharingSettings machinePopupSharingSettings)
    {
      _loadingOverlayFactory = loadingOverlayFactory;
      _machineUiFactory = machineUiFactory;
      _popupShowCommandBuilders = new Dictionary<string, IShowPopupCommandBuilder>();
      _machinePopupSharingSettings = machinePopupSharingSettings;
    }

    public void InitData(Dictionary<string, object> data)
    {
      // Registers the jackpot win popup under ReelsJackpotShowPopupEvent. Calling InitData again
      // throws, because AddShowPopupCommandBuilder rejects duplicate ids.
      AddShowPopupCommandBuilder("ReelsJackpotShowPopupEvent", new JackpotShowWinPopupCommandBuilder(new SimpleCashRangeFormatContainer(), isV3: false));
    }

    protected override void OnInitialize()
    {
      base.OnInitialize();

      SetViewContext(UseGlobalViewContext ? GlobalViewContext : GameViewContext);
    }

    protected override bool HandleEvent(Core.Controllers.Infra.Events.IEvent e)
    {
      var simpleEvent = e as SimpleEventWithId;
      // An event of another type, or one with no registered builder, falls through to the base
      // handler.
      if (simpleEvent != null && _popupShowCommandBuilders.ContainsKey(simpleEvent.Id))
      {
        HandleShowPopupEvent(simpleEvent);
        return false; //HandleShowPopupEvent give handle for this event.
      }
      return base.HandleEvent(e);
    }

    public void AddShowPopupCommandBuilder(string eventId, IShowPopupCommandBuilder builder)
    {
      if (string.IsNullOrEmpty(eventId))
      {
        throw new ArgumentException(string.Format("Parameter '{0}' can't be null or empty.", nameof(eventId)));
      }

      // A duplicate id throws instead of replacing the builder, so each event id maps to exactly
      // one builder.
      if (_popupShowCommandBuilders.ContainsKey(eventId))
      {
        throw new ArgumentException(string.Format("'{0}' already exists.", eventId));
      }

      _popupShowCommandBuilders.Add(eventId, builder);
    }

    protected virtual IShowPopupCommandContext CreateShowPopupCommandContext()
    {
      return new ShowPopupCommandContext(_loadingOverlayFactory, _machineUiFactory, this, GetStopToken, Share,
          _machinePopupSharingSettings, GameViewContext, UseGlobalViewContext, GetShowingBehavior(), GameEnvironment.RootScene);
    }

    protected IShowingBehavior<AbstractNode> GetShowingBehavior()
    {
      if (!UseGlobalViewContext)
      {
        return null;
      }

      // Example: a game view with X scale 0.8 gives a snapshot-back behavior with ScaleTo 0.8.
      return SYDENOR.Common.UI.ViewContext.ShowingBehaviors<AbstractNode>.SnapshotBackShowingBehavior().ConfigureScale(setting =>
       setting.ScaleTo = GameViewContext.View.TransformModel.Scale.X);
    }

    /// <summary>
    /// This method is async void, so HandleEvent regains control once the first await yields.
    /// Exceptions thrown here, including the missing-data check, are raised on the synchronization
    /// context rather than to HandleEvent.
    /// </summary>
    private async void HandleShowPopupEvent(SimpleEventWithId simpleEvent)
    {
      var eventData = simpleEvent.Data as WaitActionAndData;
      if (eventData == null)
      {
        throw new ArgumentException(string.Format("Parameter '{0}' can't be null or empty.", nameof(eventData)));
      }

      var context = CreateShowPopupCommandContext();
      var builder = _popupShowCommandBuilders[simpleEvent.Id];

      await ProcessShowPopupCommand(builder, context, (IShowPopupEventInfo)eventData.Data);

      // Runs only after the popup task completes, and only while the environment exists and the
      // controller is alive.
      if (GameEnvironment != null && IsControllerAlive)
      {
        GameEnvironment.SlotEventDispatcher.Dispatch(new SimpleEventWithId("CloseMachinePopupEventId", simpleEvent.Id));
        if (eventData.WaitAction != null)
        {
          eventData.WaitAction.Skip = true;
        }
      }
    }

    private Task ProcessShowPopupCommand(IShowPopupCommandBuilder commandBuilder, IShowPopupCommandContext context, IShowPopupEventInfo showPopupEventInfo)
    {
      var popupShowCommand = commandBuilder.Build(context, showPopupEventInfo);
      if (popupShowCommand == null)
      {
        throw new ArgumentException(string.Format("Command '{0}' can't be null.", nameof(popupShowCommand)));
      }

      // Result is read right after Execute; for ShowUnitPopupCommand it is null until Execute has
      // run.
      popupShowCommand.Execute();
      return popupShowCommand.Result;
    }

    protected Task<BRITEVEX.Sharing.API.Command.ShareResult> Share(ISharing shareDtoObject)
    {
      var eventCompletionSource = new TaskCompletionSource<BRITEVEX.Sharing.API.Command.ShareResult>();
      // The returned task completes only when a handler of SlotShareEvent sets a result on this
      // completion source.
      var slotShareEvent = new SlotShareEvent(eventCompletionSource, shareDtoObject, BRITEVEX.RegistrationReminders.API.Model.RegistrationReminderTriggers.Feature);

      GameEnvironment.SlotEventDispatcher.Dispatch(slotShareEvent);
      return eventCompletionSource.Task;
    }

    protected CancellationToken GetStopToken()
    {
      return StopToken;
    }
  }
}
