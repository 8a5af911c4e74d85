namespace BRITEVEX.Contracts
{
    public static class Const
    {
        // value chosen: no file of the sources gives it
        public const string Undefined = "undefined";
    }
}
