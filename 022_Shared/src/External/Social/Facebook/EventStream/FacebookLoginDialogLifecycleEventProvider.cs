/*
 * Republishes the dialog open and close notifications of an IFacebook as two AsyncEvent properties
 * for IThirdPartyDialogLifecycleEventProvider consumers. The constructor subscribes to the wrapped
 * instance and Dispose removes the same handlers. Each handler fires the matching AsyncEvent and
 * awaits it.
 */
using System;
using System.Threading.Tasks;
using Core.Utils;
using Facebook.Common;
using SYDENOR.Common.ThridParty;

namespace BRITEVEX.Social.Facebook
{
    public class FacebookLoginDialogLifecycleEventProvider : IThirdPartyDialogLifecycleEventProvider, IDisposable
    {
        private readonly IFacebook _facebook;

        public FacebookLoginDialogLifecycleEventProvider(IFacebook facebook)
        {
            _facebook                = facebook;
            _facebook.DialogOpened += OnDialogOpening;
            _facebook.DialogClosed += OnDialogClosed;
        }

        public void Dispose()
        {
            _facebook.DialogOpened -= OnDialogOpening;
            _facebook.DialogClosed -= OnDialogClosed;
        }

        private async void OnDialogClosed()
        {
            await DialogClosed.Fire();
        }

        private async void OnDialogOpening()
        {
            await DialogOpening.Fire();
        }

        /// <summary>
        /// Property initializers run before the constructor body subscribes, so both events exist
        /// before any handler can fire them.
        /// </summary>
        public AsyncEvent DialogOpening { get; } = new AsyncEvent();

        public AsyncEvent DialogClosed { get; } = new AsyncEvent();
    }
}
