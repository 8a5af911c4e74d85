/*
 * Wraps an audio player as a scene object: a subclass supplies the player through CreatePlayer,
 * which Initialize calls with SoundName, and the Player setter copies the stored volume and Loop
 * flag into it. Each Update merges the parent's custom models with this object's own SoundModel so
 * that children receive the combined model. UpdateSelf then pushes the world volume into the
 * player while the model is dirty. A MonitorFramePulse serves as the manual frame pulse, and its
 * pause and resume events pause and resume playback.
 */
using Evtero.AudioPlayers;
using Evtero.Content;
using Evtero.Graphics;

using OpenTK;
using OpenTK.Graphics;


namespace Evtero.Scene
{
	public class BaseSoundSceneObject : SceneObject
	{
		/// <summary>
		/// Installed as ManualFramePulse; Play starts it only in Interface mode, while Stop always
		/// stops it.
		/// </summary>
		private readonly MonitorFramePulse _framePulse;

		private readonly SoundModel _soundModel;


		private readonly ModelCollection _customModels;


		private readonly ComponentLifeMode _mode;


		private AbstractPlayer _player;


		/// <summary>
		/// Stored here so that a Loop value set before any player exists is still applied when
		/// Player is assigned.
		/// </summary>
		private bool _loop;


		/// <summary>
		/// Built once by reflection and shared by all instances of this type.
		/// </summary>
		private static readonly PropertyMap propertyMap = ReflectComponent.CreatePropertyMap<BaseSoundSceneObject>();


		protected override PropertyMap GetPropertyMap()
		{
			return propertyMap;
		}



		private static readonly MethodMap methodMap = ReflectComponent.CreateMethodMap<BaseSoundSceneObject>();


		protected override MethodMap GetMethodMap()
		{
			return methodMap;
		}


		protected override void RegisterMethods(MethodMap map)
		{
			map.Register<BaseSoundSceneObject>("Play", o => { o.Play(); });
			map.Register<BaseSoundSceneObject>("Stop", o => { o.Stop(); });

			base.RegisterMethods(methodMap);
		}


		protected override void RegisterProperties(PropertyMap map)
		{
			map.Register<BaseSoundSceneObject, string>("SoundName", 
				(o, v) => { o.SoundName = v; }, o => o.SoundName);
			map.Register<BaseSoundSceneObject, float>("Volume", 
				(o, v) => { o._soundModel.Volume = v; }, o => o._soundModel.Volume,
				1.0f);
			map.Register<BaseSoundSceneObject, bool>("Loop", 
				(o, v) => { o.Loop = v; }, o => o.Loop, false);

			base.RegisterProperties(map);
		}



		/// <summary>
		/// Leaves every readonly field null, so Update, Play and Stop rely on the other constructor
		/// having been used.
		/// </summary>
		public BaseSoundSceneObject()
		{
		}


		public BaseSoundSceneObject(Game game, IContentManager contentManager, ComponentLifeMode mode)
			: base(game, contentManager)
		{
			_mode = mode;
			_soundModel = new SoundModel();
			_customModels = new ModelCollection();

			_framePulse = new MonitorFramePulse(game);
			_framePulse.PausePulsate += OnPausePulse;
			_framePulse.ResumePulsate += OnResumePulse;

			ManualFramePulse = _framePulse;
		}



		/// <summary>
		/// Returning null leaves Player null, and every player call in this class is then skipped.
		/// </summary>
		protected virtual AbstractPlayer CreatePlayer(string soundName)
		{
			return null;
		}



		public string SoundName {get; set;}


		public SoundModel SoundModel
		{
			get {return _soundModel;}
		}



		public AbstractPlayer Player
		{
			get {return _player;}
			// A non-null player receives the model's base Volume, not WorldVolume, and the current
			// Loop flag.
			protected set
			{
				_player = value;

				if (_player != null)
				{
					_player.Volume = _soundModel.Volume;
					_player.Looping = Loop;
				}
			}
		}


		public bool Loop
		{
			get {return _loop;}
			set
			{
				if (_player != null)
					_player.Looping = value;

				_loop = value;
			}
		}



		public override void Initialize()
		{
			base.Initialize();

			// Runs after base initialization, so a SoundName assigned through the property map is
			// already set.
			Player = CreatePlayer(SoundName);
		}


		public override void Deinitialize()
		{
			if (IsInitialized)
			{
				// Stopping first also stops the frame monitor before the player is disposed.
				Stop();

				if (_player != null)
					_player.Dispose();

				base.Deinitialize();
			}
		}



		public override void Update(GameTime time, SceneObjectModel pSceneModel, ImageAdjustModel pImageModel, ModelCollection pCustomModels)
		{
			// The world parameters are recomputed when either the parent's or this object's flags
			// are set.
			if ((pSceneModel.Dirty | Model.Dirty) != SceneObjectModel.DirtyFlags.None)
				Model.CalculateWorldParams(pSceneModel);


			if (pImageModel.Dirty | ImageModel.Dirty)
				ImageModel.CalculateWorldParams(pImageModel);


			// Works on a private copy, so the parent's collection is not changed. The SoundModel
			// entry is replaced by this object's model, combined with the parent's, and children
			// see it through processedCustomModels.
			_customModels.Clear();
			_customModels.CopyFrom(pCustomModels);

			var soundModel = _customModels.GetModel<SoundModel>(ModelCollection.Model.SoundModel);

			_soundModel.CalculateWorldParams(soundModel);
			_customModels.SetModel(ModelCollection.Model.SoundModel, _soundModel);

			processedCustomModels = _customModels;


			// Children update before the dirty flags are cleared, so they still see this frame's
			// changes.
			UpdateInOrder(time);


			Model.Dirty = SceneObjectModel.DirtyFlags.None;
			ImageModel.Dirty = false;
			_soundModel.Dirty = false;
		}



		protected override void OnActiveChanged(IUpdateable component)
		{
			base.OnActiveChanged(component);

			// Forces the next UpdateSelf to reapply the world volume.
			_soundModel.Dirty = true;
		}



		protected override void UpdateSelf(GameTime time)
		{
			base.UpdateSelf(time);


			// Runs only while dirty, which is between the recompute in Update and the reset at its
			// end.
			if (_player != null && _soundModel.Dirty)
				_player.Volume = _soundModel.WorldVolume;
		}



		public void Play()
		{
			if (_mode == ComponentLifeMode.Interface)
				_framePulse.StartMonitor();

			if (_player != null)
				_player.Play();
		}


		public void Stop()
		{
			if (_player != null)
				_player.Stop();

			_framePulse.StopMonitor();
		}



		private void OnPausePulse(GameTime time)
		{
			if (_player != null)
				_player.Pause();
		}


		private void OnResumePulse(GameTime time)
		{
			if (_player != null)
				_player.Resume();
		}
	}
}
