/*
 * Default node names, states and text patterns for the progress popup, each settable per machine.
 * The two helpers fill the patterns with invariant culture, so the output does not depend on the
 * device locale.
 */
using System.Globalization;

namespace BRITEVEX.Machines.Slots.Components.ProgressPanel
{
    public class ProgressPopupNameConvention
    {
        public ProgressPopupNameConvention()
        {
            Button_Name_Pattern = "button_{0}";
            Button_Text_Name = "txt";
            Button_Text_Pattern = "x{0}";
            Total_Win_Text = "totalwin_txt";
            Win_State = "win";
            Lose_State = "lose";
            AnimateWinValue = 1000f;
        }

        public string Button_Name_Pattern { get; set; }

        public string Button_Text_Name { get; set; }

        public string Button_Text_Pattern { get; set; }

        public string Total_Win_Text { get; set; }

        public string Win_State { get; set; }

        public string Lose_State { get; set; }

        public float AnimateWinValue { get; set; }

        /// <summary>
        /// Example: index 3 with the default pattern gives "button_3".
        /// </summary>
        public string Button_Name(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, Button_Name_Pattern, index);
        }

        /// <summary>
        /// Example: multiplier 2.5 gives "x2.5" whatever the current culture's decimal separator
        /// is.
        /// </summary>
        public string Button_Text(double multiplier)
        {
            return string.Format(CultureInfo.InvariantCulture, Button_Text_Pattern, multiplier);
        }
    }
}
