/*
 * Floating popup that counts free spins upward. StartAnimation reads the counts and posts the
 * timer's play0 state. Once that state's enter action is done, a ProgressAnimator drives every
 * txt_freeSpins text from the start count toward the total, over the play1 state's duration cast
 * to int.
 */
using System.Collections.Generic;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Utils;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Common;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.CounterPopup
{
  public class CounterFloatingPopup : SimpleFloatingPopup
  {
    private const string Play0State = "play0";
    private const string Play1State = "play1";

    private readonly List<AbstractNode> _freeSpinsTexts;
    private readonly ControlNode _timer;
    private readonly Evtero.Fsm.AbstractState _timer0State;
    private readonly int _countingDuration;

    private ProgressAnimator _progressAnimator;
    private int _fsCount;
    private int _startFsCount;

    public CounterFloatingPopup(ContainerNode rootSceneObject, Evtero.Content.IHierarchicContentManager contentManager)
        : base(rootSceneObject, contentManager)
    {
      // All texts with this id are updated together, and they stay empty until counting begins.
      _freeSpinsTexts = rootSceneObject.FindAllById<AbstractNode>("txt_freeSpins");
      _freeSpinsTexts.ChangeText(string.Empty);

      _timer = rootSceneObject.FindById<ControlNode>("timer");
      _timer0State = _timer.StateMachine.FindStateById(Play0State);
      _countingDuration = (int)_timer.FindStateDuration(Play1State);
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
      // _progressAnimator is created only in Timer0OnDone, so it is still null here if play0 never
      // finished.
      _progressAnimator.DisposeIfNotNull();
    }

    public override void StartAnimation(IShowPopupEventInfo showPopupEventInfo)
    {
      var info = (CounterFloatingPopupEventInfo)showPopupEventInfo;
      _fsCount = info.FsCount;
      _startFsCount = info.StartFsCount;

      // The handler is attached before play0 is posted, so the Done notification of that state's
      // enter action reaches Timer0OnDone.
      _timer0State.EnterAction.Done += Timer0OnDone;
      _timer.PostStateMachineEvent(Play0State);

      base.StartAnimation(showPopupEventInfo);
    }

    private void Timer0OnDone()
    {
      _timer0State.EnterAction.Done -= Timer0OnDone;

      // Example: StartFsCount 5 and FsCount 10 start the text at 6 and animate it to 15. The
      // handler removes itself first, so it runs once per StartAnimation.
      _progressAnimator = new ProgressAnimator(FramePulse, _startFsCount + 1, v => _freeSpinsTexts.ChangeText(v));
      _progressAnimator.Animate(_startFsCount + _fsCount, _countingDuration);
    }
  }
}
