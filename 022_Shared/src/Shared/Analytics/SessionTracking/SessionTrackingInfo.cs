/*
 * An immutable bundle of the eight session tracking values, handed to SessionTrackingService when
 * the values are set or cleared.
 */
namespace BRITEVEX.Shared.Analytics.SessionTracking
{
    public class SessionTrackingInfo
    {
        /// <summary>
        /// A shared instance whose fields are all null; the service writes it with the removal flag
        /// to wipe every stored value.
        /// </summary>
        public static readonly SessionTrackingInfo Empty = new SessionTrackingInfo();

        public readonly string Ch;
        public readonly string Src;
        public readonly string Cmp;
        public readonly string Afp;
        public readonly string Crt;
        public readonly string P1;
        public readonly string P2;
        public readonly string P3;

        public SessionTrackingInfo()
        {
            
        }

        public SessionTrackingInfo(string ch, string src, string cmp, string afp, string crt, string p1, string p2, string p3)
        {
            this.Ch = ch;
            this.Src = src;
            this.Cmp = cmp;
            this.Afp = afp;
            this.Crt = crt;
            this.P1 = p1;
            this.P2 = p2;
            this.P3 = p3;
        }
    }
}
