/*
 * Runs one named step of an animation sequence when its condition holds for the context message.
 * The step either plays a named animation through AnimationManager and reports completion from its
 * callback, or calls an Action stored in the message under that name and reports completion at
 * once. A false condition reports completion without running anything.
 */
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class RunExec : BaseExec
    {
        public const string DefaultVariant = "animation";
        private readonly string _condition;
        private readonly string _name;
        private readonly string _type;
        
        public RunExec(string condition, string name, string type) : base(null)
        {
            _condition = condition;
            _name = name;
            // A null or empty type falls back to "animation". Other values are lower-cased, so
            // "Function" matches the "function" case below.
            _type = string.IsNullOrEmpty(type) ? DefaultVariant : type.ToLower();
        }

        public override void Exec(AnimationContext context)
        {
            if (!_condition.GetCondition(context.Message))
            {
                context.Ended();
                return;
            }

            base.Exec(context);
            // Copied into a local so that the completion callback calls the delegate held at this
            // moment.
            var ended = context.Ended;
            
            switch (_type)
            {
                case DefaultVariant:
                    AnimationManager.PlayAnimation(context.FeatureId,
                        _name,
                        context.Trigger,
                        context.Message,
                        () => { ended(); });
                    break;
                
                case "function":
                    context.Message.GetMessage<System.Action>(_name)();
                    context.Ended();
                    break;
                
                default:
                        // Any type other than the two cases throws, so a misspelled type fails
                        // when the step executes, not when it is constructed.
                        throw new ArtEngineException("is not need params");
            }
        }
    }
}
