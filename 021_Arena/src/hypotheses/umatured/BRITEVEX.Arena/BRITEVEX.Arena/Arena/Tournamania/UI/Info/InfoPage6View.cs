/*
 * Scroll item loaded from the sixth Tournamania info frame resource; SetData has an empty body, so
 * a bound model changes nothing.
 */
using Evtero.Scene;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using XLog;

namespace BRITEVEX.Arena.Arena.Tournamania.UI.Info
{
	[SceneResource("Tournamania/sceneInfo6Frame@.object")]
	internal class InfoPage6View : ScrollSceneItem, IDataView<InfoPage6>
	{
		public InfoPage6View(SceneObject sceneObject) : base(sceneObject)
		{
		}

		public void SetData(InfoPage6 model, int tag)
		{
		}
	}
}
