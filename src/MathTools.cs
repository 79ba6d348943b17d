/*
 * Tests integer parity; negatives work too, since -3 % 2 gives -1, which is not 0.
 */
namespace Realtime.Common.Toolkit
{
    public static class MathTools
    {
        #region Public Math Methods

        public static bool IsOdd(int pintValue)
        {
            return pintValue % 2 != 0;
        }

        #endregion
    }
}
