namespace BRITEVEX.Shared.Slots.Components.Configs { }
namespace BRITEVEX.Shared.Popups.OkPopup { }
