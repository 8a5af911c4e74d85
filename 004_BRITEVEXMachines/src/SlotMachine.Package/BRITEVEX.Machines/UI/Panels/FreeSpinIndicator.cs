/*
 * Shows a free-spin count on a scene object and slides it in and out. The constructor finds every
 * text node with the free-spin text id and the touch widget. It wires a toggle that sends
 * ShowElement or HideElement to the object's state machine. Count rewrites all text nodes through
 * CountFormat, Show sets the count and turns the toggle on, and Hide turns it off. Static turns
 * off the sliding.
 */
using System;
using System.Collections.Generic;
using Evtero.Events;
using Evtero.Ext.Utils;
using Evtero.Renderers;
using Evtero.Scene.V3;
using SYDENOR.Common.Utils;
using BRITEVEX.Contracts.Slots;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.TextResources;

namespace BRITEVEX.Machines.UI.Panels
{
    public class FreeSpinIndicator : IFreeSpinIndicator
    {
        private readonly ControlNode _sceneObject;
        private readonly List<BitmapTextNode> _freeSpinsTxt;
        private readonly ToggleAction _freeSpinsPanelToggle;
        private readonly WidgetNode _freeSpinsTouch;
        private int _count;

        public event Action PanelClick = delegate { };

        public FreeSpinIndicator(ControlNode sceneObject)
        {
            _sceneObject = sceneObject;
            _freeSpinsTxt = _sceneObject.FindAllById<BitmapTextNode>("FreeSpinsTxt");
            _freeSpinsTouch = _sceneObject.FindById<WidgetNode>("FreeSpinTouchObject");

            // Show and Hide check IsOn before toggling, so each state event is sent only on a real
            // change.
            _freeSpinsPanelToggle = new ToggleAction(() =>
            {
                _sceneObject.StateMachine.SendEvent(new ParamEvent<string>("ShowElement"));
            }, () =>
            {
                _sceneObject.StateMachine.SendEvent(new ParamEvent<string>("HideElement"));
            });

            _freeSpinsTouch.TouchEvent += (w, e) =>
            {
                // Only the release of a touch on the widget raises PanelClick.
                e.FilterEvent<UpEvent>(PanelClick);
            };

            // The default is the plural text; Count replaces it unless IsOrientationIndicator is
            // set.
            CountFormat = AppResources.Panels_Top_scene_freeSpinsTxt_FreeSpin;
        }

        public string CountFormat { get; set; }

        public bool IsOrientationIndicator { get; set; }

        public bool Static { get; set; }

        public AbstractNode Node { get { return _sceneObject; } }

        public int Count
        {
            get
            {
                return _count;
            }
            set
            {
                // An unchanged value does nothing, so no text is written until the count first
                // differs from 0, and a new CountFormat appears only after the next change.
                if (_count != value)
                {
                    _count = value;

                    if (!IsOrientationIndicator)
                    {
                        // Picks the singular text for exactly 1, e.g. 0 to 1 uses singular and 1
                        // to 3 switches back to plural; orientation indicators keep the caller's
                        // CountFormat.
                        CountFormat = _count == 1 ?
                            AppResources.Panels_Top_scene_freeSpinTxt_FreeSpin :
                            AppResources.Panels_Top_scene_freeSpinsTxt_FreeSpin;
                    }

                    foreach (var txt in _freeSpinsTxt)
                    {
                        // Every matching text node gets the same string, with the count as format
                        // argument 0.
                        txt.TextLineRenderer.Text = string.Format(CountFormat, _count);
                    }
                }
            }
        }

        public void Show(int value)
        {
            Count = value;

            // The count is still updated when Static is set; only the slide is skipped.
            if (!Static && !_freeSpinsPanelToggle.IsOn)
            {
                _freeSpinsPanelToggle.Toggle();
            }
        }

        public void Hide()
        {
            if (!Static && _freeSpinsPanelToggle.IsOn)
            {
                _freeSpinsPanelToggle.ToggleOff();
            }
        }

        public bool EqualsBySceneObject(ControlNode sceneObject)
        {
            if (sceneObject == null)
            {
                return false;
            }

            return _sceneObject == sceneObject;
        }

        public bool EqualsBySceneObject(IFreeSpinIndicator freeSpinIndicator)
        {
            if (freeSpinIndicator == null)
            {
                return false;
            }

            // Passes this node to the other indicator, so two indicators are equal when they wrap
            // the same ControlNode reference.
            return freeSpinIndicator.EqualsBySceneObject(_sceneObject);
        }
    }

}
