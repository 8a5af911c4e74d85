/*
 * A layout element that reports the size stored in its public PrefferedSize field as its preferred
 * size and ignores rectangle changes.
 */
namespace BRITEVEX.Shared.VipBox.View
{
	using Evtero.Layouts;

	using Evtero;

	internal class EmptyLayoutElement : LayoutElement
	{
		public Size PrefferedSize;

		protected Size GetPrefferedSize()
		{
			return Size.Empty;
		}

		protected override void GetPrefferedSize(out SizeF sizeF)
		{
			Size.ToSizeF(ref PrefferedSize, out sizeF);
		}

		protected override void OnElementRectChanged()
		{
		}
	}
}
