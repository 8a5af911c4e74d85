// GenericPopup and MaintenanceWithTitlePopup import this namespace but use none of its types; declared for the using directive.
namespace BRITEVEX.CommonViews.Tools
{
}
