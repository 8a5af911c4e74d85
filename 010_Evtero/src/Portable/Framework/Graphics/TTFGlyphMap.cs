using System;

namespace Evtero.Graphics
{
	/// <summary>
	/// Serves glyph data from a TrueType font instance, looking glyphs up in a shared glyph sheet
	/// whose texture it exposes. It holds references on the font resource and on the sheet for its
	/// lifetime. It calls DoChange when the sheet raises Changed, or when Bold or Size actually
	/// changes, and Dispose undoes the subscription and references.
	/// </summary>
	public class TTFGlyphMap : AbstractGlyphMap
	{
		private readonly WeakEventHandler<TTFGlyphSheet, TTFGlyphMap> _textureRellocatedHandler;
		private readonly ITTFFont _ttfFont;
		private readonly TTFResource _ttfResource;
		private readonly TTFGlyphSheet _glyphSheet;

		public TTFGlyphMap(TTFGlyphSheet glyphSheet, TTFResource ttfResource, IGraphicsDevice graphicsDevice) 
			: base(graphicsDevice)
		{
			_ttfResource = ttfResource;
			_ttfResource.AddReference();
			_glyphSheet = glyphSheet;
			_glyphSheet.AddReference();
			_ttfFont = _ttfResource.GetInstance();

			// The handler is built from the sheet, this map, the callback and the detach action.
			// It is kept in a field so that Dispose can unsubscribe the same instance.
			_textureRellocatedHandler = WeakEventHandler.Make(_glyphSheet, this,
				c => c.DoChange(),
				(s, e) => s.Changed -= e);
			_glyphSheet.Changed += _textureRellocatedHandler;
		}

		public bool Bold
		{
			get
			{
				return _ttfFont.Bold;
			}
			set
			{
				// Only a real change triggers DoChange, so setting the same value again does
				// nothing.
				if (_ttfFont.Bold != value)
				{
					_ttfFont.Bold = value;
					DoChange();
				}
			}
		}

		public int Size
		{
			get
			{
				return _ttfFont.Size;
			}
			set
			{
				if (!_ttfFont.Size.Equals(value))
				{
					_ttfFont.Size = value;
					DoChange();
				}
			}
		}

		public override Texture2D Texture
		{
			get
			{
				return _glyphSheet.Texture;
			}
		}

		public override int LineHeight
		{
			get
			{
				return _ttfFont.LineHeight;
			}
		}

		public override int BaseOffset
		{
			get
			{
				return _ttfFont.BaseOffset;
			}
		}

		public override int GetKerningValue(int first, int second)
		{
			return _ttfFont.GetKerningValue(first, second);
		}

		public override Glyph this[char index]
		{
			get
			{
				return _glyphSheet.GetGlyph(index, _ttfFont);
			}
		}

		public override bool ContainsGlyphs(string text)
		{
			// Characters are collected as uint codes, and the check is left to the font.
			SetArray<uint> list = new SetArray<uint>();

			foreach (char c in text)
			{
				list.Add(c);
			}

			return _ttfFont.ContainsGlyphs(list);
		}

		public override Glyph[] WarmUp(string text)
		{
			// Null or empty text returns an empty array without touching the sheet.
			if (string.IsNullOrEmpty(text))
			{
				return new Glyph[0];
			}

			return _glyphSheet.WarmUp(text, _ttfFont);
		}

		protected override void Dispose(bool disposing)
		{
			if (!IsDisposed)
			{
				if (disposing)
				{
					// Unsubscribes before releasing the sheet, then disposes this map's font
					// instance and releases the resource it came from.
					_glyphSheet.Changed -= _textureRellocatedHandler;
					_glyphSheet.Release();
					_ttfFont.Dispose();
					_ttfResource.Release();
				}
			}
			base.Dispose(disposing);
		}
	}
}
