/*
 * Exposes the popup's connect button as a ConnectToFacebook event. The first subscriber hooks the
 * button's Clicked, the last unsubscribe unhooks it, and each click is forwarded to the current
 * subscribers. CloseAfterConnected closes the popup with the Connect result, and View returns the
 * popup itself.
 */
using System;
using BRITEVEX.CommonViews.Popups.Social;
using BRITEVEX.CommonViews.Popups.Social.Contracts;
using BRITEVEX.Shared.RegistrationReminders;

namespace BRITEVEX.Shared.Gifts.View {
    public partial class CollectInStandaloneModePopup : IConnectToFacebookAware {
        private Action _connectToFacebook;

        public IConnectToLoginModeAware View {
            get { return this; }
        }

        public event Action ConnectToFacebook {
            add {
                if (_connectToFacebook == null)
                    _connectBtn.Clicked += RaiseConnectToFacebook;
                _connectToFacebook += value;
            }
            remove {
                _connectToFacebook -= value;
                // Unhooking only once the delegate is null keeps the button wired while any
                // subscriber remains.
                if (_connectToFacebook == null)
                    _connectBtn.Clicked -= RaiseConnectToFacebook;
            }
        }

        public void CloseAfterConnected() {
            DoClose(RegistrationInfoPopupResult.Connect);
        }

        private void RaiseConnectToFacebook() {
            var handler = _connectToFacebook;
            if (handler != null)
                handler();
        }
    }
}
