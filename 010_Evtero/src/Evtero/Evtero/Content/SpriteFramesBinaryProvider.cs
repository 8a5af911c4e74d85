/*
 * Parses a binary sprite-frame file. IsCompatible compares an eight-byte identifier, and the
 * constructor reads the texture name, the frame count and then one length-prefixed record per
 * frame into the SpriteFrame array that the interface members return.
 */
using System.IO;
using System.Text;
using Evtero.JSON;
using OpenTK;
using Evtero.Graphics;
using OpenTK.Graphics.ES11;

namespace Evtero.Content
{
	public class SpriteFramesBinaryProvider : ISpriteFramesProvider
	{
		private const int ID_LENGTH = 8;
		private const int COMMON_PART_SIZE = 36;//16*2+1*2+2*2+2
		private string textureName;
		private SpriteFrame[] frames;

		public static bool IsCompatible(Stream st)
		{
			bool isComp = true;
			byte[] check = new byte[]{0x42, 0x49, 0x4e, 0x46, 0x53, 0x50, 0x52, 0x46};
			byte[] actual = new byte[ID_LENGTH];
			st.Read (actual, 0, ID_LENGTH);

			for(int i = 0; i < ID_LENGTH; i++){
				isComp &= (actual[i] == check[i]);
			}

			return isComp;
		}

		public SpriteFramesBinaryProvider (Stream st)
		{
			using (var brd = new BinaryReader (st, Encoding.UTF8)) {
				
				brd.ReadBytes (ID_LENGTH);
				int iter = ID_LENGTH;
				// iter counts bytes consumed against the stream length: 8 for the identifier, plus
				// the name and two 2-byte counts, then length + 2 per frame. Any frames left when
				// it reaches the end stay null.
				int totalLength = (int)st.Length;
				short btstrLen = brd.ReadInt16 ();
				byte[] btstr = new byte[btstrLen];
				brd.Read (btstr, 0, btstrLen);
				textureName = Encoding.UTF8.GetString (btstr, 0, btstr.Length);

				int frCount = brd.ReadInt16 ();
				frames = new SpriteFrame[frCount];

				iter += btstrLen + 4;

				for (int i = 0; (i < frCount) && iter < totalLength; i++) {
		
					short length = brd.ReadInt16 ();
					var frame = new SpriteFrame ();
					frame.sourceRectangle = new Rectangle (brd.ReadInt32 (), brd.ReadInt32 (), brd.ReadInt32 (), brd.ReadInt32 ());
					frame.offset = new Point(brd.ReadInt32(), brd.ReadInt32());
					frame.Dimension = new Size(brd.ReadInt32(), brd.ReadInt32());
					brd.ReadByte ();//rotation
					brd.ReadByte ();//triangulated flag
					// After its length prefix, each record holds 36 fixed bytes: four rectangle
					// ints (16), offset and size ints (16), two flag bytes and this 2-byte name
					// length.
					int frNameLength = brd.ReadInt16 ();

					// A zero name length means the name fills the rest of the record, so a record
					// length of 46 gives a 10-byte name. The nine-patch check below then finds no
					// extra bytes.
					if (frNameLength == 0) {
						frNameLength = length - COMMON_PART_SIZE;
					}

					if (frNameLength > 0) {
						
						byte[] nameArr = new byte[frNameLength];
						brd.Read (nameArr, 0, frNameLength);
						frame.Name = Encoding.UTF8.GetString (nameArr, 0, frNameLength);
						
					}

					if (length > (frNameLength + COMMON_PART_SIZE)) {

						bool isNinePatch = brd.ReadBoolean ();

						if (isNinePatch) {

							frame.ninePatch = new Rectangle (brd.ReadInt32 (), brd.ReadInt32 (), brd.ReadInt32 (), brd.ReadInt32 ());

						}

					}

					frames [i] = frame;
					iter += length + 2;
				}
			}
		}

		#region ISpriteFramesProvider implementation

		public string TextureName{ get{ return textureName; } }

		public SpriteFrame[] GetSpriteFrames ()
		{
			return frames;
		}

		#endregion
	}
}
