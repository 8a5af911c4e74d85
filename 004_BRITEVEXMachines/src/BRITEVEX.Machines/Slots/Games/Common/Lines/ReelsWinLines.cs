namespace BRITEVEX.Machines.Slots.Games.Common.Lines
{
    /// <summary>
    /// Line indexes of a spin's win lines that stand for no pay line: the server numbers pay lines from 1
    /// (the line model's line LineIndex - 1) and sends the scatter win as line 0, as the action plan builders
    /// read it (RiverActionPlanBuilder, MojoAnticipatorIconBlinkActionPlanBuilder: LineIndex == 0 with scatter icons).
    /// </summary>
    public enum ReelsWinLines
    {
        Scatter = 0
    }
}
