/*
 * Immutable set of ten session attribution strings, plus an IsAllEmpty flag computed once at
 * construction.
 */
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace BRITEVEX.Analytics.SessionTracking
{
    [ExcludeFromCodeCoverage]
    [UsedImplicitly]
    public class SessionTrackingInfo
    {
        public readonly string Ch;
        public readonly string Src;
        public readonly string Cmp;
        public readonly string Afp;
        public readonly string Crt;
        public readonly string P1;
        public readonly string P2;
        public readonly string P3;
        public readonly string Link;
        public readonly string LinkType;

        /// <summary>
        /// Shared instance built by the private constructor: every field is null and IsAllEmpty is
        /// true.
        /// </summary>
        public static readonly SessionTrackingInfo Empty = new SessionTrackingInfo();

        public readonly bool IsAllEmpty;
        
        private SessionTrackingInfo()
        {
            IsAllEmpty = true;
        }

        public SessionTrackingInfo(string ch, string src, string cmp, string afp, string crt, string p1, string p2, string p3, string link,
            string linkType)
        {
            Ch = ch;
            Src = src;
            Cmp = cmp;
            Afp = afp;
            Crt = crt;
            P1 = p1;
            P2 = p2;
            P3 = p3;
            Link = link;
            LinkType = linkType;

            // Computed a single time; because every field is readonly, the flag cannot go stale.
            IsAllEmpty = CheckIsAllEmpty();
        }

        private bool CheckIsAllEmpty()
        {
            // True only if all ten fields are null or "". For example, all empty except Src = "x"
            // gives false. Whitespace counts as content.
            return string.IsNullOrEmpty(Ch) &&
            string.IsNullOrEmpty(Src) && 
            string.IsNullOrEmpty(Cmp) && 
            string.IsNullOrEmpty(Afp) && 
            string.IsNullOrEmpty(Crt) && 
            string.IsNullOrEmpty(P1) && 
            string.IsNullOrEmpty(P2) && 
            string.IsNullOrEmpty(P3) &&
            string.IsNullOrEmpty(Link) &&
            string.IsNullOrEmpty(LinkType);
        }
    }
}
