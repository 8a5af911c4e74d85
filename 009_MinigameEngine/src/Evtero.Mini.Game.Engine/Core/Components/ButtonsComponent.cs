/*
 * Turns a list of scene buttons into a pick-limited selection control. Touches are counted against
 * a pick allowance, each touched button is locked, and the OnTouch event reports either the
 * button's index or the running touch count. Round messages passed to ProceedMessage reset the
 * allowance, replay selections made by the game and write the current SelectionInfo into the
 * message under name-prefixed keys. They can also restore defaults and re-enable unselected
 * buttons. The SelectionInfo in _info is the state that touch handling, enabling and message
 * publishing all read.
 */
using Evtero.SceneV2.Widgets;

namespace MinigameEngine.Core.Components
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Evtero.Scene;

    using MinigameEngine.Core;
    using MinigameEngine.Infrastructure.Configuration;
    using MinigameEngine.Infrastructure.Enums;
    using MinigameEngine.Infrastructure.Executor.Extensions;
    using MinigameEngine.Infrastructure.Interface;
    using MinigameEngine.Infrastructure.Messaging;

    public class ButtonsComponent : EventBaseEntity, IButtonsComponent
    {
        /// <summary>
        /// Holds the list instance the caller passed in, not a copy, so Dispose clearing it also
        /// empties the caller's list.
        /// </summary>
        private readonly List<AbstractButton> _buttons;
        private readonly SceneObject _scene;
        /// <summary>
        /// Pick allowance for the current round; once the touch count reaches it, the buttons are
        /// disabled.
        /// </summary>
        private int _picks;
        private bool _enable;
        private readonly SelectionInfo _info;
        /// <summary>
        /// Touches counted since the last pick reset; in Count mode a selection from the game can
        /// overwrite it.
        /// </summary>
        private int _touchCount;

        public ButtonsComponent(
            List<AbstractButton> buttons,
            ComponentConfiguration configuration,
            SceneObject rootScene)
        {
            _scene = rootScene;

            _buttons = buttons;

            SendValue = configuration.SendValue;

            Name = configuration.Name;

            foreach (AbstractButton button in _buttons)
            {
                button.TouchUp += OnButtonTouch;
            }

            // Each button's index comes from IndexOf, so a button present twice in the list
            // records its first position for both entries.
            List<string> allIds = new List<string>();
            List<int> allIndex = new List<int>();

            foreach (AbstractButton abstractButton in buttons)
            {
                string id = abstractButton.GetUniqueId(_scene);
                allIds.Add(id);
                allIndex.Add(_buttons.IndexOf(abstractButton));
            }

            _info = new SelectionInfo(allIndex, allIds);

            // This must run after _info is built, because the setter calls EnableButtons, which
            // reads _info.NotSelectedIndex.
            Enable = false;
        }
        public string Name { get; private set; }

        public SceneObject Source
        {
            get
            {
                return _scene;
            }
        }

        public SendType SendValue { get; private set; }

        /// <summary>
        /// Write-only. True makes only the buttons still listed as not selected touchable, false
        /// locks them, and selected buttons are left as they are.
        /// </summary>
        public bool Enable
        {
            set
            {
                _enable = value;
                EnableButtons(_enable);
            }
        }

        /// <summary>
        /// Only IRoundMessage instances are handled; any other message is ignored.
        /// </summary>
        public void ProceedMessage(IMessageCore msg)
        {
            IRoundMessage message = msg as IRoundMessage;
            if (message != null)
            {
                // The touch count resets only when the allowance grows or the message forces it.
                // With _picks at 3, a message with Picks 3 keeps the current count, while Picks 4
                // sets _picks to 4 and the count to 0.
                if (message.Picks > _picks || message.SetPicksManually)
                {
                    _picks = message.Picks;
                    _touchCount = 0;
                }

                SelectionEventArgs selection = message.SelectionArgs;
                ApplyGameSelection(selection);

                // Each key gets the component name as a prefix, so a component named grid writes
                // grid.allId. These values are written before RestoreDefaults below runs.
                message.SetValue(GetComponentKey("allId"), _info.AllId);
                message.SetValue(GetComponentKey("allIndex"), _info.AllIndex);
                message.SetValue(GetComponentKey("currentSelectedId"), _info.CurrentSelectedId);
                message.SetValue(GetComponentKey("currentSelectedIndex"), _info.CurrentSelectedIndex);
                message.SetValue(GetComponentKey("allSelectedId"), _info.AllSelectedId);
                message.SetValue(GetComponentKey("allSelectedIndex"), _info.AllSelectedIndex);
                message.SetValue(GetComponentKey("notSelectedId"), _info.NotSelectedId);
                message.SetValue(GetComponentKey("notSelectedIndex"), _info.NotSelectedIndex);
                message.SetValue(GetComponentKey("SelectionInfo"), _info);

                if (selection != null)
                {
                    // Called with the flag's value for any non-null selection, whether the flag is
                    // true or false.
                    _info.RestoreDefaults(selection.RestoreDefaults);

                    if (selection.RestoreDefaults)
                    {
                        Enable = true;
                    }
                }
            }
        }

        public SelectionInfo GetSelectionInfo()
        {
            return _info;
        }

        /// <summary>
        /// Replays a selection from the game into _info; a null selection does nothing.
        /// </summary>
        private void ApplyGameSelection(SelectionEventArgs selection)
        {
            if (selection != null)
            {
                if (SendValue == SendType.Count)
                {
                    // A negative value leaves the local touch count unchanged.
                    if (selection.ValueToServer >= 0)
                    {
                        _touchCount = selection.ValueToServer;
                    }
                }

                foreach (int index in selection.AllSelectedIndex)
                {
                    // Indices at or past the button count are skipped.
                    if (index < _buttons.Count)
                    {
                        string id = _buttons[index].GetUniqueId(_scene);
                        _info.Select(index, id);
                    }
                }

                RestoreTochedButtons(selection.RestoredIndex);
            }
        }

        /// <summary>
        /// Makes the listed buttons touchable again whether or not _info marks them selected; null
        /// means there is nothing to restore.
        /// </summary>
        private void RestoreTochedButtons(IEnumerable<int> restoredIndex)
        {
            if (restoredIndex == null)
            {
                return;
            }

            foreach (int index in restoredIndex)
            {
                if (index < _buttons.Count)
                {
                    _buttons[index].IsTouchable = true;
                }
            }
        }

        /// <summary>
        /// Unsubscribing before clearing stops the buttons from calling back into this component.
        /// </summary>
        public void Dispose()
        {
            foreach (AbstractButton button in _buttons)
            {
                button.TouchUp -= OnButtonTouch;
            }

            _buttons.Clear();
        }

        /// <summary>
        /// Handles TouchUp from every button. The counter rises on each touch, including a touch on
        /// a button already recorded as selected.
        /// </summary>
        private void OnButtonTouch(SceneObject obj, Evtero.Input.Touch arg2, Evtero.Input.Touch arg3)
        {
            _touchCount++;
            // With _picks at 2, the first touch leaves 1 pick and the buttons stay enabled; the
            // second leaves 0 and all unselected buttons are locked.
            if (_picks - _touchCount <= 0)
            {
                Enable = false;
            }

            AbstractButton button = obj as AbstractButton;
            if (button != null)
            {
                button.IsTouchable = false;
                int index = _buttons.IndexOf(button);
                string id = button.GetUniqueId(_scene); 

                // If the button's current id is missing from the stored list, every id is
                // recomputed from the buttons before the selection check.
                if (!_info.AllId.Contains(id))
                {
                    List<string> allIds = _buttons.Select(x => x.GetUniqueId(_scene)).ToList();
                    _info.UpdateAll(allIds);
                }

                // A button recorded as selected by both its index and its id raises no event.
                if (_info.AllSelectedIndex.Contains(index)
                    && _info.AllSelectedId.Contains(id))
                {
                    return;
                }

                // Count mode reports the running touch count; any other mode reports the button's
                // index in the list.
                int value = SendValue == SendType.Count ? _touchCount : index;
                RaiseEvent(OnTouch, new SelectionEventArgs(index, value) { SendType = SendValue });
            }
        }

        private void EnableButtons(bool enable)
        {
            for (int i = 0; i < _buttons.Count; i++ )
            {
                if (_info.NotSelectedIndex.Contains(i))
                {
                    AbstractButton button = _buttons[i];
                    button.IsTouchable = enable;
                }
            }
        }

        /// <summary>
        /// A null or empty Name gives the bare key.
        /// </summary>
        private string GetComponentKey(string key)
        {
            if (!string.IsNullOrEmpty(Name))
            {
                return string.Format("{0}.{1}", Name, key);
            }

            return key;
        }

        public event EventHandler<SelectionEventArgs> OnTouch;
    }
}
