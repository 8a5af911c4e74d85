/*
 * Scroll item loaded from the second Tournamania info frame resource; SetData has an empty body,
 * so a bound model changes nothing.
 */
using Evtero.Scene;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using XLog;

namespace BRITEVEX.Arena.Arena.Tournamania.UI.Info
{
	[SceneResource("Tournamania/sceneInfo2Frame@.object")]
	internal class InfoPage2View : ScrollSceneItem, IDataView<InfoPage2>
	{
		public InfoPage2View(SceneObject sceneObject) : base(sceneObject)
		{
		}

		public void SetData(InfoPage2 model, int tag)
		{
		}
	}
}
