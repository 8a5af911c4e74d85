/*
 * Exposes a fixed multi-line build description through the static Info property, which the log
 * sender appends to its report.
 */
namespace BRITEVEX.Shared.Dev.UI
{
    public class BuildInfo
    {
        private const string Default = "Developer build";
        private const string Replaced = "Build: 339\r\nBranch: release/6.36.0\r\nCommit: 3bc7f622cd0a6ccda965d1f09f0d3099966d9815\r\nAgent: build-agent-01.example";
        
        /// <summary>
        /// The constructor is protected and Info is static, so the text is read without creating an
        /// instance.
        /// </summary>
        protected BuildInfo() { }

        public static string Info => Replaced;
    }
}
