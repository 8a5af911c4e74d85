/*
 * Contract that exposes a generic popup text descriptor as a read-only property.
 */
using SYDENOR.Common.Utils;

namespace BRITEVEX.Viper.Extensions.ErrorHandlingV2.Interactor
{
	public interface IGenericErrorTextsProvider
	{
		PopupTextDescriptor GenericDescriptor { get; }
	}
}
