namespace SYDENOR.Common.UI.Controls.GridControl
{
    /// <summary>
    /// Grid margins.
    /// </summary>
    public readonly struct GridMargin
    {
        /// <summary>
        /// Left margin.
        /// </summary>
        public readonly int LeftMargin;
        
        /// <summary>
        /// Right margin.
        /// </summary>
        public readonly int RightMargin;
        
        /// <summary>
        /// Top margin.
        /// </summary>
        public readonly int TopMargin;
        
        /// <summary>
        /// Bottom margin.
        /// </summary>
        public readonly int BottomMargin;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="leftMargin">Left margin.</param>
        /// <param name="rightMargin">Right margin.</param>
        /// <param name="topMargin">Top margin.</param>
        /// <param name="bottomMargin">Bottom margin.</param>
        public GridMargin(int leftMargin, int rightMargin, int topMargin, int bottomMargin)
        {
            LeftMargin = leftMargin;
            RightMargin = rightMargin;
            TopMargin = topMargin;
            BottomMargin = bottomMargin;
        }
    }
}
