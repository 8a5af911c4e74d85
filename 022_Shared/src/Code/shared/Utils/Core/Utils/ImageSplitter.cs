/*
 * Cuts an image into fixed-size strips and wraps each strip in its own sprite node, placed at the
 * strip's offset in the source. Both split methods copy the full-size strips through one reusable
 * buffer. They then copy any leftover, smaller strip through a second buffer sized to that
 * remainder. CreateImagePart copies one strip and builds its node, calling CreateFrame to turn the
 * buffer into a sprite frame sheet. The buffer is overwritten for every strip, so each strip's
 * frame is built from it before the next blit.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Content;
using Evtero.Images;
using Evtero.Scene.V3;
using Evtero.Sprite;

namespace SYDENOR.Common.Utils
{
	using Image = Evtero.Images.Image;
	using BitmapImage = Evtero.Graphics.BitmapImage;

	public static class ImageSplitter
	{
		public static List<SpriteReferenceNode> SplitImageHorizontally(Game game, Image inputImage, int partWidth)
		{
			int width = 0;
			int height = inputImage.GetHeight();
			// partWidth must be non-zero, since zero throws DivideByZeroException here. Example: a
			// 250-pixel-wide image with partWidth 100 gives numParts 2, with strips at x 0 and x
			// 100. The remainder below then adds a 50-pixel strip at x 200.
			int numParts = inputImage.GetWidth() / partWidth;
			List<SpriteReferenceNode> parts = new List<SpriteReferenceNode>(numParts);
			using (BitmapImage outputImageBuffer = new BitmapImage(inputImage.GetFormat(), partWidth, height, inputImage.PremultipliedAlpha))
			{
				for (int i = 0; i < numParts; i++)
				{
					SpriteReferenceNode part = CreateImagePart(game, inputImage, new Rectangle(width, 0, partWidth, height), outputImageBuffer);
					parts.Add(part);
					// `width` is the running x offset of the next strip, not a width.
					width += partWidth;
				}
			}
			int partWidth2 = inputImage.GetWidth() % partWidth;
			if (partWidth2 > 0)
			using (BitmapImage outputImageBuffer = new BitmapImage(inputImage.GetFormat(), partWidth2, height, inputImage.PremultipliedAlpha))
			{
				SpriteReferenceNode part = CreateImagePart(game, inputImage, new Rectangle(width, 0, partWidth2, height), outputImageBuffer);
				parts.Add(part);
			}
			return parts;
		}

		public static List<SpriteReferenceNode> SplitImageVertical(Game game, Image inputImage, int partHeight)
		{
			// Here `width` holds the running y offset and `height` holds the image width, because
			// every strip spans the full width and the offset steps down by partHeight.
			int width = 0;
			int height = inputImage.GetWidth();
			int numParts = inputImage.GetHeight() / partHeight;
			List<SpriteReferenceNode> parts = new List<SpriteReferenceNode>(numParts);
			using (BitmapImage outputImageBuffer = new BitmapImage(inputImage.GetFormat(), height, partHeight, inputImage.PremultipliedAlpha))
			{
				for (int i = 0; i < numParts; i++)
				{
					SpriteReferenceNode part = CreateImagePart(game, inputImage, new Rectangle(0, width, height, partHeight), outputImageBuffer);
					parts.Add(part);
					width += partHeight;
				}
			}
			int partHeight2 = inputImage.GetHeight() % partHeight;
			if (partHeight2 > 0)
			using (BitmapImage outputImageBuffer = new BitmapImage(inputImage.GetFormat(), height, partHeight2, inputImage.PremultipliedAlpha))
			{
				SpriteReferenceNode part = CreateImagePart(game, inputImage, new Rectangle(0, width, height, partHeight2), outputImageBuffer);
				parts.Add(part);
			}
			return parts;
		}

		private static SpriteFrameSheet CreateFrame(Game game, Image image)
		{
			// A null texture gives a null sheet, which CreateImagePart assigns as it is.
			Evtero.Graphics.Texture2D textureReader = TextureReader.ReadTexture(image, game.Platform, string.Empty, false);
			if (textureReader == null)
			{
				return null;
			}
			return SpriteFrameSheet.Create(textureReader);
		}

		private static SpriteReferenceNode CreateImagePart(Game game, Image inputImage, Rectangle inputRect, Image outputImageBuffer)
		{
			Image.Blit(inputImage, inputRect, outputImageBuffer, Point.Zero);
			SpriteFrameSheet sheet = CreateFrame(game, outputImageBuffer);
			SpriteReferenceNode imagePart = new SpriteReferenceNode(game);
			imagePart.SpriteFrameSheetReference = sheet;
			// Keeps the node's existing X and Y but sizes it to the strip; the position is set
			// separately, from the source rectangle's top-left corner.
			imagePart.BoundingRect = new Rectangle(imagePart.BoundingRect.X, imagePart.BoundingRect.Y, inputRect.Width, inputRect.Height);
			imagePart.TransformModel.Position = inputRect.Position();
			return imagePart;
		}
	}
}
