using System.Threading.Tasks;

namespace BRITEVEX.RollingOffer.API
{
   public interface IRollingOfferService
    {
        bool HasActiveOffer { get; }

        /// <summary>
        /// Call before every attempt to use rolling offer features
        /// </summary>
        Task UpdateFeaturesConfiguration();

        /// <summary>
        /// Которые позиции фичи включены
        /// </summary>
        bool[] FeaturesConfig { get; }
    }
}
