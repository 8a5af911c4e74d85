/*
 * Changes which sprite the five-in-a-row popup shows for icon ids 3 and 4. Those two ids are
 * looked up at id + 16, so 3 uses 19 and 4 uses 20, while every other id passes to the base
 * unchanged.
 */
namespace BRITEVEX.Machines.Slots.Games.Game307
{
    using System.Collections.Generic;
    using ReelsEngine.ReelsSceneObjects;
    using SYDENOR.Common.Layout.Abstractions;
    using SYDENOR.Common.UI.Utils;
    using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
    using BRITEVEX.Shared;
    using BRITEVEX.Shared.Common.Views.Overlays;

    internal class MermaidMoneyFiveInRowPopupComponent : FiveInRowPopupComponent
    {
        private readonly List<int> _longIcoes;

        public MermaidMoneyFiveInRowPopupComponent(UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, CommandFactory commandFactory)
            : base(uiFactory, loadingOverlayFactory, commandFactory)
        {
            // The ids whose popup sprite is taken from the offset entry.
            _longIcoes = new List<int> { 3, 4 };
        }

        protected override IconsSceneObject GetIconSprite(int iconId)
        {
            // The offset applies only to ids in the list. For example, iconId 4 requests sprite 20
            // from the base, and iconId 5 requests 5.
            return base.GetIconSprite(_longIcoes.Contains(iconId) ? iconId + 16 : iconId);
        }
    }
}
