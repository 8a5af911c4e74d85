namespace BRITEVEX.Arena.Dev.UI
{
    public class SelectItemModel
    {
        public string Name;
        public string ConfigUrl;

        // the stage's own name, as its list gives it, when Name shows more (StagesProvider adds the stage's status)
        private string _originalName;

        public string OriginalName
        {
            get { return _originalName ?? Name; }
            set { _originalName = value; }
        }
    }
}
