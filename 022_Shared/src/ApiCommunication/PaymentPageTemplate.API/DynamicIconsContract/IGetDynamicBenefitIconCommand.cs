/*
 * Contract that returns a stream for a benefit icon, given its name.
 */
using System.IO;

namespace PaymentPageTemplate.API.DynamicIconsContract
{
	public interface IGetDynamicBenefitIconCommand
	{
		Stream Execute(string icon);
	}
}
