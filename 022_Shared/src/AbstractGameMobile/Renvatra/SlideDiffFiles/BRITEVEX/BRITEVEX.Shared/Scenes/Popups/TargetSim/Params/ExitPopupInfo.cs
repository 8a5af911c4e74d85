/*
 * An immutable bundle of popup texts: OK and cancel button labels, a title and two message lines,
 * each set once in the constructor. SecondLine defaults to empty, and Empty is a shared instance
 * with all five texts empty.
 */
namespace BRITEVEX.CommonViews.Params
{
    public class ExitPopupInfo
    {
        public readonly string OkButton;
        public readonly string CancelButton;

        public readonly string Title;

        public readonly string FirstLine;
        public readonly string SecondLine;

        public ExitPopupInfo(string okButton, string cancelButton, string title, string firstLine, string secondLine = "")
        {
            OkButton = okButton;
            CancelButton = cancelButton;
            Title = title;
            FirstLine = firstLine;
            SecondLine = secondLine;
        }

        public static readonly ExitPopupInfo Empty = new ExitPopupInfo(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
    }
}
