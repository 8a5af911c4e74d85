/*
 * Settings-list entry of type InviteFriend. It carries four fixed flags for the email, SMS and
 * WhatsApp invite options. FireProcess raises InviteFriendClicked with the InviteFriendActionType
 * it is given, so subscribers learn which invite action was chosen.
 */
using System;
using JetBrains.Annotations;

namespace BRITEVEX.Arena.Arena.Settings.Model
{
    /// <summary>
    /// Модель настроек
    /// </summary>
    public class InviteFriendModel : ISettingsModel
    {

        /// <summary>
        /// The four flags are read-only and set once in the constructor, so a view reading them
        /// sees the same values for the model's whole lifetime.
        /// </summary>
        public readonly bool CanSendEmail;
        public readonly bool CanSendSms;
        public readonly bool CanSendWhatsApp;
        public readonly bool IsWhatsAppSupported;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="title">Заголовок</param>
        public InviteFriendModel(bool canSendEmail, bool canSendSms, bool canSendWhatsApp, bool isWhatsAppSupported, string title)
        {
            CanSendEmail = canSendEmail;
            CanSendSms = canSendSms;
            CanSendWhatsApp = canSendWhatsApp;
            IsWhatsAppSupported = isWhatsAppSupported;

            Type = SettingsType.InviteFriend;
            Title = title;
        }

        /// <summary>
        /// Тип модели настройки
        /// </summary>
        public SettingsType Type {get; private set;}

        /// <summary>
        /// Заголовок
        /// </summary>
        [NotNull]
        public string Title {get; private set;}

        /// <summary>
        /// Starts with an empty handler, so FireProcess does not throw when nobody has subscribed.
        /// </summary>
        public event Action<InviteFriendActionType> InviteFriendClicked = a => { };

        public void FireProcess(InviteFriendActionType type)
        {
            InviteFriendClicked(type);
        }
    }
}
