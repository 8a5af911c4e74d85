/*
 * Wraps one checkbox that toggles whether a result is shared, keeping IsShare in step with clicks
 * and with sharing messages from the game.
 */
namespace MinigameEngine.Core.Components
{
    using Evtero.Scene;
    using Evtero.SceneV2.Widgets;

    using MinigameEngine.Infrastructure.Interface;
    using MinigameEngine.Infrastructure.Messaging;

    public class ShareComponent : IShareComponent
    {
        private readonly CheckBox _shareCheckbox;
        private bool _enable;

        public ShareComponent(AbstractButton btn)
        {
            // A button that is not a CheckBox leaves the field null. In that case no click handler
            // is attached and Enable changes nothing on screen.
            _shareCheckbox = btn as CheckBox;
            if (_shareCheckbox != null)
            {
                _shareCheckbox.Clicked += _shareCheckbox_Clicked;
            }

            Enable = false;
        }

        /// <summary>
        /// Each click flips IsShare from its current value.
        /// </summary>
        private void _shareCheckbox_Clicked()
        {
            IsShare = !IsShare;
        }

        public void Dispose()
        {
        }

        public bool IsShare { get; private set; }

        public SceneObject Source
        {
            get
            {
                return _shareCheckbox;
            }
        }

        public bool Enable
        {
            set
            {
                _enable = value;
                if (_shareCheckbox != null)
                {
                    _shareCheckbox.IsTouchable = value;
                }
            }
        }

        /// <summary>
        /// Messages that are not ISharingMessage are ignored. A sharing message sets both the flag
        /// and the checkbox's pressed state.
        /// </summary>
        public void ProceedMessage(IMessageCore message)
        {
            ISharingMessage sharMessage = message as ISharingMessage;
            if (sharMessage != null)
            {
                IsShare = sharMessage.IsShare;
                _shareCheckbox.Down = sharMessage.IsShare;
            }
        }
    }
}
