/*
 * Wraps another notification producer and prepares each model before passing it on. If a model has
 * no view factory, it gets a fixed asset tag and a default factory that builds an
 * InGameNotificationView and hands it the model. Any non-empty asset tag, whether the default or
 * the caller's own, is then passed to the remote assets handler to request resources. Both queue
 * methods run this preparation first, so the inner producer always receives a model that is
 * already filled in.
 */
using System.Threading.Tasks;
using SYDENOR.Common.View;
using SYDENOR.Common.View.Assets;
using BRITEVEX.InGameNotifications.API.Contracts.Repository;
using BRITEVEX.InGameNotifications.API.Contracts.View;
using BRITEVEX.InGameNotifications.API.Model;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.Shared.InGameNotifications.View;

namespace BRITEVEX.Shared.InGameNotifications.Repository
{
    #region Decorator
    public class GenericInGameNotificationsDecorator : IInGameNotificationsRepositoryProducer
    {
        private readonly IInGameNotificationsRepositoryProducer _notificationProducer;
        private readonly IRemoteAssetsHandler _remoteAssetsHandler;

        public GenericInGameNotificationsDecorator(IInGameNotificationsRepositoryProducer notificationProducer,
                                                   IRemoteAssetsHandler remoteAssetsHandler)
        {
            _notificationProducer = notificationProducer;
            _remoteAssetsHandler = remoteAssetsHandler;
        }

        public void AddToQueue(InGameNotificationModel notificationModel)
        {
            AddView(notificationModel);
            // The model is prepared before it is forwarded, so the inner producer and its consumer
            // already see the factory and tag.
            _notificationProducer.AddToQueue(notificationModel);
        }

        public Task<InGameNotificationResult> AddToQueueAndWait(InGameNotificationModel notificationModel)
        {
            AddView(notificationModel);
            return _notificationProducer.AddToQueueAndWait(notificationModel);
        }
        
        private void AddView(InGameNotificationModel notificationModel)
        {
            // A factory supplied by the caller is kept as is, and so is its asset tag, which may
            // be null.
            if(notificationModel.ViewFactory == null)
            {
                notificationModel.AssetTag = "in_game_notifications";
                notificationModel.ViewFactory = (async (uiFactory, token) =>
                {
                    var view = await uiFactory.CreateAndInitializeAsync<InGameNotificationView>(token);

                    // If cancellation arrives while the view is being created, the factory returns
                    // null and the model is never set on the view.
                    if(token.IsCancellationRequested)
                    {
                        return null;
                    }

                    view.SetModel(notificationModel);
                    return view;
                });
            }
            
            // A null or empty tag skips the resource request.
            if(notificationModel.AssetTag != null && !string.IsNullOrEmpty(notificationModel.AssetTag))
            {
                _remoteAssetsHandler.RequestResources(notificationModel.AssetTag);
            }
        }
    }
    #endregion
}
