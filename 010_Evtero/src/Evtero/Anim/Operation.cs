namespace Evtero.Anim
{
	/// <summary>How an animated value meets the property's value: replaces it, is added to it, or multiplies it.</summary>
	public enum Operation
	{
		Set,
		Add,
		Mult
	}
}
