/*
 * Turns a cost and a currency id into display text with a currency sign. The option-based methods
 * pass Cost or OldCost, with the option's CurrencyId, into FormatWithSign. That method formats the
 * number, translates the currency's resource key through the injected translator, and puts the
 * sign before or after the number depending on list membership. Currencies without a sign are
 * logged and shown without one.
 */
using System.Collections.Generic;
using Evtero.Ext;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.TextResources;

namespace PaymentPageTemplate
{
    public class PaymentPageTemplateCurrencyFormatter : API.ICurrencyFormatter
    {
        private readonly ITranslator _translator;

        /// <summary>
        /// Argument 0 is the formatted cost and 1 is the sign: with sign S and cost text 10, the
        /// left template gives S10 and the right one gives 10 S, with a space.
        /// </summary>
        private const string LeftSideCurrencyTemplate = "{1}{0}";
        private const string RightSideCurrencyTemplate = "{0} {1}";

        /// <summary>
        /// Currencies whose sign goes after the number; each one here also has an entry in the sign
        /// map below, so the right template never ends in a bare trailing space.
        /// </summary>
        private readonly List<CurrencyId> _rightSidedCurrencies = new List<CurrencyId>
        {
            CurrencyId.YahooJapan,
            CurrencyId.VkVotes,
            CurrencyId.MmRubles,
            CurrencyId.MmSms,
            CurrencyId.Od,
            CurrencyId.Rub
        };

        /// <summary>
        /// Maps a currency to a resource key, not to the sign text itself; the translator resolves
        /// the key on every format call.
        /// </summary>
        private readonly Dictionary<CurrencyId, string> _currencyToSignField = new Dictionary<CurrencyId, string>
        {
            {CurrencyId.YahooJapan, AppResources.CurrencyForWebYahooJapanField},
            {CurrencyId.VkVotes, AppResources.CurrencyForWebVkontakteField},
            {CurrencyId.Od, AppResources.CurrencyForWebOdnoklassnikiField},
            {CurrencyId.MmRubles, AppResources.CurrencyForWebMailruField},
            {CurrencyId.MmSms, AppResources.CurrencyForWebMailruField},
            {CurrencyId.Twd, AppResources.CurrencySignTaiwanDollarField},
            {CurrencyId.Usd, AppResources.CurrencySignDollarField},
            {CurrencyId.Rub, AppResources.CurrencySignRubleField},
            {CurrencyId.Eur, AppResources.CurrencySignEuroField},
            {CurrencyId.Jpy, AppResources.CurrencySignYenField}
        };

        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("PaymentPageTemplateCurrencyFormatter", null);

        public PaymentPageTemplateCurrencyFormatter(ITranslator translator)
        {
            _translator = translator;
        }

        public string FormatCostWithSign(API.Model.PaymentPageTemplateOptionModel option)
        {
            return FormatWithSign(option.Cost, option.CurrencyId);
        }

        public string FormatOldCostWithSign(API.Model.PaymentPageTemplateOptionModel option)
        {
            return FormatWithSign(option.OldCost, option.CurrencyId);
        }

        public string FormatWithSign(double cost, CurrencyId currencyId)
        {
            var sign = GetCurrencySign(currencyId);
            var formattedCost = cost.ToCommaSeparatedStringWithFractional();
            return string.Format(GetCurrencySignTemplate(currencyId), formattedCost, sign);
        }

        private string GetCurrencySignTemplate(CurrencyId currencyId)
        {
            if (_rightSidedCurrencies.Contains(currencyId))
            {
                return RightSideCurrencyTemplate;
            }
            return LeftSideCurrencyTemplate;
        }

        private string GetCurrencySign(CurrencyId currencyId)
        {
            // A currency missing here gets an empty sign, so the left template yields just the
            // cost text.
            if (!_currencyToSignField.ContainsKey(currencyId))
            {
                Log.Error($"Currency {currencyId} does not have defined sign.", null);
                return string.Empty;
            }
            return _translator.GetString(_currencyToSignField[currencyId]);
        }
    }
}
