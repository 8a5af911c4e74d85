/*
 * Creates a sector-wheel rotation animation for a node and starts it spinning in the configured
 * direction. Exec builds the animation from the resource node and the sector count and saves it in
 * the DataBuilder under a name, all before base.Exec runs. CreateAction reads the animation back
 * from the message under that same name, so the save in Exec has to come first.
 * WaitStopSectorWheelRotationExec later uses the same name to stop the wheel.
 */
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions.SectorWheelRotationAnimation;
using BRITEVEX.CommonViews.Rotation;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using BRITEVEX.Machines.SlotEngine.Builders;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class StartSectorWheelRotationExec : BaseActionExec
    {
        private readonly string _resId;
        private readonly int _sectorCount;
        private readonly WheelSpinDirection _wheelSpinDirection;
        private readonly string _animationObjectName;
        private readonly DataBuilder _builder;
        
        private SectorWheelRotationAnimation _sectorWheelRotationAnimation;

        public StartSectorWheelRotationExec(string resId, int sectorCount, bool isClockwise, string animationObjectName, DataBuilder builder)
        {
            _resId = resId;
            _sectorCount = sectorCount;
            // The flag is mapped to a direction once: true gives clockwise, false gives
            // counter-clockwise.
            _wheelSpinDirection = isClockwise ? WheelSpinDirection.Clockwise : WheelSpinDirection.CounterClockwise;
            _animationObjectName = animationObjectName;
            _builder = builder;
        }
        
        public override void Exec(AnimationContext context)
        {
            // No condition is checked here, so the animation is built and saved on every run.
            var controlNode = GetResource<AbstractNode>(_resId, context.Message);
            _sectorWheelRotationAnimation = SectorWheelRotationAnimationBuilder
                .CreateBuilder(controlNode, _sectorCount)
                .Build();
            _builder.Save(_animationObjectName, _sectorWheelRotationAnimation);
            base.Exec(context);
        }
        
        protected override AbstractIntervalAction CreateAction(AnimationContext context)
        {
            var sectorWheelRotationAnimation = context.Message.GetMessage<SectorWheelRotationAnimation>(_animationObjectName);
            
            return new FuncIntervalAction(() => { sectorWheelRotationAnimation.StartWheel(_wheelSpinDirection); });
        }

        public override void Dispose()
        {
            base.Dispose();
            // Drops only this step's reference. The entry saved in the DataBuilder stays until
            // something else removes it, such as WaitStopSectorWheelRotationExec with disposal on.
            _sectorWheelRotationAnimation = null;
        }
    }
}
