namespace SYDENOR.Common.Utils
{
    /// <summary>One shared empty array of T, for calls that take an array and have nothing to pass (BuyBoostersController's payment page parameters).</summary>
    public static class EmptyArray<T>
    {
        public static readonly T[] Instance = new T[0];
    }
}
