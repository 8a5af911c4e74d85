/*
 * Turns club progress and pass events into a FIFO queue of UI messages and raises events when the
 * queue changes or a message is taken. A progress message adds one main message, whose type is
 * chosen from its first reward and the club state. It can then add a reminder, followed by one
 * status message for each recognised pass event. Pass state, meaning Passes, max count and earned
 * coins, is updated through the base class before messages are built, because the type choice
 * reads InClub and IsBonusMode. Consumers read the head with GetMessage and remove it with
 * ProccesMessagesQueue.
 */
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.SlotoClub.Model.Dto;

using System;
using System.Collections.Generic;
using System.Linq;


namespace BRITEVEX.Shared.SlotoClub.Model {
  public class SlotoClubMessageModel : SlotoClubModelBase {
    private readonly Queue<ISlotoClubMessage> _messages;
    private readonly RenvatraAnalytics _analytics;

    /// <summary>
    /// The empty delegates let both events be raised without null checks when there are no
    /// subscribers.
    /// </summary>
    public event Action SlotoClubMessagesUpdated = delegate { };
    public event Action<ISlotoClubMessage> SlotoClubMessageIsShowing = delegate { };

    public SlotoClubMessageModel(SlotoClubSettings settings, RenvatraAnalytics analytics)
        : base(settings) {
      _messages = new Queue<ISlotoClubMessage>();
      _analytics = analytics;
    }

    public bool IsMessagesEmpty {
      get { return _messages.Count == 0; }
    }

    /// <summary>
    /// Only refreshes pass state. It enqueues nothing, so the UpdateMessageQueue overload for
    /// progress messages must be called separately.
    /// </summary>
    public override void UpdateData(SlotoClubProgressMessage messageData) {
      UpdateEarnedCoins(messageData.expectedCoins);
      UpdatePasses(messageData.passes);
      UpdateExpiredLastPassInfo(messageData.passEvents);
    }

    public override void UpdateData(SlotoClubDataDto slotoClubData) {
      MaxSlotoClubPassCount = slotoClubData.commonConfigs.maxPasses;
      UpdateEarnedCoins(slotoClubData.expectedCoins);
      UpdatePasses(slotoClubData.passes);
      UpdateExpiredLastPassInfo(slotoClubData.passEvents);
      // Runs last, so status messages see the pass state that was just set.
      UpdateMessageQueue(slotoClubData);
    }

    /// <summary>
    /// Peeks without removing. On an empty queue Queue.Peek throws, so check IsMessagesEmpty first.
    /// </summary>
    public ISlotoClubMessage GetMessage { get { return _messages.Peek(); } }

    public void UpdateMessageQueue(SlotoClubProgressMessage messageData) {
      // Scopes are updated before GetMessageType and CheckAddRemindMessages consult
      // SlotoClubSettings with the same clubPoints.
      UpdateMessageScopes(messageData.passEvents, messageData.clubPoints);
      // A message with no rewards uses "UNKNOWN", which matches neither reward-specific type and
      // falls through to the club-state checks.
      var rewardType = messageData.rewards != null && messageData.rewards.Length > 0
                       ? messageData.rewards[0].rewardType
                       : "UNKNOWN";
      var newMessage = new SlotoClubMessageDto(GetMessageType(rewardType, messageData.clubPoints),
                                               messageData);
      AddToMessageQueue(newMessage);
      // The queue order is main message, then optional reminder, then status messages in
      // SlotoClubPassEventsOrder order.
      CheckAddRemindMessages(newMessage.Type, messageData.clubPoints);
      CheckAddClubStatusMessages(messageData);
      SlotoClubMessagesUpdated();
    }

    public void UpdateMessageQueue(SlotoClubDataDto data) {
      UpdateMessageScopes(data.passEvents, data.clubPoints);
      CheckAddClubStatusMessages(data);
      SlotoClubMessagesUpdated();
    }

    private void CheckAddClubStatusMessages(SlotoClubDataBase data) {
      var sortedPassEvents= SortPassEvents(data.passEvents);
      foreach (var passEvent in sortedPassEvents) {      
        var messageType = SlotoClubSettings.StatusMessagesMap[passEvent.eventType];
        // One analytics event is logged for each recognised pass event, with clubPoints and coins
        // formatted by ToString.
        _analytics.LogEvent(ES.ClubPassExpairedResponseEvent(
                                 passEvent.clubPoints.ToString(),
                                 passEvent.coins.ToString()));
        AddToMessageQueue(new SlotoClubMessageDto(messageType, null));
      }
    }

