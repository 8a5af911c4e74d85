/*
 * Tutorial step whose Show is a Task property rather than a method.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Shared.Boosters
{
    public interface IBoostersTutorialStep
    {
        Task Show { get; }
    }
}
