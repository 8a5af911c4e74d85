namespace NewMinigameEngine.Core
{
	public class Choice
	{
		public int SelectedIndex;
		// Some additional parameters
		public object AddInfo;
	}
}
