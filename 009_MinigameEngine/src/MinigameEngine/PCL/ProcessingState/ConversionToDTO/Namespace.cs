namespace MinigameEngine.PCL.ProcessingState.ConversionToDTO
{
}
