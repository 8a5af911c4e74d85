/*
 * Waits for an up-touch on a widget, records the clicked node id and item index in the builder,
 * plays a follow-up animation and then ends the step. Exec attaches a touch handler to the widget
 * and a handler to the context's cancellation. Whichever fires first detaches both handlers and
 * ends the step. Handlers are also tracked per widget in _buttonsSubscriptions, so Dispose can
 * detach any still attached.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using BRITEVEX.Machines.SlotEngine.Builders;
using Evtero.Components;
using Evtero.Events;
using Evtero.Scene.V3.Widgets;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class OnClickExec : BaseExec
    {
        private readonly string _condition;
        private readonly string _resId;
        private readonly string _animId;
        private readonly string _index;
        private readonly DataBuilder _builder;
        private Dictionary<WidgetNode, List<Action<WidgetNode, AbstractTouchEvent>>> _buttonsSubscriptions = new Dictionary<WidgetNode, List<Action<WidgetNode, AbstractTouchEvent>>>();
        private List<Action<WidgetNode, AbstractTouchEvent>> _delStore;

        public OnClickExec(string condition, string resId, string animId, string index, DataBuilder builder)
            : base(null)
        {
            _condition = condition;
            _resId = resId;
            _animId = animId;
            _builder = builder;
            _index = index;
        }

        public override void Exec(AnimationContext context)
        {
            var conditionResult = _condition.GetCondition(context.Message);
            // An already cancelled context or a false condition ends the step immediately.
            if (context.CancellationContext.IsCancelled || !conditionResult)
            {
                context.Ended();
                return;
            }

            base.Exec(context);

            var res = GetResource<WidgetNode>(_resId, context.Message);
            if (res == null)
            {
                return;
            }

            // Starting from a no-op delegate lets += combine the real handler onto it.
            var onTouchEvent = new Action<WidgetNode ,AbstractTouchEvent>((a, b) => { });
            // onCancel is declared first so its lambda can unsubscribe itself from Cancelled.
            Action onCancel = null;

            onTouchEvent += (node, e) =>
            {
                // The Func reads onTouchEvent when it is called, not when it is created. It
                // therefore returns the combined delegate assigned by this +=, which is the same
                // instance attached to the widget, so removal matches.
                OnTouch(node, e, context, onCancel, () => onTouchEvent);
            };

            onCancel = () =>
            {
                context.CancellationContext.Cancelled -= onCancel;
                res.TouchEvent -= onTouchEvent;
                RemoveButtonsSubscriptions(res, onTouchEvent);
                context.Ended();
                context.Executing.Remove(this);
            };
            // One list per widget; repeated Exec calls on the same widget add further handlers to
            // it.
            if(!_buttonsSubscriptions.ContainsKey(res))
                _buttonsSubscriptions[res] = new List<Action<WidgetNode, AbstractTouchEvent>>();

            _buttonsSubscriptions[res].Add(onTouchEvent);

            context.CancellationContext.Cancelled += onCancel;
            res.TouchEvent += onTouchEvent;

        }

        private void OnTouch(WidgetNode node, AbstractTouchEvent e, AnimationContext context, Action onCancel,
                             Func<Action<WidgetNode, AbstractTouchEvent>> exec)
        {
            try
            {
                int index;
                try
                {
                    // An empty index key gives 0. Otherwise the message value is stringified and
                    // converted, so "3" gives 3. Any exception during lookup or conversion falls
                    // back to 0.
                    if (_index == string.Empty)
                        index = 0;
                    else
                        index = System.Convert.ToInt32(context.Message.GetMessage<object>(_index).ToString());
                }
                catch
                {
                    index = 0;
                }

                // Only an UpEvent acts; other touch events leave the handler attached and the step
                // pending.
                var upEvent = e as UpEvent;

                if (upEvent != null)
                {
                    _builder?.Save("clickedNodeId", node.Id);
                    _builder?.Save("clickedItemId", index);
                    context.CancellationContext.Cancelled -= onCancel;
                    node.TouchEvent -= exec();

                    RemoveButtonsSubscriptions(node, exec());

                    var animId = _animId.ModifyName(context.Message);
                    // The follow-up animation gets no completion callback, so this step ends right
                    // away instead of waiting for it.
                    AnimationManager.PlayAnimation(context.FeatureId, animId, context.Trigger, context.Message);

                    context.Ended();
                    context.Executing.Remove(this);
                }
            }
            catch (Exception)
            {
                // Breaks into an attached debugger and then rethrows the original exception.
                Debugger.Break();
                throw;
            }
        }

        private void RemoveButtonsSubscriptions(WidgetNode node, Action<WidgetNode, AbstractTouchEvent> func)
        {
            if(_buttonsSubscriptions.ContainsKey(node))
                _buttonsSubscriptions[node].Remove(func);
        }

        /// <summary>
        /// Detaches every handler still tracked for each widget, then empties the lists and the
        /// map.
        /// </summary>
        public override void Dispose()
        {
            foreach (var button in _buttonsSubscriptions)
            {
                foreach (var action in button.Value)
                {
                    button.Key.TouchEvent -= action;
                }
                button.Value?.Clear();
            }
            _buttonsSubscriptions?.Clear();
            base.Dispose();
        }
    }
}
