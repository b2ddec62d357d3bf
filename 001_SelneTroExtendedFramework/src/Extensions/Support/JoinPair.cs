namespace SelneTro.ExtendedFramework.Extensions.Support
{
    /// <summary>
    /// One row of an outer join; the side without a match holds its default value.
    /// </summary>
    public class JoinPair<TLeft, TRight>
    {
        public JoinPair(TLeft left, TRight right)
        {
            Left = left;
            Right = right;
        }

        public TLeft Left { get; private set; }

        public TRight Right { get; private set; }
    }
}
