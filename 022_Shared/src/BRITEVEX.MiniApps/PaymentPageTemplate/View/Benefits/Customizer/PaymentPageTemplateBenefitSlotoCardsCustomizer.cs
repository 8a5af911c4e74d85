/*
 * Fills one benefit slot with a card-pack entry that is either a hero pack or a regular pack,
 * labelled by star rareness. Each Customize call first rebuilds two rareness-to-text tables from
 * the template it was given. It then sets the icon, plus the comma-formatted total for non-hero
 * packs, and writes text for the Big or Middle layout only. The tables are instance state shared
 * by CreateStarsTexts and GetStarsText, so the rebuild must come before any lookup in the same
 * call.
 */
using Evtero.Ext;
using XLog;
using System.Collections.Generic;

namespace PaymentPageTemplate.View.Benefits.Customizer
{
    using PaymentPageTemplate.API.Model;
    using PaymentPageTemplate.API.Model.Benefits;
    using PaymentPageTemplate.API.View.Benefits;

    public class PaymentPageTemplateBenefitSlotoCardsCustomizer : IPaymentPageTemplateBenefitCustomizer
    {
        /// <summary>
        /// PackageType is compared with this value using string ==, which is ordinal and
        /// case-sensitive. Only an exact match selects the hero icon and the hero upper text.
        /// </summary>
        private const string HERO_PACKAGE_TYPE = "HERO";
        private readonly IPaymentPageTemplateBenefitsHolderView _view;
        /// <summary>
        /// Both tables are keyed by rareness 1 to 5. The empty dictionaries set here are replaced
        /// on every Customize call before any lookup reads them.
        /// </summary>
        private Dictionary<int, string> _lowerTexts = new Dictionary<int, string>();
        private Dictionary<int, string> _upperTexts = new Dictionary<int, string>();

        public PaymentPageTemplateBenefitSlotoCardsCustomizer(IPaymentPageTemplateBenefitsHolderView view)
        {
            _view = view;
        }

        public void Customize(PaymentPageTemplateBenefitModel benefitModel, IPaymentPageTemplateBenefitText textTemplate,
            PaymentPageTemplateBenefitViewType viewType, int positionId)
        {
            var model = benefitModel.GetBenefitData<PaymentPageTemplateBenefitDataSlotoCardsModel>();

            if (model == null || model == PaymentPageTemplateBenefitDataSlotoCardsModel.Empty)
            {
                Log.Error("Wrong benefit data for Sloto Cards key benefit");
                return;
            }

            // The tables are rebuilt on each call so lookups use the template passed now rather
            // than one from an earlier call.
            CreateStarsTexts(textTemplate);
            
            if (model.PackageType == HERO_PACKAGE_TYPE)
            {
                // Hero packs set no amount for this position, only the icon.
                _view.SetIcon(positionId, PaymentPageTemplateBenefitIconType.HeroPack);
            }
            else
            {
                _view.SetIcon(positionId, PaymentPageTemplateBenefitIconType.SlotoCards);
                _view.SetAmount(positionId, model.TotalCount.ToCommaSeparatedString());
            }

            if (viewType == PaymentPageTemplateBenefitViewType.Big)
            {
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Upper, model.PackageType == HERO_PACKAGE_TYPE
                    ? textTemplate.Line0HeroPackBigText
                    : textTemplate.Line0SlotoCardsBigText);

                // Rareness indexes the Lower table, which holds the Big-layout star texts. For
                // example, rareness 3 with Count 4 formats Line1SlotoCardsBigStars3Text with 4. A
                // rareness outside 1 to 5 makes the indexer throw KeyNotFoundException.
                var starsLowerText = GetStarsText(model.Rareness, PaymentPageTemplateBenefitTextLineId.Lower);
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Lower, string.Format(starsLowerText, model.Count));
                return;
            }

            if (viewType == PaymentPageTemplateBenefitViewType.Middle)
            {
                // In the Middle layout the card count goes into the upper template's placeholder
                // instead of into the star text.
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Upper, string.Format(textTemplate.Line0SlotoCardsMiddleText, model.Count));

                // The Upper table holds the Middle-layout star texts. Its entry is written
                // unformatted to the lower line.
                var starsUpperText = GetStarsText(model.Rareness, PaymentPageTemplateBenefitTextLineId.Upper);
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Lower, starsUpperText);
            }
        }

        /// <summary>
        /// Replaces both dictionaries with fresh instances. _lowerTexts maps rareness 1 to 5 to the
        /// Big-layout star texts, and _upperTexts maps them to the Middle-layout star texts.
        /// </summary>
        private void CreateStarsTexts(IPaymentPageTemplateBenefitText text)
        {
            _lowerTexts = new Dictionary<int, string>
            {
                { 1, text.Line1SlotoCardsBigStars1Text },
                { 2, text.Line1SlotoCardsBigStars2Text },
                { 3, text.Line1SlotoCardsBigStars3Text },
                { 4, text.Line1SlotoCardsBigStars4Text },
                { 5, text.Line1SlotoCardsBigStars5Text }
            };

            _upperTexts = new Dictionary<int, string>
            {
                { 1, text.Line1SlotoCardsMiddleStars1Text },
                { 2, text.Line1SlotoCardsMiddleStars2Text },
                { 3, text.Line1SlotoCardsMiddleStars3Text },
                { 4, text.Line1SlotoCardsMiddleStars4Text },
                { 5, text.Line1SlotoCardsMiddleStars5Text }
            };
        }

        /// <summary>
        /// The table is picked by line ID: Lower reads _lowerTexts, and any other line ID reads
        /// _upperTexts. count is the rareness key and must be 1 to 5.
        /// </summary>
        private string GetStarsText(int count, PaymentPageTemplateBenefitTextLineId lineId)
        {
            return lineId == PaymentPageTemplateBenefitTextLineId.Lower
                ? _lowerTexts[count]
                : _upperTexts[count];
        }

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(PaymentPageTemplateBenefitSlotoCardsCustomizer));
    }
}
