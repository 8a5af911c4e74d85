using System;
using JetBrains.Annotations;

namespace BRITEVEX.Arena.Arena.Settings.Model
{
    /// <summary>
    /// Модель настроек
    /// </summary>
    public class SettingsModel : ISettingsModel
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="type">Тип модели настройки</param>
        /// <param name="isOn">Состояние настройки</param>
        /// <param name="title">Заголовок</param>
        public SettingsModel([NotNull] SettingsType type, bool isOn, [NotNull] string title, bool canBeSwitched)
        {
            Type = type;
            IsOn = isOn;
            Title = title;
            CanBeSwitched = canBeSwitched;
        }

        /// <summary>
        /// Тип модели настройки
        /// </summary>
        public SettingsType Type {get; private set;}

        /// <summary>
        /// Состояние настройки
        /// </summary>
        public bool IsOn;

        /// <summary>
        /// Если настройку нельзя выключить, выставляется в false
        /// </summary>
        public bool CanBeSwitched {get; set;}

        /// <summary>
        /// Заголовок
        /// </summary>
        [NotNull]
        public string Title {get; private set;}

        /// <summary>
        /// Оповещает об изменении состояния настройки
        /// </summary>
        public event Action<bool, SettingsType> SettingsClicked = (a,b) => { };

        /// <summary>
        /// Сообщить об изменении значения переключателя
        /// </summary>
        /// <param name="isOn">Состояние переключателя</param>
        public void SettingValueChanged(bool isOn)
        {
            IsOn = isOn;
            SettingsClicked(isOn, Type);
        }
        
    }
}
