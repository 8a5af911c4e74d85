/*
 * Provides an abstract text label that shows either a free string (Text) or a number (Num). Either
 * value is passed through the Format composite string before it reaches a TextLineRenderer. A mode
 * flag records which of the two was set last, and changing Format re-renders that one. Layout
 * options set through the property map go straight to the renderer. DrawSelf draws the renderer
 * with the model's world transform, and the glyph render context is disposed with the object.
 */
using System;
using System.Text;

using Evtero.Content;
using Evtero.Graphics;
using Evtero.Renderers;

using OpenTK;
using OpenTK.Graphics;


namespace Evtero.Scene
{
	public abstract class BaseTextLabel : SceneObject
	{
		private readonly StringBuilder _stringBuilder;


		private readonly GlyphMapRenderContext _context;


		private readonly TextLineRenderer _textLineRenderer;


		/// <summary>
		/// True after Num is set and false after Text is set. It decides which value Format formats
		/// and which repeated set may be skipped.
		/// </summary>
		private bool _numMode;


		private int _num;


		private string _format;


		private string _text;


		#region Events

		/// <summary>
		/// Raised with the old and new text only when Text changes, not when Num or Format changes.
		/// </summary>
		public event Action<string, string> TextChanging;

		#endregion // Events



		#region Property Map

		protected override void RegisterProperties(PropertyMap map)
		{
			map.Register<BaseTextLabel, int>("Spacing", 
				(o, v) => { o._textLineRenderer.Spacing = v; }, 
				o => o._textLineRenderer.Spacing, 0);
			map.Register<BaseTextLabel, bool>("Clip", 
				(o, v) => { o._textLineRenderer.Clip = v; }, 
				o => o._textLineRenderer.Clip, false);
			map.Register<BaseTextLabel, bool>("UseKerning", 
				(o, v) => { o._textLineRenderer.UseKerning = v; }, 
				o => o._textLineRenderer.UseKerning, false);
			map.Register<BaseTextLabel, bool>("UseAdvance", 
				(o, v) => { o._textLineRenderer.UseAdvance = v; }, 
				o => o._textLineRenderer.UseAdvance, false);
			map.Register<BaseTextLabel, DimensionSource>("DimensionSource", 
				(o, v) => { o._textLineRenderer.DimensionSource = v; }, 
				o => o._textLineRenderer.DimensionSource, 
				DimensionSource.Frame);
			map.Register<BaseTextLabel, DimensionSourceScale>("DimensionSourceScale", 
				(o, v) => { o._textLineRenderer.DimensionSourceScale = v; }, 
				o => o._textLineRenderer.DimensionSourceScale, 
				DimensionSourceScale.Both);
			map.Register<BaseTextLabel, string>("FontName", 
				(o, v) => { o.FontName = v; }, o => o.FontName);
			map.Register<BaseTextLabel, HAlignment>("HAlignment", 
				(o, v) => { o._textLineRenderer.HorizontalAlignment = v; }, 
				o => o._textLineRenderer.HorizontalAlignment, HAlignment.None);
			map.Register<BaseTextLabel, VAlignment>("VAlignment", 
				(o, v) => { o._textLineRenderer.VerticalAlignment = v; }, 
				o => o._textLineRenderer.VerticalAlignment, VAlignment.None);
			map.Register<BaseTextLabel, string>("Text", 
				(o, v) => { o.Text = v; }, o => o.Text);
			map.Register<BaseTextLabel, int>("Num", 
				(o, v) => { o.Num = v; }, o => o.Num, 0);
			map.Register<BaseTextLabel, string>("Format", 
				(o, v) => { o.Format = v; }, o => o.Format, "{0}");

			base.RegisterProperties(map);
		}

		#endregion 



		#region Construction / Destruction

		protected BaseTextLabel()
		{
		}


		protected BaseTextLabel(Game game, IContentManager manager, string fontName)
			: this(game, manager)
		{
			FontName = fontName;
		}


		protected BaseTextLabel(Game game, IContentManager manager)
			: base(game, manager)
		{
			_context = new GlyphMapRenderContext();
			_textLineRenderer = new TextLineRenderer(_context);
			_textLineRenderer.DimensionSource = DimensionSource.Frame;
			_numMode = false;
			// The default "{0}" shows the value unchanged.
			_format = "{0}";

			_stringBuilder = new StringBuilder();
		}

		#endregion



		public int Num
		{
			get {return _num;}
			set
			{
				// Setting Num=5 twice skips the second set. After Text="a", however, Num=5
				// re-renders even if _num already holds 5, because the mode switches.
				if (_numMode && _num == value)
					return;

				_numMode = true;
				_num = value;
				_stringBuilder.Clear();
				// With Format "Score: {0}" and Num 42, the renderer receives "Score: 42".
				_stringBuilder.AppendFormat(_format, _num);
				_textLineRenderer.Text = _stringBuilder.ToString();
			}
		}


		public string Text
		{
			get {return _text;}
			set
			{
				// Setting the same text while in number mode still switches back to text and
				// re-renders.
				if (!_numMode && string.Equals(_text, value))
					return;

				_numMode = false;
				var oldText = _text;
				_text = value;

				OnTextChanged(oldText, _text);
			}
		}


		public string Format
		{
			get {return _format;}
			set
			{
				// Re-renders at once using the current mode's value and does not raise
				// TextChanging.
				_format = value;

				_stringBuilder.Clear();

				if (_numMode)
					_stringBuilder.AppendFormat(_format, _num);
				else
					_stringBuilder.AppendFormat(_format, _text);

				_textLineRenderer.Text = _stringBuilder.ToString();
			}
		}



		public string FontName {get; set;}


		public TextLineRenderer TextLineRenderer
		{
			get {return _textLineRenderer;}
		}



		/// <summary>
		/// Formats the new text into the renderer and then raises TextChanging. An override that
		/// skips the base call leaves the renderer text unchanged.
		/// </summary>
		protected virtual void OnTextChanged(string oldText, string text)
		{
			_stringBuilder.Clear();
			_stringBuilder.AppendFormat(_format, text);
			_textLineRenderer.Text = _stringBuilder.ToString();

			if (TextChanging != null)
				TextChanging(oldText, text);
		}



		protected override bool DrawSelf(GameTime time, SpriteBatchManager manager)
		{
			return _textLineRenderer.Draw(Model.worldPosition, Model.origin,
				Model.worldTransform, Model.worldColor, Model.size, manager);
		}


		protected override void UnloadComponentGfxContent()
		{
			// Only the glyph map reference is dropped; FontName stays as set.
			_textLineRenderer.GlyphMap = null;

			base.UnloadComponentGfxContent();
		}


		protected override void Dispose(bool disposing)
		{
			// The context is disposed after base disposal, and only on an explicit dispose.
			base.Dispose(disposing);

			if (disposing)
				_context.Dispose();
		}
	}
}
