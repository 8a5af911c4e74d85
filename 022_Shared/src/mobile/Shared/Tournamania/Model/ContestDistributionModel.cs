/*
 * Plain data holder with a From/To pair and a Prize value.
 */
namespace BRITEVEX.Shared.Tournamania.Model
{
  public class ContestDistributionModel
  {
    public int From;
    public int To;
    public double Prize;
  }
}
