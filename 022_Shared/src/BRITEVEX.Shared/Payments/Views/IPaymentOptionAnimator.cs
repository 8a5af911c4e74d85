/*
 * Animates a set of payment options, each carrying bonus data.
 */
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.Shared.Payments.View
{
    public interface IPaymentOptionAnimator
    {
        void Animate(Option<BonusData>[] options);
    }
}
