/*
 * A settings list item that adds nothing of its own and passes node and content manager to its
 * base.
 */
using Evtero.Content;
using Evtero.Scene.V3;

namespace BRITEVEX.Arena.Arena.Settings.View.ListItem
{
    public class WebSettingsListItem : SettingsListItem
    {
        public WebSettingsListItem(AbstractNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
        {
        }
    }
}
