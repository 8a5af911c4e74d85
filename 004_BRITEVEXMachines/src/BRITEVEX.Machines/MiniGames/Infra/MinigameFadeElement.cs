/*
 * Adapts a FadeSceneObject, created with a null parent, to the engine's IFadeElement. It forwards
 * draw order, fade amount and disposal, and exposes the object itself as the scene element.
 */
using Evtero;
using Evtero.Content;
using Evtero.Scene;
using MinigameEngine.Infrastructure.Interface;
using SYDENOR.Common.UI.Controls;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	internal class MinigameFadeElement : IFadeElement
	{
		private readonly FadeSceneObject _fade;

		public MinigameFadeElement(Game game, float fade)
		{
			_fade = new FadeSceneObject(game, null, fade);
		}

		public void Dispose()
		{
			_fade.Dispose();
		}

		public int DrawOrder 
		{
			get
			{
				return _fade.DrawOrder;
			}
			set
			{
				_fade.DrawOrder = value;
			}
		}

		public float Fade 
		{
			get
			{
				return _fade.Fade;
			}
			set
			{
				_fade.Fade = value;
			}
		}

		public SceneObject SceneElement 
		{
			get
			{
				return _fade;
			}
		}
	}
}
