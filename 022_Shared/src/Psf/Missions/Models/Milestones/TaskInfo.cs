/*
 * Declares an empty model type with no members or behavior.
 */
namespace Psf.Missions.Models.Milestones
{
    public class TaskInfo
    {
    }
}
