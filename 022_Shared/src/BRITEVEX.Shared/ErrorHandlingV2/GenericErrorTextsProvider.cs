/*
 * Supplies the title, message and button label for the generic error popup from app resources,
 * building a new descriptor on each read.
 */
using SYDENOR.Common.Utils;
using BRITEVEX.TextResources;

namespace BRITEVEX.Viper.Extensions.ErrorHandlingV2.Interactor
{
	public class GenericErrorTextsProvider : IGenericErrorTextsProvider
	{
		public PopupTextDescriptor GenericDescriptor
		{
			get
			{
				return new PopupTextDescriptor( AppResources.Popups_title_OopsEMark_upper, AppResources.Popups_message_AnErrorOccurred, AppResources.Popups_btnName_Ok );
			}
		}
	}
}
