// Namespaces InAppUserActionEvent.cs imports whose types stand nowhere in the first commit
// (its events use none of them): declared so the imports resolve.
namespace BRITEVEX.Shared.API.Model.Coupons { }
namespace BRITEVEX.Shared.Broadcasting { }
namespace BRITEVEX.Shared.Broadcasting.Events { }
namespace BRITEVEX.Shared.Mvp.Router.Screens.Windows.NewPopupDialog.Dto { }
// SideMenuPresenter imports this one of another version and takes nothing from it.
namespace BRITEVEX.Analytics.EventStreaming.Common { }
