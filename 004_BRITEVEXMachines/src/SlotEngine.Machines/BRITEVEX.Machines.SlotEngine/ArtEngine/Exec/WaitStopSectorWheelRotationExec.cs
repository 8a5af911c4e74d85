/*
 * Builds an action that stops a running sector-wheel animation on a chosen sector and waits until
 * it has stopped. The animation is read from the message under the name
 * StartSectorWheelRotationExec saved it with. The stop sector index is a message-dependent string
 * parsed as an int. With disposal on, a follow-up step deletes the DataBuilder entry and disposes
 * the animation after the stop finishes.
 */
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using Evtero.Actions;
using Evtero.Actions.Interval;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.SectorWheelRotationAnimation;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using BRITEVEX.Machines.SlotEngine.Builders;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class WaitStopSectorWheelRotationExec : BaseActionExec
    {
        private readonly string _animationObjectName;
        private readonly string _stopSectorIndex;
        private readonly bool _disposeAnimationObject;
        private readonly DataBuilder _builder;
        public WaitStopSectorWheelRotationExec(string animationObjectName, string stopSectorIndex, bool disposeAnimationObject, DataBuilder builder)
        {
            _animationObjectName = animationObjectName;
            _stopSectorIndex = stopSectorIndex;
            _disposeAnimationObject = disposeAnimationObject;
            _builder = builder;
        }
        
        protected override AbstractIntervalAction CreateAction(AnimationContext context)
        {
            var sectorWheelRotationAnimation = context.Message.GetMessage<SectorWheelRotationAnimation>(_animationObjectName);
            // Parsed while the action is built, so text that isn't an integer throws a
            // FormatException here.
            var stopSectorIndex = int.Parse(_stopSectorIndex.ModifyName(context.Message));
            

            // The WaitTaskAction is passed as a factory lambda, so StopWheelOnSector is called
            // when GCFriendlyLazyAction invokes it rather than while this method runs.
            var stopWheelAction = new GCFriendlyLazyAction(()=> new WaitTaskAction(sectorWheelRotationAnimation.StopWheelOnSector(stopSectorIndex)));
            if (_disposeAnimationObject)
            {
                return new SeriesAction(
                    stopWheelAction,
                    new FuncIntervalAction(()=> DisposeSectorWheelRotationAnimation(context.Message)));
            }

            return stopWheelAction;
        }

        private void DisposeSectorWheelRotationAnimation(IDataMessage message)
        {
            // Looked up again from the message instead of reusing the instance captured in
            // CreateAction. The builder entry is deleted before the animation is disposed.
            var sectorWheelRotationAnimation = message.GetMessage<SectorWheelRotationAnimation>(_animationObjectName);
            _builder.Delete(_animationObjectName);
            sectorWheelRotationAnimation.Dispose();
        }
    }
}
