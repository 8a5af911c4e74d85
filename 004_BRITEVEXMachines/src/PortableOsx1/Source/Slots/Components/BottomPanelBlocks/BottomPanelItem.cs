/*
 * Keeps one bottom-panel button's enabled and hidden state and applies it through view callbacks.
 * Enable and Disable always record the wanted state, but they reach the view only while the hold
 * is released. LockAndDisable and Restore work that hold, and Hide blocks all view callbacks until
 * Show re-applies the recorded state.
 */
using System;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    public class BottomPanelItem
    {
        private readonly Action _enable;
        private readonly Action _disable;
        private readonly Action _show;
        private readonly HoldAction _enableHoldAction;
        /// <summary>
        /// While set, EnableItem and DisableItem skip the view callbacks. Only Show clears it.
        /// </summary>
        private bool _isHidden;
        /// <summary>
        /// The state callers last asked for. It is kept even when the view cannot be touched, so it
        /// can be re-applied later.
        /// </summary>
        private bool _isEnabled;

        public BottomPanelItem(Action enable, Action disable, Action show = null)
        {
            _enable = enable;
            _disable = disable;
            _show = show;
            _isEnabled = true;
            // The second callback re-applies whichever state Enable or Disable last recorded, so
            // calls made during a hold are not lost.
            _enableHoldAction = new HoldAction(DisableItem, () =>
            {
                if (_isEnabled)
                {
                    Enable();
                }
                else
                {
                    Disable();
                }
            }, false);
        }

        /// <summary>
        /// Включает кнопку.
        /// </summary>
        public virtual void Enable()
        {
            // The flag is recorded first. While the hold is active the view is left as it is.
            _isEnabled = true;
            if (_enableHoldAction.IsReleased)
            {
                EnableItem();
            }
        }

        /// <summary>
        /// Выключает кнопку.
        /// </summary>
        public virtual void Disable()
        {
            // Mirrors Enable. For example, Disable during a hold sets the flag to false, and the
            // view is only disabled when the second hold callback re-applies the state.
            _isEnabled = false;
            if (_enableHoldAction.IsReleased)
            {
                DisableItem();
            }
        }

        /// <summary>
        /// Показывает кнопку.
        /// </summary>
        public virtual void Show()
        {
            // The flag is cleared before re-applying the state. Otherwise EnableItem and
            // DisableItem would still skip the view. For example, Disable while hidden changes
            // nothing on screen, and this Show then runs DisableItem.
            _isHidden = false;
            _show?.Invoke();
            if (_isEnabled)
            {
                Enable();
            }
            else
            {
                Disable();
            }
        }

        /// <summary>
        /// Скрывает кнопку.
        /// </summary>
        public virtual void Hide()
        {
            // Only marks the item as hidden. No view callback is invoked.
            _isHidden = true;
        }

        /// <summary>
        /// Отключает кнопку и она ни на что не реагирует
        /// </summary>
        public virtual void LockAndDisable()
        {
            // Used by the behaviours for free spins and autospins.
            _enableHoldAction.Hold();
        }

        /// <summary>
        /// Восстанавливает доступ к кнопке
        /// </summary>
        public virtual void Restore()
        {
            _enableHoldAction.Release();
        }

        private void EnableItem()
        {
            // A null callback is allowed. For example, Show is optional and factory items may omit
            // it.
            if (_enable != null && !_isHidden)
            {
                _enable();
            }
        }

        private void DisableItem()
        {
            if (_disable != null && !_isHidden)
            {
                _disable();
            }
        }
    }
}
