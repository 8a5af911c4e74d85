/*
 * Animates discounted payment options on the payment page. For each option line with a nonzero
 * combined discount, it resets the total to the undiscounted quantity. Then, on the given
 * scheduler, it fades in the sale badge, counts the percent up and the total to the discounted
 * quantity, shows a "WAS" line with the old quantity, and progressively marks that line's
 * characters. Options without a discount get their amount field switched to its no-amount state
 * and their badge hidden. The badge array, amount field array and line dictionary are matched by
 * the same option index.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Renderers;
using Evtero.Scene.V3;
using Evtero.Threading;
using Evtero.Utils;
using SYDENOR.Common;
using BRITEVEX.Payments.API.Model;
using XLog;

namespace BRITEVEX.Shared.Payments.View
{
    internal class ExtraSalePaymentOptionAnimator : IPaymentOptionAnimator
    {
        /// <summary>
        /// The length passed to both count-up interpolations; LineThroughAnimationDuration is used
        /// for the character marking.
        /// </summary>
        private const int AnimationDuration = 750;
        private const int LineThroughAnimationDuration = 300;

        private readonly ExtraSaleBadge[] _extraSaleIndicators;
        private readonly ControlNode[] _amountFields;
        private readonly Dictionary<int, PaymentPagePopup.OptionLine> _optionLines;
        private readonly IFramePulse _framePulser;
        /// <summary>
        /// The index in the WAS text where marking starts; "WAS " is four characters, so marking
        /// begins at the first character of the number.
        /// </summary>
        private const int lineThroughOffset = 4;
        private readonly IThreadEnvironment _scheduler;
        private string _oldAmountText;

        private readonly Logger logger = LogManager.Default.GetLogger(typeof(ExtraSalePaymentOptionAnimator).ToString());

        public ExtraSalePaymentOptionAnimator(ExtraSaleBadge[] extraSaleIndicators, ControlNode[] amountFields,
            Dictionary<int, PaymentPagePopup.OptionLine> optionLines, IFramePulse framePulser,
            IThreadEnvironment scheduler)
        {
            _extraSaleIndicators = extraSaleIndicators;
            _amountFields = amountFields;
            _optionLines = optionLines;
            _framePulser = framePulser;
            _scheduler = scheduler;
        }

        public void Animate(Option<BonusData>[] options)
        {
            // Loops over the shorter of options and option lines; indexes beyond either are not
            // animated.
            for (int i = 0; i < Math.Min(options.Length, _optionLines.Count); i++)
            {
                PaymentPagePopup.OptionLine line;
                var option = options[i];

                // A missing key for this index skips the option without touching its badge or
                // amount field.
                if (!_optionLines.TryGetValue(i, out line))
                    continue;

                // The base discount plus any promo code discount, in percent; e.g. 10 and 5 give
                // 15.
                double discountPercent = option.discountPercentage + option.skuData.data.promocodeDiscount;
                // Totals within 1e-5 of zero count as no discount, so floating-point noise does
                // not start an animation.
                if (Math.Abs(discountPercent) > 1e-5f)
                {
                    ExtraSaleBadge indicator = _extraSaleIndicators[i];
                    var amountField = _amountFields[i];
                    // The cast truncates, so a discount of 12.7 counts up to 12 on the badge.
                    long saleDiscount = (long)discountPercent;

                    // The total starts at the undiscounted quantity and the badge at 0%, so the
                    // count-ups begin from these values.
                    line.Total.TextLineRenderer.Text = option.quantityWithoutDiscount.ToCommaSeparatedString();
                    indicator.SetSalePercent(0);

                    logger.Log(LogLevel.Verbose, "Start animate inditicator");

                    // Scheduled on the environment's TaskScheduler and not awaited, so Animate
                    // returns while each line's animation runs on its own.
                    Task.Factory.StartNew(() => AnimateIndicator(indicator, saleDiscount, line, option, amountField),
                        CancellationToken.None, TaskCreationOptions.None, _scheduler.TaskScheduler).Unwrap();
                }
                else
                {
                    _amountFields[i].StateMachine.SendEvent(new ParamEvent<string>("ShowWithoutAmountTxt"));
                    _extraSaleIndicators[i].ExtraBadge_HideExtraBadge();
                }
            }
        }

        private Task AnimateIndicator(ExtraSaleBadge indicator, long saleDiscount, PaymentPagePopup.OptionLine optionLine,
            Option<BonusData> option, ControlNode amountField)
        {
            string oldAmountText = null;
            // Each step runs on the scheduler after the previous task completes. The first step
            // waits for the badge fade-in, and the last waits for the amount field event.
            return indicator.AnimateBadgeAsync()
                .Then(() =>
                {
                    logger.Log(LogLevel.Verbose, "Update sale discount");
                    // Both interpolations are started but not awaited, so the WAS text step can
                    // begin while they are still counting.
                    UpdateSaleDiscount(new Animator(_framePulser), indicator, saleDiscount);
                    UpdateTotalAmount(new Animator(_framePulser), optionLine.Total, option.quantityWithoutDiscount,
                        option.quantity);
                }, CancellationToken.None, _scheduler.TaskScheduler)
                .Then(_ =>
                {
                    logger.Log(LogLevel.Verbose, "Shouw animation with amount text");
                    // Stored in the local so the last step marks exactly the text written here.
                    oldAmountText = "WAS " + ((double)option.quantityWithoutDiscount).ToCommaSeparatedStringWithFractional();
                    optionLine.Amount.TextLineRenderer.Text = oldAmountText;
                    
                    return amountField.PostStateMachineEventAsync("ShowAnimationWithAmountTxt", new System.Threading.CancellationToken());
                }, CancellationToken.None, _scheduler.TaskScheduler)
                .Then(_ =>
                {
                    logger.Log(LogLevel.Verbose, "Update old amount");
                    UpdateOldAmount(new Animator(_framePulser), optionLine.Amount, oldAmountText, lineThroughOffset);
                }, CancellationToken.None, _scheduler.TaskScheduler);
        }

        private void UpdateSaleDiscount(Animator animator, ExtraSaleBadge saleIndicator, long saleDiscount)
        {
            animator.LinearInterpolationAsync(AnimationDuration, 0, saleDiscount,
                r => { saleIndicator.SetSalePercent(r); });
        }

        private void UpdateTotalAmount(Animator animator, Evtero.Scene.TextSceneObject totalNode, long initialAmount,
            long targetAmount)
        {
            animator.LinearInterpolationAsync(AnimationDuration, initialAmount, targetAmount,
                r => { totalNode.TextLineRenderer.Text = r.ToCommaSeparatedString(); });
        }

        private void UpdateOldAmount(Animator animator, Evtero.Scene.TextSceneObject amountNode, string originalText,
            int firstEntry)
        {
            // Interpolates an index from firstEntry to the last character over
            // LineThroughAnimationDuration. Each callback rebuilds the text with the characters
            // from firstEntry through i marked.
            animator.Interpolation(LineThroughAnimationDuration, firstEntry, originalText.Length - 1,
                i =>
                {
                    var str = new StringBuilder();
                    for (int t = firstEntry; t <= i; t++)
                    {
                        str.Append(originalText[t]);
                        // Appends one marker after each digit and a different marker after every
                        // other character, such as a comma.
                        str.Append(char.IsDigit(originalText[t]) ? '\u07D5' : '\u07DC');
                    }

                    // Swaps the unmarked run for the marked one. For example, if the text were
                    // "WAS 1,000", at i=5 the run "1," gets a marker after each of its two
                    // characters. Replace acts on every occurrence of the run in the text.
                    amountNode.TextLineRenderer.Text = originalText.Replace(originalText.Substring(firstEntry, i - firstEntry + 1),
                        str.ToString());
                }, MathHelper.LinearInterpolation);
        }
    }
}
