/*
 * Produces a start or stop icon-animation action for one reel and line, gated by a condition
 * evaluated against the animation message. The reel engine is held lazily and is read only when an
 * action is actually built, so the source it comes from only needs to be ready by then.
 */
using System;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Exec;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using Evtero;
using Evtero.Actions.Interval;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using ReelsEngine.Components.ComponentTypes;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class IconAnimationExec : BaseActionExec
    {
        private readonly Lazy<ReelEngine> _engine;
        private readonly string _reel;
        private readonly string _line;
        private readonly string _anim;
        private readonly string _action;
        private readonly string _condition;

        public IconAnimationExec(string condition, Lazy<ReelEngine> engine, string reel, string line, string anim, string action,
            IFramePulse pulse = null) : base(null, pulse)
        {
            _condition = condition;
            _engine = engine;
            _reel = reel;
            _line = line;
            _anim = anim;
            // The keyword is lowercased once here, so "Start" and "START" also match; a null
            // action string throws at construction.
            _action = action.ToLower();
        }

        protected override AbstractIntervalAction CreateAction(AnimationContext context)
        {
            if (!SlotEngineExt.GetCondition(_condition, context.Message))
                return new EmptyIntervalAction(0);

            var reelId = int.Parse(SlotEngineExt.ModifyName(_reel, context.Message));
            var lineId = int.Parse(SlotEngineExt.ModifyName(_line, context.Message));
            var rEngine = _engine.Value;
            switch (_action)
            {
                case "start":
                    return new StartIconAnimationAction(rEngine, reelId, lineId, _anim);
                case "stop":
                    return new StopIconAnimationAction(rEngine, reelId, lineId, _anim);
            }
            // Any keyword other than start or stop fails only when an action is created, not when
            // the executor is configured.
            throw new NotSupportedException($"Unknown icon animation action '{_action}'");
        }
    }
}
