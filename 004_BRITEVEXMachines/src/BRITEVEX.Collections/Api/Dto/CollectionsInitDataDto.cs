using Evtero;

namespace BRITEVEX.Collections.Api.Dto
{
    /// <summary>What the collections feature needs to take over the machine's collections panel.</summary>
    public class CollectionsInitDataDto
    {
        public CollectionsInitDataDto(FastString panelId, string collectionsId, bool isUnlocked, bool isHidden)
        {
            PanelId = panelId != null ? panelId.ToString() : null;
            CollectionsId = collectionsId;
            IsUnlocked = isUnlocked;
            IsHidden = isHidden;
        }

        /// <summary>Id of the panel node the machine hung in its holder.</summary>
        public string PanelId { get; }

        public string CollectionsId { get; }

        /// <summary>False while the total bet is below the collections' segment.</summary>
        public bool IsUnlocked { get; }

        /// <summary>True when the machine starts in free spins and hides the panel during them.</summary>
        public bool IsHidden { get; }
    }
}
