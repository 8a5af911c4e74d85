/*
 * IScreenNotch implementation that always reports the notch as disabled and a left width of 0.
 */
namespace SYDENOR.Common.Screen.Notch
{
	public class ScreenNotchStub : IScreenNotch
	{
		public bool IsNotchEnabled()
		{
			return false;
		}

		public int GetNotchLeftWidth()
		{
			return 0;
		}
	}
}
