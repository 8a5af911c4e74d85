/*
 * Builds an interval action that stops a SoundPlayerNode looked up by resource id when the
 * condition holds, and otherwise returns a zero-length empty action. The node is resolved while
 * the action is built, and Stop is only called when the action runs.
 */
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{    
    public class StopSoundExec : BaseActionExec
    
    {
        private readonly string _resId;
        private readonly string _condition;
        
        public StopSoundExec(string condition, string resId)
        {
            _condition = condition;
            _resId = resId;
        }
        protected override AbstractIntervalAction CreateAction(AnimationContext context)
        {
            if(!_condition.GetCondition(context.Message))
                return new EmptyIntervalAction(0);
            var node = GetResource<SoundPlayerNode>(_resId, context.Message);
            return new FuncIntervalAction(()=>node.Stop());
        }
    }
}
