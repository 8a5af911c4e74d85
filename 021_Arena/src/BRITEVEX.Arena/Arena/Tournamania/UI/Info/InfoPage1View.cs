/*
 * Scrollable view for the first info page, built from its scene resource; SetData ignores the
 * model, which carries no data.
 */
using Evtero.MVC;
using Evtero.Scene;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;

namespace BRITEVEX.Arena.Arena.Tournamania.UI.Info
{

	[SceneResource("Tournamania/sceneInfo1Frame@.object")]
	internal class InfoPage1View : ScrollSceneItem, IDataView<InfoPage1>
	{
		public InfoPage1View(SceneObject sceneObject) : base(sceneObject)
		{
		}

		public void SetData(InfoPage1 model, int tag)
		{
		}

	}
}
