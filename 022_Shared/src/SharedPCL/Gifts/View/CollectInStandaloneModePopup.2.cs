using System;
using BRITEVEX.CommonViews.Popups.Social;
using BRITEVEX.CommonViews.Popups.Social.Contracts;
using BRITEVEX.Shared.RegistrationReminders;

namespace BRITEVEX.Shared.Gifts.View {
    /// <summary>
    /// The popup as a login view for a BoundLoginController (ConnectToSocialNetworkCommand): its connect button is the
    /// Facebook connect of the login-mode binders. While a binder listens, a click also raises ConnectToFacebook; the
    /// binder's login, once done, closes the popup with CloseAfterConnected.
    /// </summary>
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
