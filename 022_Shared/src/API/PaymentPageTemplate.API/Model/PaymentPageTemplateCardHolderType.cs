/*
 * Card holder kinds, with Undefined as the zero default value.
 */
using System;

namespace PaymentPageTemplate.API.Model
{
	public enum PaymentPageTemplateCardHolderType
	{
		Undefined,
		Single
	}
}
