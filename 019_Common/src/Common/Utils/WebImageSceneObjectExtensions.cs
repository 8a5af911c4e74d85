/*
 * Sets a web image's Url and returns a task that completes with the bool of its next Loaded event.
 */
using System.Threading.Tasks;
using SYDENOR.Common.UI.Controls;

namespace SYDENOR.Common.Utils
{
	public static class WebImageSceneObjectExtensions
	{
		public static Task<bool> LoadImageAsync(this WebImageSceneObject o, string url)
		{
			// Subscribes before setting Url, so a Loaded event raised synchronously by the setter
			// is not missed.
			var task = Evtero.Ext.TaskUtils.FromEvent<bool>(h => o.Loaded += h, h => o.Loaded -= h, default(System.Threading.CancellationToken));
			o.Url = url;
			return task;
		}
	}
}
