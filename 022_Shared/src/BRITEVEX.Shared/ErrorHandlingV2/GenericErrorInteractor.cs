/*
 * Hands the generic popup texts from the injected provider to the presenter, reading the
 * provider's property anew on each call.
 */
using SYDENOR.Common.Utils;

namespace BRITEVEX.Viper.Extensions.ErrorHandlingV2.Interactor
{
	public class GenericErrorInteractor: IGenericErrorInteractor
	{
		#region .ctor

		private IGenericErrorTextsProvider _genericErrorTextsProvider;

		public GenericErrorInteractor( IGenericErrorTextsProvider genericErrorTextsProvider )
		{
			_genericErrorTextsProvider = genericErrorTextsProvider;
		}

		#endregion


		public PopupTextDescriptor GetPopupDescription()
		{
			return _genericErrorTextsProvider.GenericDescriptor;
		}
	}
}
