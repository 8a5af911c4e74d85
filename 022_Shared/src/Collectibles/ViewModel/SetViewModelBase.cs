/*
 * Empty common base shared by set, disclaimer and empty-set view models.
 */
namespace BRITEVEX.Shared.Collectibles.ViewModel
{
    public class SetViewModelBase
    {
    }
}
