/*
 * Positions minigame scenes on the machine screen, scaled by the bonus scale factor and centred in
 * the game area above the bottom panel.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Scene;
using MinigameEngine.Infrastructure.Interface;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	internal class MinigameCommonService : ICommonService
	{
		private readonly MachineScreenController _screenController;
		private readonly float _panelHeight;
		private readonly Dictionary<SceneObject, Vector2D> _positions = new Dictionary<SceneObject, Vector2D>();

		public MinigameCommonService(MachineScreenController screenController, float panelHeight)
		{
			_screenController = screenController;
			_panelHeight = panelHeight;
		}

		public void CenterSceneFullPosition(SceneObject scene, Game game)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Example: an area at left 0, top 0, sized 1920 by 1080, with a 120 panel gives a centre
		/// of (960, 480). A scene first seen at Y 40 with scale 0.5 ends at (960, 500), with its
		/// origin at its own centre.
		/// </summary>
		public void CenterScene(SceneObject scene, Game game)
		{
			var scale = _screenController.GetBonusScaleFactor();
			var coordinateSystem = _screenController.GetGameCoordinateSystem();
			var centerPoint = new Vector2D(scene.Model.Size.Width / 2, scene.Model.Size.Height / 2);
			var position = GetPosition(scene);
			var coordinateSystemPosition = new Vector2D(coordinateSystem.Left + coordinateSystem.Width / 2, coordinateSystem.Top + (coordinateSystem.Height - _panelHeight) / 2);

			scene.Model.Origin = centerPoint;
			scene.Model.Position = Vector2D.Add(coordinateSystemPosition, new Vector2D(0, position.Y * scale));
			scene.Model.Scale = new Vector2D(scale, scale);
		}

		public void FixSlotCoordinateSystemPosition(SceneObject roundScene)
		{
		}

		public int FooterDrawOrder
		{
			get
			{
				return 1000;
			}
		}

		/// <summary>
		/// Caches the first position seen for each scene. Repeated centring therefore adds the
		/// original Y offset again, not the already-moved one.
		/// </summary>
		private Vector2D GetPosition(SceneObject scene)
		{
			Vector2D result;
			if(_positions.TryGetValue(scene, out result))
			{
				return result;
			}
			result = scene.Model.Position;
			_positions.Add(scene, result);
			return result;
		}
	}
}
