/*
 * An immutable record of a name, a numeric id and a use time in seconds. Empty is a shared
 * instance whose id and time are -1.
 */
namespace BRITEVEX.Shared.PidInfo
{
    public class PidInfo
    {
        public readonly string Name;
	    public readonly int Id;
	    public readonly float UseTimeSec;

        public PidInfo(string name, int id, float useTimeSec)
        {
            Name = name;
            Id = id;
            UseTimeSec = useTimeSec;
        }
        
        public static PidInfo Empty = new PidInfo("empty", -1, -1);
    }
}
