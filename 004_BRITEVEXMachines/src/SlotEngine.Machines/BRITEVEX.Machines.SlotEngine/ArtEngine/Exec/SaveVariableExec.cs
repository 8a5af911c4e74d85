/*
 * When its condition holds for the message, stores a value in the shared DataBuilder under a key
 * and then reports completion. The key and the value both go through ModifyName against the
 * context message before saving, so either can depend on message data. base.Exec runs before the
 * condition check, so it runs even when nothing is saved.
 */
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using BRITEVEX.Machines.SlotEngine.Builders;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class SaveVariableExec : BaseExec
    {
        private readonly string _condition;
        private readonly string _saveAs;
        private readonly DataBuilder _builder;
        private readonly string _value;
        
        public SaveVariableExec(string condition, string saveAs, string value, DataBuilder builder) : base(null)
        {
            _condition = condition;
            _value = value;
            _saveAs = saveAs;
            _builder = builder;
        }
        
        public override void Exec(AnimationContext context)
        {
            base.Exec(context);

            if (!_condition.GetCondition(context.Message))
            {
                context.Ended();
                return;
            }

            var saveAs = _saveAs.ModifyName(context.Message);
            var value = _value.ModifyName(context.Message);

            _builder.Save( saveAs, value);
            context.Ended();
        }
    }
}
