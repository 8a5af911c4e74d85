/*
 * Pairs a BitmapImage with the array of sprite frames that goes with it.
 */
namespace Evtero.Graphics {
	public struct FilteredSptiteFrameSheet {
		public BitmapImage Image;
		public SpriteFrame[] Frames;
	}
}
