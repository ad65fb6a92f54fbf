using UnityEngine;

public static class Utilities
{
    /// <summary>
    /// Get a shuffled array of starting index with a length of count
    /// </summary>
    public static int[] RandomRangeArray(int start, int count)
    {
        int[] array = new int[count];
        for(int i = 0; i < count; i++)
        {
            array[i] = start + i;
        }
        // Then shuffle them
        for (int i = 0; i < array.Length; i++)
        {
            int t = array[i];
            int r = Random.Range(i, array.Length);
            array[i] = array[r];
            array[r] = t;
        }
        return array;
    }

}
