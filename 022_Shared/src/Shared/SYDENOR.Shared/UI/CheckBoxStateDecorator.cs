/*
 * Binds a checkbox to a boolean setting both ways. The constructor copies the setting into the
 * box, and every checkbox state change writes Checked back to the setting.
 */
using System;
using Evtero.Scene.V3.Widgets;

namespace SYDENOR.Common.UI
{
    public class CheckBoxStateDecorator : IDisposable
    {
        private SettingProperty<bool> _binaryStateHolder;
        private CheckBoxNode _checkBox;

        public CheckBoxStateDecorator(SettingProperty<bool> binaryStateHolder, CheckBoxNode checkBox)
        {
            _binaryStateHolder = binaryStateHolder;

            _checkBox = checkBox;
            _checkBox.StateChanged += OnStateChanged;

            UpdateCheckBoxState();
        }

        public void UpdateCheckBoxState()
        {
            _checkBox.Checked = _binaryStateHolder.Value;
        }

        /// <summary>
        /// The state argument is ignored; the checkbox's Checked value is read instead.
        /// </summary>
        private void OnStateChanged(int state)
        {
            _binaryStateHolder.Value = _checkBox.Checked;
        }
            
        public void Dispose()
        {
            // The null check makes a second Dispose harmless.
            if(_checkBox != null)
                _checkBox.StateChanged -= OnStateChanged;

            _binaryStateHolder = null;
            _checkBox = null;
        }
    }
}
