/*
 * Holds a popup's title, body and button label, each set once by the constructor and readonly
 * afterwards.
 */
namespace BRITEVEX.Shared.Common
{
    public class PopupTextDescriptor
    {
        public readonly string Title;
        public readonly string Body;
        public readonly string ButtonName;

        public PopupTextDescriptor(string title, string body, string buttonName)
        {
            Title = title;
            Body = body;
            ButtonName = buttonName;
        }
    }
}
