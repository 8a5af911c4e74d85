/*
 * Scroll item loaded from the third Tournamania info frame resource; SetData has an empty body, so
 * a bound model changes nothing.
 */
using Evtero.Scene;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using XLog;

namespace BRITEVEX.Arena.Arena.Tournamania.UI.Info
{
	[SceneResource("Tournamania/sceneInfo3Frame@.object")]
	internal class InfoPage3View : ScrollSceneItem, IDataView<InfoPage3>
	{
		public InfoPage3View(SceneObject sceneObject) : base(sceneObject)
		{
		}

		public void SetData(InfoPage3 model, int tag)
		{
		}
	}
}
