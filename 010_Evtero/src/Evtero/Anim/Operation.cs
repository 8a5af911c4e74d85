/*
 * Three operation kinds, Set, Add and Mult, valued 0 to 2.
 */
namespace Evtero.Anim
{
	public enum Operation
	{
		Set,
		Add,
		Mult
	}
}
