/*
 * Builds an interval action that writes one property of a scene node by name. The value is
 * converted from text to a configured primitive type. Node type names map to integer keys into
 * DefaultFunctions.PropertyMaps, which supplies the property holder that does the write. A failed
 * condition or a missing node gives a zero-length empty action, while an unknown value type or
 * node type throws.
 */
using System;
using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Builders.V3.NodeFunctions;
using BRITEVEX.AnimationActions.Text;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class SetValueExec : BaseActionExec
    {
        private string _condition;
        private readonly string _resId;
        private readonly string _property;
        private readonly string _nodeType;
        private readonly string _value;
        private readonly string _valueType;

        /// <summary>
        /// Keys into DefaultFunctions.PropertyMaps for the node types this step supports. Any other
        /// type name is rejected in CreateAction.
        /// </summary>
        Dictionary<string, int> NodeTypes = new Dictionary<string, int>()
        {
            {"ProgressNode", 38},
            {"MultilineBitmapTextNode", 67},
            {"ControlNode", 17},
            {"WidgetNode", 31},
        }; 
        
        /// <summary>
        /// Target types for Convert.ChangeType, keyed by the names used in configuration.
        /// </summary>
        Dictionary<string, Type> ValueTypes = new Dictionary<string, Type>()
        { 
            {"float", typeof(float)},
            {"string", typeof(string)},
            {"int",typeof(int)},
            {"double",typeof(double)},
            {"bool",typeof(bool)},
        }; 
        
        public SetValueExec(string condition, string resId, string property, string value, string nodeType, string valueType)
        {
            _condition = condition;
            _resId = resId;
            _property = property;
            _value = value;
            _nodeType = nodeType;
            _valueType = valueType;
        }

        protected override AbstractIntervalAction CreateAction(AnimationContext context)
        {
            if(!_condition.GetCondition(context.Message))
                return new EmptyIntervalAction(0);

            // Checked after the condition, so an unsupported type only throws when the step would
            // actually run.
            if (!ValueTypes.ContainsKey(_valueType) || !NodeTypes.ContainsKey(_nodeType))
            {
                throw new ArtEngineException("not found " + _valueType + " in ValueTypes or not found " + _nodeType +
                                             " in NodeTypes");
            }
            var node = GetResource<AbstractNode>(_resId, context.Message);

            if (node == null)
            {
                return new EmptyIntervalAction(0);
            }

            var type = NodeTypes[_nodeType];
            var text = _value.ModifyName(context.Message).GetCalcText();
            // Conversion happens while the action is built. Text that doesn't parse, for example
            // "abc" for int, throws a FormatException here rather than when the action plays.
            var value = Convert.ChangeType(text, ValueTypes[_valueType]);
            
            // The property holder is looked up inside the lambda, so PropertyMaps and the property
            // name are only resolved when the action runs.
            return new FuncIntervalAction(()=> ((DefaultFunctions.PropertyMaps[type]).GetPropertyHolder(_property)).SetObject(node, value));
        }
    }
}
