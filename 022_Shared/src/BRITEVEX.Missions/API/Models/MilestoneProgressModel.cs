/*
 * Holds the task list for one milestone's progress, and Empty supplies a shared instance with a
 * zero-length task array.
 */
namespace BRITEVEX.Missions.API.Models
{
    public class MilestoneProgressModel
    {
        public readonly TaskInfoModel[] Tasks;
        
        public static readonly MilestoneProgressModel Empty = new MilestoneProgressModel(new TaskInfoModel[0]);

        public MilestoneProgressModel(TaskInfoModel[] tasks)
        {
            Tasks = tasks;
        }
    }
}
