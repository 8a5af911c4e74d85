namespace BRITEVEX.Arena.Dev.UI
{
    public class SelectItemModel
    {
        public string Name;
        public string ConfigUrl;
    }
}
