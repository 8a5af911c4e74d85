/*
 * Read-only startup values for a collections feature: a panel id, a collections id, and unlocked
 * and hidden flags, all fixed at construction.
 */
using Evtero;

namespace BRITEVEX.Collections.Api.Dto
{
    public class CollectionsInitDataDto
    {
        public CollectionsInitDataDto(FastString panelId, string collectionsId, bool isUnlocked, bool isHidden)
        {
            // A null panel id stays null; otherwise its string form is stored.
            PanelId = panelId != null ? panelId.ToString() : null;
            CollectionsId = collectionsId;
            IsUnlocked = isUnlocked;
            IsHidden = isHidden;
        }

        public string PanelId { get; }

        public string CollectionsId { get; }

        public bool IsUnlocked { get; }

        public bool IsHidden { get; }
    }
}
