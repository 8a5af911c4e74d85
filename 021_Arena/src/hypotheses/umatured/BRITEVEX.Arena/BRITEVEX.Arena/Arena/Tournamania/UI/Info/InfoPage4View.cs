/*
 * Scroll item loaded from the fourth Tournamania info frame resource; SetData has an empty body,
 * so a bound model changes nothing.
 */
using Evtero.Scene;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using XLog;

namespace BRITEVEX.Arena.Arena.Tournamania.UI.Info
{
	[SceneResource("Tournamania/sceneInfo4Frame@.object")]
	internal class InfoPage4View : ScrollSceneItem, IDataView<InfoPage4>
	{
		public InfoPage4View(SceneObject sceneObject) : base(sceneObject)
		{
		}

		public void SetData(InfoPage4 model, int tag)
		{
		}
	}
}
