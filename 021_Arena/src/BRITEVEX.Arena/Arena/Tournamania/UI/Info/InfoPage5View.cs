/*
 * Plain, non-scrolling view for the fifth info page, built from its scene resource; SetData
 * ignores the data-free model.
 */
using Evtero.Scene;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;

namespace BRITEVEX.Arena.Arena.Tournamania.UI.Info
{

	[SceneResource("Tournamania/sceneInfo5Frame@.object")]
	internal class InfoPage5View : SceneItem, IDataView<InfoPage5>
	{
		public InfoPage5View(SceneObject sceneObject) : base(sceneObject)
		{
		}

		public void SetData(InfoPage5 model, int tag)
		{
		}

	}
}
