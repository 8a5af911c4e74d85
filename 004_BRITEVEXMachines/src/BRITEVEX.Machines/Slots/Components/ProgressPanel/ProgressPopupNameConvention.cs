using System.Globalization;

namespace BRITEVEX.Machines.Slots.Components.ProgressPanel
{
    /// <summary>
    /// Scene names and states of the progress-panel multiplier popup: the pick buttons (button_0, button_1, ...),
    /// the multiplier text on each, the total win text and the states played on the picked and the other buttons.
    /// A machine whose scene names them otherwise sets the properties (e.g. Button_Text_Pattern = "X{0}").
    /// </summary>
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

        // format of a pick button's name by its index
        public string Button_Name_Pattern { get; set; }

        // name of the texts on a pick button that show its multiplier
        public string Button_Text_Name { get; set; }

        // format of the multiplier a pick button shows
        public string Button_Text_Pattern { get; set; }

        public string Total_Win_Text { get; set; }

        public string Win_State { get; set; }

        public string Lose_State { get; set; }

        // ms the total win counts up to the prize pool won
        public float AnimateWinValue { get; set; }

        public string Button_Name(int index)
        {
            return string.Format(CultureInfo.InvariantCulture, Button_Name_Pattern, index);
        }

        public string Button_Text(double multiplier)
        {
            return string.Format(CultureInfo.InvariantCulture, Button_Text_Pattern, multiplier);
        }
    }
}
