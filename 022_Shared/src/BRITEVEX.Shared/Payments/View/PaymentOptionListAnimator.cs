/*
 * Plays the promo code animation on each payment option line in turn. It copies the amount text
 * into the total, waits for the ShowPromocode state, then counts the total from the line's
 * undiscounted quantity to its discounted one.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.Shared.Payments.View
{
    internal class PaymentOptionAnimator : IPaymentOptionAnimator
    {
        private const int AnimationDuration = 750;

        private readonly Dictionary<int, V3.PaymentPagePopup.OptionLine> _optionLines;
        private readonly IFramePulse _framePulser;

        public PaymentOptionAnimator(Dictionary<int, V3.PaymentPagePopup.OptionLine> optionLines, IFramePulse framePulser)
        {
            _optionLines = optionLines;
            _framePulser = framePulser;
        }

        /// <summary>
        /// Callers cannot await this async void method. Each line waits for its ShowPromocode event
        /// before the next line starts, while the count-ups run in the background.
        /// </summary>
        public async void Animate(Option<BonusData>[] options)
        {
            foreach (var option in _optionLines)
            {
                // The total first mirrors the amount text, so it shows that value until the
                // count-up starts.
                option.Value.Total.TextLineRenderer.Text = option.Value.Amount.TextLineRenderer.Text;

                await option.Value.Content.PostStateMachineEventAsync("ShowPromocode",
                    new System.Threading.CancellationToken());

                UpdateTotalAmount(new Animator(_framePulser), option.Value.Total,
                    option.Value.Option.quantityWithoutDiscount, option.Value.Option.quantity);
            }
        }

        private void UpdateTotalAmount(Animator animator, BitmapTextNode totalTextField, long animateFrom,
            long animateTo)
        {
            animator.LinearInterpolationAsync(AnimationDuration, animateFrom, animateTo,
                r => { totalTextField.TextLineRenderer.Text = r.ToCommaSeparatedString(); });
        }
    }
}
