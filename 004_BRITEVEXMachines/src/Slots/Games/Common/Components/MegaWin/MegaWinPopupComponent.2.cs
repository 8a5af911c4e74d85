using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups
{
    // The newer machines (DefaultSlotWithCombinationsComponents) show an x-in-row popup in place of the
    // five-in-row one: they hand the mega win popup the factory of theirs, and a spin that the x-in-row popup
    // shares is not shared again from the mega win popup.
    public partial class MegaWinPopupComponent
    {
        private IXInRowPopupComponentFactory _xInRowPopupFactory;

        public void SetXInRowPopupFactory(IXInRowPopupComponentFactory xInRowPopupFactory)
        {
            _xInRowPopupFactory = xInRowPopupFactory;
        }

        private bool CanShareByXInRowPopup(SpinResponseEx response)
        {
            var xInRowPopupComponent = _xInRowPopupFactory.Create(_componentFactory);
            if (xInRowPopupComponent == null)
            {
                return true;
            }

            return xInRowPopupComponent.GetIconId(response) == XInRowPopupComponentBase.PopupIconInfo.Empty;
        }
    }
}
