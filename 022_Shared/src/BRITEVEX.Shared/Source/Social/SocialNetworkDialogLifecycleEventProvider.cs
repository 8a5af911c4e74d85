/*
 * Turns the social network's native dialog open and close notifications into two AsyncEvents,
 * DialogOpening and DialogClosed, that other code can subscribe to. If the network lacks
 * INativeDialogFeature, nothing is hooked up and neither event ever fires. Dispose unhooks both
 * handlers only when the feature was found.
 */
using System;
using System.Threading.Tasks;
using Core.Utils;
using SYDENOR.Common.ThridParty;
using SocialNetwork;
using SocialNetwork.Features;

namespace BRITEVEX.Social
{
    public class SocialNetworkDialogLifecycleEventProvider : IThirdPartyDialogLifecycleEventProvider, IDisposable
    {
        private readonly INativeDialogFeature _nativeDialogFeature;
        
        public SocialNetworkDialogLifecycleEventProvider(ISocialNetwork socialNetwork)
        {
            if (socialNetwork.TryGetFeature(out INativeDialogFeature nativeDialogFeature))
            {
                _nativeDialogFeature = nativeDialogFeature;
                // Each handler passes back the Task from Fire, leaving it to the raiser whether
                // subscribers are awaited.
                _nativeDialogFeature.NativeDialogOpened += OnNativeDialogOpening;
                _nativeDialogFeature.NativeDialogClosed += OnNativeDialogClosed;
            }
        }

        public AsyncEvent DialogOpening { get; } = new AsyncEvent();
        public AsyncEvent DialogClosed { get; } = new AsyncEvent();

        public void Dispose()
        {
            if (_nativeDialogFeature != null)
            {
                _nativeDialogFeature.NativeDialogOpened -= OnNativeDialogOpening;
                _nativeDialogFeature.NativeDialogClosed -= OnNativeDialogClosed;
            }
        }
        
        private Task OnNativeDialogClosed()
        {
            return DialogClosed.Fire();
        }

        private Task OnNativeDialogOpening()
        {
            return DialogOpening.Fire();
        }
    }
}
