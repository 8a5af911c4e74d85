/*
 * Card kinds; Undefined (0) is what an unset field holds.
 */
using System;

namespace PaymentPageTemplate.API.Model
{
	public enum PaymentPageTemplateCardType
	{
		Undefined,
		Single,
		MultiBoosters
	}
}
