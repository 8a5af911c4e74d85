/*
 * Loads avatar sprite sheets from an owned IngameTournamania content manager, which is released by
 * Dispose.
 */
using System;
using Evtero.Content;
using Evtero.Graphics;
using SYDENOR.Common.Resources;

namespace BRITEVEX.Machines.Tournamania.Controllers
{
	public class StandaloneAvatarProvider : IDisposable
	{
		private readonly OwnedResource<IHierarchicContentManager> _cm;

		public StandaloneAvatarProvider(ResourceManager resManager)
		{
			_cm = resManager.GetOwnedContentManager("IngameTournamania");
		}

		public SpriteFrameSheet LoadAvatar(int index)
		{
			// Indexes are zero-based, while file names start at one, so index 0 loads
			// "Avatar1.spr".
			var path = string.Format("Avatar{0}.spr", index + 1);
			return _cm.Resource.Load<SpriteFrameSheet>(path);
		}

		public void Dispose()
		{
			_cm.Dispose();
		}
	}
}
