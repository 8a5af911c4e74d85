/*
 * Serves as the abstract base for scene objects drawn by an injected ISprite. When graphics
 * content loads, the frame sheet named by SpriteName is loaded, and on unload it is released. The
 * SpriteFrameSheet setter keeps the reference counts and passes the sheet on to the sprite.
 * DrawSelf draws the sprite with the model's world position, transform, colour and size.
 */
using Evtero.Content;
using Evtero.Graphics;

using OpenTK;
using OpenTK.Graphics;


namespace Evtero.Scene
{
	public abstract class BaseSpriteSceneObject : SceneObject
	{
		private readonly ISprite _sprite;


		private SpriteFrameSheet _spriteFrameSheet;


		protected override void RegisterProperties(PropertyMap map)
		{
			map.Register<BaseSpriteSceneObject, int>("Frame", 
				(o, v) => { o._sprite.Frame = v; }, o => o._sprite.Frame, 0);
			map.Register<BaseSpriteSceneObject, string>("SpriteName",
				(o, v) => { o.SpriteName = v; }, o => o.SpriteName);

			base.RegisterProperties(map);
		}



		protected BaseSpriteSceneObject()
		{
		}


		protected BaseSpriteSceneObject(Game game, IContentManager manager, 
			ISprite sprite)
			: this(game, manager, sprite, null)
		{
		}


		protected BaseSpriteSceneObject(Game game, IContentManager manager, 
			ISprite sprite, string spriteName)
			: base(game, manager)
		{
			SpriteName = spriteName;
			_sprite = sprite;
		}



		public string SpriteName {get; set;}



		public ISprite Sprite
		{
			get {return _sprite;}
		}


		public SpriteFrameSheet SpriteFrameSheet
		{
			get {return _spriteFrameSheet;}
			// The old sheet is released before the new one gets a reference, so assigning null
			// only releases. Assigning the same sheet again releases it and then adds a reference
			// back.
			set
			{
				if (_spriteFrameSheet != null)
					_spriteFrameSheet.Release();
				_spriteFrameSheet = value;
				_sprite.SpriteFrameSheet = _spriteFrameSheet;
				if (_spriteFrameSheet != null)
					_spriteFrameSheet.AddReference();
			}
		}



		protected override void LoadComponentGfxContent()
		{
			// A null or empty name keeps whatever sheet is currently assigned.
			if (!string.IsNullOrEmpty(SpriteName))
				SpriteFrameSheet = ContentManager.Load<SpriteFrameSheet>(SpriteName, null);

			base.LoadComponentGfxContent();
		}


		protected override void UnloadComponentGfxContent()
		{
			// Goes through the setter so the sheet's reference is released and the sprite loses
			// its sheet.
			SpriteFrameSheet = null;

			base.UnloadComponentGfxContent();
		}



		protected override bool DrawSelf(GameTime time, SpriteBatchManager manager)
		{
			return _sprite.Draw(Model.worldPosition, Model.origin,
				Model.worldTransform, Model.worldColor, Model.size, manager);
		}
	}
}
