namespace Evtero.JSON
{
    /// <summary>How a <see cref="JSONValueAttribute"/> value is read: as it stands, as an int, or as an array (a single value becomes an array of one).</summary>
    public enum JSONType
    {
        Auto,
        Int,
        Array,
    }
}
