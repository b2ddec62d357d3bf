/*
 * Copies length elements one at a time between arrays at long positions. A zero or negative length
 * copies nothing, and running past either array throws partway through the copy.
 */
namespace Garvovex.QvwLibrary
{
    internal static class ArrayUtility
    {
        public static void Copy<T>(
          T[] sourceArray,
          long sourceIndex,
          T[] destinationArray,
          long destinationIndex,
          long length)
        {
            for (long index = 0; index < length; ++index)
                destinationArray[destinationIndex++] = sourceArray[sourceIndex++];
        }
    }
}
