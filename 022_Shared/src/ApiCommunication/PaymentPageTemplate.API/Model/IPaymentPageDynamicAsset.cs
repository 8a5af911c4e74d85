/*
 * Disposable dynamic asset that exposes its asset type and the untyped underlying object.
 */
using BRITEVEX.DynamicAssets;
using System;

namespace PaymentPageTemplate.API.Model
{
	public interface IPaymentPageDynamicAsset : IDisposable
	{
		DynamicAssetsType Type { get; }

		object Raw { get; }
	}
}
