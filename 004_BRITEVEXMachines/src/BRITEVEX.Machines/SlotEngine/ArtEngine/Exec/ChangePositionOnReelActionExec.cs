/*
 * Builds, when the configured condition holds for the animation message, an interval action that
 * moves a resource node to a reel and line within the PositionOnReelsDto carried by the message
 * for one game field. Reel, line and game field are configured strings resolved against the
 * message and parsed as integers. Optionally the node is first placed under a new ReferenceNode,
 * and the action then moves that wrapper.
 */
using BRITEVEX.Machines.SlotEngine.ArtEngine.Exec;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using Evtero;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;
using ReelsEngine;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class ChangePositionOnReelActionExec : BaseActionExec
    {
        private readonly string _resId;
        private readonly string _positions;
        private readonly string _reel;
        private readonly string _line;
        private readonly string _gameField;
        private readonly string _condition;
        private readonly bool _wrapIcon;

        public ChangePositionOnReelActionExec(string condition, string resId, string positions, string reel, string line, string gameField,
            ResourceManager resourceManager = null, IFramePulse pulse = null, string wrapIcon = "") : base(resourceManager, pulse)
        {
            _condition = condition;
            _resId = resId;
            _positions = positions;
            _reel = reel;
            _line = line;
            _gameField = gameField;
            // bool.TryParse leaves _wrapIcon false for an empty, null or non-boolean string, so
            // wrapping is off unless the text parses as true.
            bool.TryParse(wrapIcon, out _wrapIcon);
        }

        protected override AbstractIntervalAction CreateAction(AnimationContext context)
        {
            // A false condition yields a zero-length empty action instead of null, so the caller
            // always gets an action to run.
            if (!SlotEngineExt.GetCondition(_condition, context.Message))
                return new EmptyIntervalAction(0);
            var reelId = int.Parse((SlotEngineExt.ModifyName(_reel, context.Message)));
            var lineId = int.Parse((SlotEngineExt.ModifyName(_line, context.Message)));
            // An empty or whitespace game field string selects field 0.
            var gameField = string.IsNullOrWhiteSpace(_gameField) ? 0 : int.Parse(SlotEngineExt.ModifyName(_gameField, context.Message));
            var position = context.Message.GetMessage<PositionOnReelsDto>("PositionOnReelsDto").GetPositionOnReelsEngineDto(gameField);
            ControlNode res = GetResource<ControlNode>(_resId, context.Message);
            if (!_wrapIcon) return new ChangePositionOnReelAction(position, reelId, lineId, () => res);

            // Wrapping changes the scene graph when the action is created, not when it runs: the
            // icon is detached from its parent, added under the new ReferenceNode, and that node
            // is added to the former parent.
            ReferenceNode bonusIcons = WrapIcon(res);
            
            return new ChangePositionOnReelAction(position, reelId, lineId, () => bonusIcons);
        }

        
        /// <summary>
        /// The icon must have a Parent, since it is used without a check.
        /// </summary>
        protected ReferenceNode WrapIcon(ContainerNode icon)
        {
            ReferenceNode referenceNode = new ReferenceNode(icon.Game, 0);
            ContainerNode container = icon.Parent;
            container.RemoveChild(icon);
            referenceNode.AddChild(icon);
            container.AddChild(referenceNode);
            return referenceNode;
        }

    }
}
