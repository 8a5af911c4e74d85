/*
 * Gives the UI the unviewed in-app messages of a type, routes content requests to the first
 * content provider that accepts a message, and re-raises repository updates as StateChanged.
 * Viewed ids are kept in a lock-guarded set for the object's lifetime. Dispose detaches from the
 * repository event that the constructor subscribed to.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.InApp.API.Common;
using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.Shared.InApp.Providers
{
    public class InAppsProvider : IDisposable
    {
        private readonly IUserMessagesRepository _userMessagesRepository;
        private readonly IInAppsContentProvider[] _contentProviders;
        private readonly HashSet<long> _viewedInApps = new HashSet<long>();
        private readonly object _viewedLock = new object();

        /// <summary>
        /// Starts with an empty handler, so it can be raised without a null check.
        /// </summary>
        public event Action StateChanged = () => { };

        public InAppsProvider(IUserMessagesRepository userMessagesRepository, IInAppsContentProvider[] contentProviders)
        {
            _userMessagesRepository = userMessagesRepository;
            _contentProviders = contentProviders ?? new IInAppsContentProvider[0];
            _userMessagesRepository.UserMessagesUpdated += OnUserMessagesUpdated;
        }

        public UserMessageModel[] GetInAppsByType(MessageType type)
        {
            var messages = _userMessagesRepository.GetMessagesByType(type) ?? new UserMessageModel[0];
            lock (_viewedLock)
            {
                // Filtering happens under the lock, so the set is not read while UpdateViewedInApp
                // adds to it.
                return messages.Where(message => message != null && !_viewedInApps.Contains(message.Id)).ToArray();
            }
        }

        public Task<Stream> GetInAppContent(UserMessageModel inApp, CancellationToken cancellationToken)
        {
            // Provider order decides which provider serves a message that several of them can
            // provide.
            var contentProvider = _contentProviders.FirstOrDefault(provider => provider.CanProvide(inApp));
            if (contentProvider == null)
            {
                return Task.FromResult<Stream>(null);
            }

            return contentProvider.Get(inApp, cancellationToken);
        }

        public void UpdateViewedInApp(UserMessageModel inApp)
        {
            lock (_viewedLock)
            {
                _viewedInApps.Add(inApp.Id);
            }

            // ViewCount rises on every call, even when the id was already in the set.
            inApp.ViewCount++;
        }

        public void Clear()
        {
            // Only the content caches are cleared; viewed ids stay.
            foreach (var contentProvider in _contentProviders)
            {
                contentProvider.Clear();
            }
        }

        public void Dispose()
        {
            _userMessagesRepository.UserMessagesUpdated -= OnUserMessagesUpdated;
        }

        private void OnUserMessagesUpdated(IUserMessagesRepository repository)
        {
            StateChanged();
        }
    }
}
