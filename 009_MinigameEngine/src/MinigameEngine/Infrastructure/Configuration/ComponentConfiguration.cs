/*
 * Holds one component's settings from configuration. The type, behaviour and send-value strings
 * become enums when the object is built, and the other values are stored as given.
 */
using System;
using MinigameEngine.Infrastructure.Enums;

namespace MinigameEngine.Infrastructure.Configuration
{
    public class ComponentConfiguration
    {
        public ComponentConfiguration(string type, string behaviour, ComponentTemplateConfiguration template, string sendValue,
            string name, ComponentCreateConfiguration creation, ComponentTemplateConfiguration placeHolder, int interval)
        {
            Type = ParseEnum(type, ComponentType.ButtonSet);
            Behaviour = ParseEnum(behaviour, BehaviourType.None);
            Template = template;
            SendValue = ParseEnum(sendValue, SendType.Index);
            Name = name;
            Creation = creation;
            PlaceHolder = placeHolder;
            Interval = interval;
        }

        public ComponentType Type { get; private set; }

        public BehaviourType Behaviour { get; private set; }

        public ComponentTemplateConfiguration Template { get; private set; }

        public SendType SendValue { get; private set; }

        public string Name { get; private set; }

        public ComponentCreateConfiguration Creation { get; private set; }

        public ComponentTemplateConfiguration PlaceHolder { get; private set; }

        public int Interval { get; private set; }

        private static T ParseEnum<T>(string value, T defaultValue) where T : struct
        {
            // Null or empty text yields the given default. Other text is matched to an enum name
            // ignoring case, so "dynamic" gives BehaviourType.Dynamic. A name that matches nothing
            // makes Enum.Parse throw, so the constructor fails.
            return string.IsNullOrEmpty(value) ? defaultValue : (T)Enum.Parse(typeof(T), value, true);
        }
    }
}
