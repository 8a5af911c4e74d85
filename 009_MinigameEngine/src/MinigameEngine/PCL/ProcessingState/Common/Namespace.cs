namespace MinigameEngine.PCL.ProcessingState.Common
{
}
