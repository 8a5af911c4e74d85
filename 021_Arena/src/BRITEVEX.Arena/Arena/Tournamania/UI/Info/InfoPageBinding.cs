/*
 * Links each of the six info page models to its view and registers a factory for each view, so a
 * data-driven list can build the right scene item for each page. Every Bind has a matching factory
 * registration, and a new page needs both.
 */
using SYDENOR.Common.UI.ModelView;
using BRITEVEX.Shared;

namespace BRITEVEX.Arena.Arena.Tournamania.UI.Info
{
	internal class InfoPageBinding : DataViewBindingEx
	{

		public InfoPageBinding(UIFactory uiFactory)
		{
			Bind<InfoPage1, InfoPage1View>();
			Bind<InfoPage2, InfoPage2View>();
			Bind<InfoPage3, InfoPage3View>();
			Bind<InfoPage4, InfoPage4View>();
			Bind<InfoPage5, InfoPage5View>();
			Bind<InfoPage6, InfoPage6View>();

			RegisterViewFactory(uiFactory.CreateAndInitialize<InfoPage1View>);
			RegisterViewFactory(uiFactory.CreateAndInitialize<InfoPage2View>);
			RegisterViewFactory(uiFactory.CreateAndInitialize<InfoPage3View>);
			RegisterViewFactory(uiFactory.CreateAndInitialize<InfoPage4View>);
			RegisterViewFactory(uiFactory.CreateAndInitialize<InfoPage5View>);
			RegisterViewFactory(uiFactory.CreateAndInitialize<InfoPage6View>);
		}

	}
}
