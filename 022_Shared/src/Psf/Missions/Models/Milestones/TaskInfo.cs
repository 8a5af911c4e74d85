namespace Psf.Missions.Models.Milestones
{
    // The missions server's task of a milestone, as its contract names it: the client's TaskInfoModel extends it with
    // the task's progress, goal and asset. No caller reads a member of the contract's own.
    public class TaskInfo
    {
    }
}
