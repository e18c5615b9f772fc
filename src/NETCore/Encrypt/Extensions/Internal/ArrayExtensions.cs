/*
 * Copies count elements, starting at index start, into a new array.
 */
namespace NETCore.Encrypt.Extensions.Internal
{
    internal static class ArrayExtensions
    {

        internal static T[] Sub<T>(this T[] arr, int start,int count)
        {            
            T[] arr2 = new T[count];
            int j= 0;
            // A range past the end of arr throws IndexOutOfRangeException, and a count of 0
            // returns an empty array.
            for (int i = start; i < start+count; i++)
            {
                arr2[j]= arr[i];
                j++;
            }
            return arr2;
        }

    }
}
