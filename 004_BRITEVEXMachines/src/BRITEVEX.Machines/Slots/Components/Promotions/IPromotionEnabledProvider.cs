/*
 * Answers whether the promotion served by repository type T is enabled. T must implement
 * IPromotionRepository.
 */
namespace BRITEVEX.Machines.Slots.Components.Promotions
{
    public interface IPromotionEnabledProvider
    {
        bool IsPromotionEnabled<T>() where T : IPromotionRepository;
    }
}
