/*
 * Club message queue. UpdateMessageQueue takes the same two input types as the inherited
 * UpdateData, ProccesMessagesQueue returns an ISlotoClubMessage, and events report queue updates
 * and the message being shown.
 */
using System;
using BRITEVEX.Shared.SlotoClub.Model.Dto;

namespace BRITEVEX.Shared.SlotoClub.Model.Interfaces
{
    public interface ISlotoClubMessageModel : ISlotoClubModelBase
    {
        event Action SlotoClubMessagesUpdated;
        event Action<ISlotoClubMessage> SlotoClubMessageIsShowing;

        void ShowReminderMessage();

        void ShowOnStartReminderMessage();

        void UpdateMessageQueue(SlotoClubProgressMessage message);
        void UpdateMessageQueue(SlotoClubDataDto message);

        ISlotoClubMessage ProccesMessagesQueue();

        bool IsMessagesEmpty { get; }
        ISlotoClubMessage GetMessage { get; }
    }
}
