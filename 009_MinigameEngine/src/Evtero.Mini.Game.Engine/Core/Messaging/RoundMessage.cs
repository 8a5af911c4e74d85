/*
 * Round message that keeps its data in a string-keyed property bag. Typed properties such as Picks
 * and TotalWin, and any keys that components write through SetValue, all live in one dictionary.
 * The default constructor fills the bag with defaults, and a copy constructor duplicates the bag
 * and the dynamic actions.
 */
namespace MinigameEngine.Core.Messaging
{
    using System.Collections.Generic;

    using MinigameEngine.Infrastructure.Messaging;

    using Evtero.Actions;

    public class RoundMessage : BaseMessage, IRoundMessage
    {
        /// <summary>
        /// The copy constructor copies these entries shallowly, so both messages reference the same
        /// value objects.
        /// </summary>
        protected readonly Dictionary<string, object> Properties = new Dictionary<string, object>();

        private static readonly RoundMessage EmptyMessage = new RoundMessage();

        /// <summary>
        /// Fills every typed key so that the int and bool getters, which cast the stored object,
        /// always find a value.
        /// </summary>
        public RoundMessage()
        {
            DynamicActions = new Dictionary<string, AbstractAction>();
            TotalWin = 0;
            SelectedValue = 0;
            OtherValues = new List<object>();
            AllValues = new List<object>();
            Picks = 1;
            IsShare = true;
            IsRestore = false;
            Result = MessageResult.Any;
            SetPicksManually = false;
            IsRemoveFromDelayRounds = false;
        }

        public RoundMessage(MessageResult result) : this()
        {
            Result = result;
        }

        /// <summary>
        /// Does not call the default constructor. Only the bag, the dynamic actions and IsRestore
        /// come from the source; SetPicksManually, IsRemoveFromDelayRounds and Result keep their
        /// type defaults.
        /// </summary>
        public RoundMessage(RoundMessage message)
        {
            Properties = new Dictionary<string, object>(message.Properties);
            DynamicActions = new Dictionary<string, AbstractAction>(message.DynamicActions);
            IsRestore = message.IsRestore;
        }

        public int TotalWin
        {
            get { return (int)GetPropertyValue("TotalWin"); }
            set { SetValue("TotalWin", value); }
        }

        public int SelectedValue
        {
            get { return (int)GetPropertyValue("SelectedValue"); }
            set { SetValue("SelectedValue", value); }
        }

        /// <summary>
        /// Write-only; the value can be read back only through GetPropertyValue with the key
        /// OtherValues.
        /// </summary>
        public IEnumerable<object> OtherValues
        {
            set { SetValue("OtherValues", value); }
        }

        public IEnumerable<object> AllValues
        {
            set { SetValue("AllValues", value); }
        }

        public int Picks
        {
            get { return (int)GetPropertyValue("Picks"); }
            set { SetValue("Picks", value); }
        }

        /// <summary>
        /// Kept outside the bag, so the copy constructor does not carry it over.
        /// </summary>
        public bool SetPicksManually { get; set; }

        public bool IsShare
        {
            get { return (bool)GetPropertyValue("IsShare"); }
            set { SetValue("IsShare", value); }
        }

        public SelectionEventArgs SelectionArgs
        {
            get { return (SelectionEventArgs)GetPropertyValue("SelectionArgs"); }
            set { SetValue("SelectionArgs", value); }
        }

        /// <summary>
        /// A missing key gives null instead of throwing.
        /// </summary>
        public object GetPropertyValue(string key)
        {
            if (!Properties.ContainsKey(key))
            {
                return null;
            }

            return Properties[key];
        }

      /// <summary>
      /// Adds the key or overwrites its value, and returns this so that calls can be chained.
      /// </summary>
      public RoundMessage SetValue(string key, object value)
      {
        if (Properties.ContainsKey(key))
        {
          Properties[key] = value;
        }
        else
        {
          Properties.Add(key, value);
        }
        return this;
      }

      /// <summary>
      /// The interface form discards the returned instance.
      /// </summary>
      void IRoundMessage.SetValue(string key, object value)
      {
        SetValue(key, value);
      }

      public Dictionary<string, AbstractAction> DynamicActions { get; private set; }

        public IEnumerable<string> States 
        {
            set { SetValue("States", value); }
        }

        public bool IsRemoveFromDelayRounds { get; set; }
    }
}
