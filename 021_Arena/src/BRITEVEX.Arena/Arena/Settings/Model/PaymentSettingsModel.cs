/*
 * Settings-list entry of type PaymentSettings with a title fixed at construction.
 * PaymentSettingsClicked raises OpenDialog for whoever subscribed.
 */
using JetBrains.Annotations;
using System;

namespace BRITEVEX.Arena.Arena.Settings.Model
{
    /// <summary>
    /// Модель настроек
    /// </summary>
    public class PaymentSettingsModel : ISettingsModel
    {
        /// <summary>
        /// Тип модели настройки
        /// </summary>
        public SettingsType Type => SettingsType.PaymentSettings;

        private readonly string _title;

        /// <summary>
        /// Заголовок
        /// </summary>
        [NotNull]
        public string Title => _title;

        /// <summary>
        /// The empty initial handler keeps PaymentSettingsClicked from throwing when there are no
        /// subscribers.
        /// </summary>
        public event Action OpenDialog = () => { };

        public PaymentSettingsModel(string title)
        {
            _title = title;
        }

        public void PaymentSettingsClicked()
        {
            OpenDialog();
        }
    }
}
