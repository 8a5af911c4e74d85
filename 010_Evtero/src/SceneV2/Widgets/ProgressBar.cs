/*
 * Keeps a min/value/max Numeric and mirrors its value onto actions gathered once at Initialize
 * from ActionId. Whenever the Numeric reports a change, every gathered action is restarted and
 * stepped to a time derived from the value, and the ValueChange event is raised. Min, Value and
 * Max are registered as properties that write straight into the Numeric.
 */
using System;
using Evtero.Scene;
using Evtero.Graphics;
using Evtero.Actions;
using System.Collections.Generic;

namespace Evtero.SceneV2.Widgets
{
    public class ProgressBar : SceneObject
    {
        event Action<Single> _valueChange;
        /// <summary>
        /// The public event forwards add and remove to the private delegate that OnValueChange
        /// raises.
        /// </summary>
        public event Action<Single> ValueChange{
            add{
                _valueChange += value;
            }
            remove{
                _valueChange -= value;
            }
        }

        List<AbstractIntervalAction> actions;
        Numeric numeric;
		
		static PropertyMap propertyMap = CreatePropertyMap<ProgressBar> ();
		protected override PropertyMap GetPropertyMap ()
		{
			return propertyMap;
		}
		
		protected override void RegisterProperties (PropertyMap map){
			map.Register<ProgressBar, String> ("ActionId", (o, v)=>o.ActionId=v, o=>o.ActionId, null);
			// These setters go to the Numeric, so loading Value can trigger OnValueChange through
			// its ValueChange event.
			map.Register<ProgressBar, Single> ("Min", (o,v)=>o.numeric.Min = v, o=>o.numeric.Min, 0f);
			map.Register<ProgressBar, Single> ("Value", (o,v)=>o.numeric.Value = v, o=>o.numeric.Value, 0f);
			map.Register<ProgressBar, Single> ("Max", (o,v)=>o.numeric.Max = v, o=>o.numeric.Max, 1f);
			
			base.RegisterProperties (map);
		}

        public ProgressBar() { }

        public ProgressBar (Game game, Evtero.Content.IContentManager manager)
            : base (game, manager)
        {
            actions = new List<AbstractIntervalAction> ();
            numeric = new Numeric ();
            // Max starts at 1, matching the registered default for Max.
            numeric.Max = 1;
			
			numeric.ValueChange += OnValueChange;
        }
		
		public String ActionId{set;get;}

        public Numeric Numeric { get { return numeric; } }

        public override void Initialize ()
        {
            // Actions are gathered only on first initialization, and only when ActionId is set.
            if (!IsInitialized) {
                if (!String.IsNullOrEmpty (ActionId)) {
                    BuildersHelper.CollectSingleAction (this, ActionId, actions);
                }
                base.Initialize ();
            }
        }

        protected void OnValueChange (Single min, Single value, Single max)
        {
            for (int i = 0, icount = actions.Count; i < icount; i++) {
                // The step time comes from Numeric.Scale with 0 and the action's duration as the
                // range. Begin then Step puts each action straight at that point rather than
                // playing it.
                Single t = numeric.Scale (0, actions [i]._duration);
                actions [i].Begin ();
                actions [i].Step (t);
            }

            if (_valueChange != null) {
                _valueChange (value);
            }
        }
    }
}
