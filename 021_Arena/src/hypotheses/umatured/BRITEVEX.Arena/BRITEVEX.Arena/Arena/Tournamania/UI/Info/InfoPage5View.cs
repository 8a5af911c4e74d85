/*
 * Scroll item loaded from the fifth Tournamania info frame resource; SetData has an empty body, so
 * a bound model changes nothing.
 */
using Evtero.Scene;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using XLog;

namespace BRITEVEX.Arena.Arena.Tournamania.UI.Info
{
	[SceneResource("Tournamania/sceneInfo5Frame@.object")]
	internal class InfoPage5View : ScrollSceneItem, IDataView<InfoPage5>
	{
		public InfoPage5View(SceneObject sceneObject) : base(sceneObject)
		{
		}

		public void SetData(InfoPage5 model, int tag)
		{
		}
	}
}
