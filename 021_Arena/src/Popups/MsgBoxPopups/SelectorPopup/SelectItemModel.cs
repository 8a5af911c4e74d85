/*
 * Describes one selectable entry with a display name, a config URL and an optional original name.
 */
namespace BRITEVEX.Arena.Dev.UI
{
    public class SelectItemModel
    {
        public string Name;
        public string ConfigUrl;

        private string _originalName;

        public string OriginalName
        {
            // Returns Name until OriginalName is assigned; assigning null brings that fallback
            // back.
            get { return _originalName ?? Name; }
            set { _originalName = value; }
        }
    }
}
