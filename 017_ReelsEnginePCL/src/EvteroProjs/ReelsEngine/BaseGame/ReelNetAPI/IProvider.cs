/*
 * Extends the non-generic IProvider with a typed conversion from a Tin value to a Tout value.
 */
namespace ReelsEngine.BaseGame.ReelNetAPI
{
    public interface IProvider<Tin, Tout>: IProvider
    {
        Tout ConvertObject(Tin obj);
    }
}
