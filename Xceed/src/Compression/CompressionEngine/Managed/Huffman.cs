/*
 * Static helpers for canonical Huffman coding, driven entirely by per-symbol code lengths.
 * BZ2_hbAssignCodes gives each symbol of table t a code, in order of length and then symbol index.
 * BZ2_hbCreateDecodeTables fills perm, limit and base1 so that a decoder can map a code read at a
 * given length back to a symbol.
 */
namespace Xceed.Compression.CompressionEngine.Managed
{
  internal static class Huffman
  {
    public static void BZ2_hbAssignCodes(ref int[][] code, ref byte[][] length, int minLen, int maxLen, int alphaSize, int t)
    {
      int n, vec, i;

      vec = 0;
      for (n = minLen; n <= maxLen; n++)
      {
        for (i = 0; i < alphaSize; i++)
          if (length[t][i] == n)
          {
            code[t][i] = vec;
            vec++;
          }
        // Doubling after each length makes the next length's codes extend past every shorter code.
        // For example, lengths {1,2,2} give codes 0, 10 and 11.
        vec <<= 1;
      }
    }

    public static void BZ2_hbCreateDecodeTables(ref int[] limit, ref int[] base1, ref int[] perm, ref byte[] length, int minLen, int maxLen, int alphaSize)
    {
      int pp, n, i, vec;

      pp = 0;
      for (n = minLen; n <= maxLen; n++)
      {
        for (i = 0; i < alphaSize; i++)
          if (length[i] == n)
          {
            perm[pp] = i;
            pp++;
          };
      }

      int v;
      for (v = 0; v < HuffmanTable.BZ_MAX_CODE_LEN; v++)
        base1[v] = 0;
      // A count is stored one slot above each length, so after the prefix sum base1[n] holds how
      // many symbols are shorter than n.
      for (v = 0; v < alphaSize; v++)
        base1[length[v] + 1]++;
      for (v = 1; v < HuffmanTable.BZ_MAX_CODE_LEN; v++)
        base1[v] += base1[v - 1];

      for (v = 0; v < HuffmanTable.BZ_MAX_CODE_LEN; v++)
        limit[v] = 0;
      vec = 0;

      for (n = minLen; n <= maxLen; n++)
      {
        vec += (base1[n + 1] - base1[n]);
        // limit[n] becomes the largest code value of length n.
        limit[n] = vec - 1;
        vec <<= 1;
      }

      for (n = minLen + 1; n <= maxLen; n++)
        base1[n] = ((limit[n - 1] + 1) << 1) - base1[n];
    }

  }
}
