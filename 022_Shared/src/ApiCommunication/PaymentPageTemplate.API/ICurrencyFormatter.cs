/*
 * Formats prices with a currency sign, either from a raw cost and currency id or from an option's
 * current or old cost.
 */
using PaymentPageTemplate.API.Model;
using BRITEVEX.Payments.API.Model;

namespace PaymentPageTemplate.API
{
	public interface ICurrencyFormatter
	{
		string FormatWithSign(double cost, CurrencyId currencyId);

		string FormatCostWithSign(PaymentPageTemplateOptionModel option);

		string FormatOldCostWithSign(PaymentPageTemplateOptionModel option);
	}
}
