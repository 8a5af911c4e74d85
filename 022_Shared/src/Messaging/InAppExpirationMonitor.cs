/*
 * Removes expired user messages of the watched types from the repository in one batch per timer
 * tick. Types are added and removed under a lock, and each tick walks the watched types under the
 * same lock. For each type it asks the repository for that type's messages and collects the ids
 * whose expiration is at or before the current UTC time. The removal call and the OnTimerTick
 * callback run after the lock is released, and the callback fires on every tick, whether or not
 * anything was removed. The timer starts in the constructor, and Dispose unhooks and stops it.
 */
using Evtero;
using BRITEVEX.InApp.API.Common;
using BRITEVEX.InApp.API.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Shared.UserMessages
{
    public class InAppExpirationMonitor : IDisposable
    {
        private readonly IUserMessagesRepository _userMessages;
        private readonly GameTimer _inAppCheckerTimer;
        private readonly List<MessageType> _monitoredMessageTypes;
        private const int RefreshInterval = 1000;
        private readonly object _lockMonitoredMessageTypes = new object();

        public Action OnTimerTick = () => { };

        public InAppExpirationMonitor(IUserMessagesRepository userMessagesRepository)
        {
            _userMessages = userMessagesRepository;
            _monitoredMessageTypes = new List<MessageType>();
            _inAppCheckerTimer = new GameTimer(0, RefreshInterval);
            StartMonitor();
        }

        public void AddMessagesTypes(params MessageType[] messageTypes)
        {
            lock(_lockMonitoredMessageTypes)
            {
                foreach (MessageType messageType in messageTypes)
                {
                    // Types already watched are skipped, so the list holds each type at most once
                    // and Remove takes out the only copy.
                    if(!_monitoredMessageTypes.Contains(messageType))
                    {
                        _monitoredMessageTypes.Add(messageType);
                    }
                }
            }
        }

        public void RemoveMessagesTypes(params MessageType[] messageTypes)
        {
            lock(_lockMonitoredMessageTypes)
            {
                foreach (MessageType messageType in messageTypes)
                {
                    if(_monitoredMessageTypes.Contains(messageType))
                    {
                        _monitoredMessageTypes.Remove(messageType);
                    }
                }
            }
        }

        private void StartMonitor()
        {
            // Stopping before subscribing and then starting again attaches the handler before the
            // first tick can fire.
            _inAppCheckerTimer.Stop();
            _inAppCheckerTimer.Elapsed += OnTick;
            _inAppCheckerTimer.Start();
        }

        private void OnTick()
        {
            List<long> messagesForRemove = new List<long>();
            lock (_lockMonitoredMessageTypes)
            {
                foreach (MessageType messageType in _monitoredMessageTypes)
                {
                    CheckMessagesIfExpired(messageType, messagesForRemove);
                }
            }
            if(messagesForRemove.Count > 0)
            {
                // The expired ids go in as the removal set, paired with the repository's empty add
                // list, so nothing is added.
                _userMessages.UpdateMessages(_userMessages.EmptyAddList, messagesForRemove.ToArray());
            }
            OnTimerTick();
        }

        private void CheckMessagesIfExpired(MessageType messageType, ICollection<long> messagesForRemove )
        {
            var messages = _userMessages.GetMessagesByType(messageType);
            foreach(UserMessageModel userMessage in messages)
            {
                // The clock is read again for each message, so a message expiring exactly now
                // counts as expired.
                if(userMessage.Expiration <= DateTime.UtcNow)
                {
                    messagesForRemove.Add(userMessage.Id);
                }
            }
        }

        public void Dispose()
        {
            _inAppCheckerTimer.Elapsed -= OnTick;
            _inAppCheckerTimer.Stop();
        }
    }
}
