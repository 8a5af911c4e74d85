/*
 * Builds sprite frames eagerly from an already parsed JSON dictionary: the deserialized
 * description supplies the texture name and one SpriteFrameDescription per frame, each converted
 * through SpriteFrame.GetFromDescription.
 */
using Evtero.JSON;
using OpenTK;
using Evtero.Graphics;
using System.IO;

namespace Evtero.Content
{
	public sealed class SpriteFramesJSONProvider : ISpriteFramesProvider
	{
		private string textureName;
		private SpriteFrame[] frames;

		public SpriteFramesJSONProvider (System.Collections.Generic.Dictionary<string, object> dict)
		{
			var deserializer = new JsonDeserializer (typeof(SpriteFramesDescription));
			var desc = (SpriteFramesDescription) deserializer.Deserialize (dict);

			textureName = desc.TextureName;
			SpriteFrameDescription[] frDescs = desc.SpriteFrames;
			int frameCount = frDescs.Length;
			frames = new SpriteFrame[frameCount];

			for(int i = 0; i < frameCount; i++){
				var tmpSpriteFrame = new SpriteFrame ();
				// Stores whatever GetFromDescription returns, which need not be the fresh instance
				// it was called on.
				frames [i] = tmpSpriteFrame.GetFromDescription (frDescs[i]);
			}
		}

		#region ISpriteFramesProvider implementation

		public string TextureName{ get{ return textureName; } }

		public SpriteFrame[] GetSpriteFrames ()
		{
			return frames;
		}

		public static bool isCompatible(MemoryStream ms){

			// Consumes one byte of ms; an empty stream yields -1 and therefore false.
			return ms.ReadByte() == '{';

		}

		#endregion
	}
}
