/*
 * Two piggy kinds: Main is 0, which is the default, and Pinata is 1.
 */
namespace BRITEVEX.PiggyBank.API.Model
{
    public enum PiggyType
    {
        Main, 
        Pinata
    }
}