    /// <summary>
    /// Keeps at most the first event of each type listed in SlotoClubPassEventsOrder, in that
    /// order. Types that are not listed are dropped, and null input gives an empty list.
    /// </summary>
    public List<SlotoClubPassEvents> SortPassEvents(SlotoClubPassEvents[] passEvents) {
      var sortPassEvents = new List<SlotoClubPassEvents>();
      if (passEvents == null) {
        return sortPassEvents;
      }

      foreach (var passEventOrder in SlotoClubSettings.SlotoClubPassEventsOrder) {
        var passEvent = passEvents.FirstOrDefault(p => p.eventType == passEventOrder);
        if (passEvent != null) {
          sortPassEvents.Add(passEvent);
        }
      }
      return sortPassEvents;
    }

    public ISlotoClubMessage ProccesMessagesQueue() {
      // Queue.Dequeue throws on an empty queue. Listeners are told about the message before it is
      // returned.
      var item = _messages.Dequeue();
      SlotoClubMessageIsShowing(item);
      return item;
    }

    private void AddToMessageQueue(ISlotoClubMessage message) {
      _messages.Enqueue(message);
    }

    private void CheckAddRemindMessages(SlotoClubMessageType messageType, double clubPoints) {
      // A reminder follows only message types listed in MessagesWithAdditionalInfo, and only when
      // the same state conditions that GetMessageType checks also hold.
      if (SlotoClubSettings.MessagesWithAdditionalInfo.Contains(messageType)
          && ((!InClub && SlotoClubSettings.IsNeedShowGainClubPointsWithGoalMessage(clubPoints))
              || (IsBonusMode && SlotoClubSettings.IsNeedShowGainClubPointsWithCoinsMessage(clubPoints)))) {
        var remindMesType = GetRemindMessageType();
        if (remindMesType != SlotoClubMessageType.Unknown) {
          AddToMessageQueue(new SlotoClubMessageDto(remindMesType, null));
        }
      }
    }

    private SlotoClubMessageType GetMessageType(string rewardType, double clubPoints) {
      // Checks run in priority order: raffle and spin-bet rewards win over the club-state checks,
      // and bonus mode is checked before the not-in-club goal.
      if(rewardType == "LEVEL_UP_RAFFLE") {
        return SlotoClubMessageType.GainedRaffleClubPoints;
      }
      if (rewardType == "SPIN_BETS_ACCUMULATION") {
        return SlotoClubMessageType.GainedClubPointsForSpins;
      }
      if (IsBonusMode && SlotoClubSettings.IsNeedShowGainClubPointsWithCoinsMessage(clubPoints)) {
        return SlotoClubMessageType.GainedClubPointsWithEarnedCoins;
      }
      if (!InClub && SlotoClubSettings.IsNeedShowGainClubPointsWithGoalMessage(clubPoints)) {
        return SlotoClubMessageType.GainedClubPointsWithGoal;
      }
      return SlotoClubMessageType.GainedClubPoints;
    }

    private SlotoClubMessageType GetRemindMessageType() {
      if (!InClub) {
        return SlotoClubMessageType.GoalClubPoints;
      }
      // A coins reminder needs bonus mode and a positive coin amount. A member outside bonus mode
      // gets Unknown, which callers treat as no message.
      if (IsBonusMode && this.EarnedCoinsInBonusMode > double.Epsilon) {
        return SlotoClubMessageType.EarnedCoins;
      }
      return SlotoClubMessageType.Unknown;
    }

    private void UpdateMessageScopes(SlotoClubPassEvents[] passEvents, double clubPoints) {
      if (passEvents == null) {
        return;
      }
      // ACHIEVED has priority. The last-available-pass event counts only when no ACHIEVED event
      // exists and the model is in bonus mode.
      var isTransferedToTheNextPass = passEvents.Any(i => i.eventType == "ACHIEVED");
      var isReleasedMaxPass = !isTransferedToTheNextPass && IsBonusMode
                              && passEvents.Any(i => i.eventType == "ACHIEVED_LAST_AVAILABLE_PASS");
      if (isTransferedToTheNextPass) {
        SlotoClubSettings.SetCurrentGoalMessageScope(clubPoints);
      }
      else if (isReleasedMaxPass) {
        SlotoClubSettings.SetCurrentGainBonusModeMessageScope(clubPoints);
      }
    }

    public void ShowReminderMessage() {
      var remindMesType = GetRemindMessageType();
      if (remindMesType != SlotoClubMessageType.Unknown) {
        AddToMessageQueue(new SlotoClubMessageDto(remindMesType, null));
        SlotoClubMessagesUpdated();
      }
    }

    public void ShowOnStartReminderMessage() {
      // The reminder at startup is suppressed while SlotoClubSettings is in tooltip hidden mode.
      if (!SlotoClubSettings.IsTooltipHiddenMode) {
        ShowReminderMessage();
      }
    }
  }
}
