namespace BRITEVEX.Shared.API.Model.Coupons { }
namespace BRITEVEX.Shared.Broadcasting { }
namespace BRITEVEX.Shared.Broadcasting.Events { }
namespace BRITEVEX.Shared.Mvp.Router.Screens.Windows.NewPopupDialog.Dto { }
namespace BRITEVEX.Analytics.EventStreaming.Common { }
