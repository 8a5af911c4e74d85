namespace BRITEVEX.Contracts
{
    public static class Const
    {
        // value chosen: no file of the first commit gives it
        public const string Undefined = "undefined";
    }
}
