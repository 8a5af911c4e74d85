using Evtero.Actions;
using System.Collections.Generic;
namespace MinigameEngine.Infrastructure.Messaging
{
    /// <summary>
    /// Round message.
    /// </summary>
    public interface IRoundMessage : IMessageCore, ISharingMessage
    {
        /// <summary>
        /// The total win.
        /// </summary>
        int TotalWin{ get; set; }

        /// <summary>
        /// The value to set as chosen value.
        /// </summary>
        int SelectedValue { get; set; }

        /// <summary>
        /// Value se the rest of values that cannot be set by property unable set only
        /// </summary>
        IEnumerable<object> OtherValues { set; }

        IEnumerable<object> AllValues {set; }
        /// <summary>
        /// The amount of properties to pick.
        /// </summary>
        int Picks{ get; set; }

        bool SetPicksManually{ get; set; }

        /// <summary>
        /// Ob the selection event arguments.
        /// </summary>
        SelectionEventArgs SelectionArgs { get; set; }

        /// <summary>
        /// Gets the property value.
        /// </summary>
        /// <returns>The property value.</returns>
        /// <param name="paramName">Parameter name.</param>
        object GetPropertyValue(string paramName);

        void SetValue(string key, object value);

        Dictionary<string, AbstractAction> DynamicActions { get; }

        /// <summary>
        /// game states
        /// </summary>
        IEnumerable<string> States { set; }


        bool IsRemoveFromDelayRounds { get; }
    }
}
