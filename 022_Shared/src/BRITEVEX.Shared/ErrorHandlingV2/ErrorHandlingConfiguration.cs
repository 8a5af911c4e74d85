/*
 * Registers the error-handling presenters, the text provider and interactor, and the two popup
 * views with an Autofac builder. Popups are created through ViewUtilities.CreateView using the
 * component context.
 */
using Autofac;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.Viper.Extensions.ErrorHandlingV2.Interactor;
using BRITEVEX.Viper.Extensions.ErrorHandlingV2.Presenter;

namespace BRITEVEX.Viper.Extensions.ErrorHandlingV2.Bootstrap
{
	public class ErrorHandlingConfiguration
	{
		public static void ConfigureBuilder( ContainerBuilder builder )
		{
			//PRESENTERS
			builder.RegisterType< GenericErrorPresenter >();
			builder.RegisterType< NetworkErrorPresenter >();
			// Supplies null for ErrorPresenter's Exception constructor argument, which
			// ErrorPresenter handles as the generic-popup case.
			builder.RegisterType< ErrorPresenter >().WithParameter( TypedParameter.From< System.Exception >( null ) );

			//OTHERS
			builder.RegisterType< GenericErrorTextsProvider >().As< IGenericErrorTextsProvider >();
			builder.RegisterType< GenericErrorInteractor >().As< IGenericErrorInteractor >();

			builder.Register( c => ViewUtilities.CreateView< GenericErrorPopup >( c ) ).As< IGenericErrorPopup >();
			builder.Register( c => ViewUtilities.CreateView< ConnectionLostPopup >( c ) ).As< IConnectionLostPopup >();
		}
	}
}
