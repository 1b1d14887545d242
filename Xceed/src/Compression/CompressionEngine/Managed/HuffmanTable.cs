/*
 * Computes bzip2-style Huffman code lengths for table t from symbol frequencies. Each node weight
 * packs the frequency in its upper 24 bits and the subtree depth in its low 8 bits. Nodes sit in a
 * 1-based min-heap kept by UPHEAP and DOWNHEAP through the shared heap, weight, parent, nNodes and
 * nHeap fields. The two lightest nodes are merged repeatedly. If any resulting length exceeds
 * maxLen, the weights are flattened and the tree is rebuilt.
 */
namespace Xceed.Compression.CompressionEngine.Managed
{
  internal class HuffmanTable
  {
    internal const int BZ_MAX_ALPHA_SIZE = 258;
    internal const int BZ_MAX_CODE_LEN = 23;

    private int[] heap = new int[BZ_MAX_ALPHA_SIZE + 2];
    private int[] weight = new int[BZ_MAX_ALPHA_SIZE * 2];
    private int[] parent = new int[BZ_MAX_ALPHA_SIZE * 2];

    private static int WEIGHTOF(int zz0)
    {
      return (int) (zz0 & 0xffffff00);
    }

    private static int DEPTHOF(int zz1)
    {
      return (int) zz1 & 0x000000ff;
    }

    private static int MYMAX(int zz2, int zz3)
    {
      if (zz2 > zz3)
        return zz2;
      else
        return zz3;
    }

    private static int ADDWEIGHTS(int zw1, int zw2)
    {
      // Weights add and the depth becomes one more than the deeper child. For example, 0x300|1 and
      // 0x500|2 give 0x800|3. When frequencies tie, the shallower tree therefore compares lighter.
      return (WEIGHTOF(zw1) + WEIGHTOF(zw2)) | (1 + MYMAX(DEPTHOF(zw1), DEPTHOF(zw2)));
    }

    private void UPHEAP(int z)
    {
      int zz = z;
      int tmp = heap[zz];

      while (weight[tmp] < weight[heap[(zz >> 1)]])
      {
        heap[zz] = heap[zz >> 1];
        zz >>= 1;
      }
      heap[zz] = tmp;
    }

    private void DOWNHEAP(int z)
    {
      int zz = z;
      int tmp = heap[zz];

      while (true)
      {
        int yy = zz << 1;
        if (yy > nHeap)
          break;
        if (yy < nHeap && weight[heap[yy + 1]] < weight[heap[yy]])
          yy++;
        if (weight[tmp] < weight[heap[yy]])
          break;
        heap[zz] = heap[yy];
        zz = yy;
      }
      heap[zz] = tmp;
    }

    private int nNodes;
    private int nHeap;

    public void BZ2_hbMakeCodeLengths(ref byte[][] len, ref int[][] freq, int alphaSize, int maxLen, int t)
    {
      int i, j, k, lnodes, lparent;

      for (i = 0; i < alphaSize; i++)
        weight[i + 1] = (freq[t][i] == 0 ? 1 : freq[t][i]) << 8;

      while (true)
      {
        nNodes = alphaSize;
        nHeap = 0;

        // Slot 0, with weight 0, acts as a sentinel that stops UPHEAP at the root.
        heap[0] = 0;
        weight[0] = 0;
        parent[0] = -2;

        for (i = 1; i <= alphaSize; i++)
        {
          parent[i] = -1;
          nHeap++;
          heap[nHeap] = i;
          UPHEAP(nHeap);
        }

        BZLibCommon.AssertH((nHeap < (BZ_MAX_ALPHA_SIZE + 2)), 2001);

        while (nHeap > 1)
        {
          // Pops the two lightest nodes and pushes their merged parent.
          lnodes = heap[1]; heap[1] = heap[nHeap]; nHeap--; DOWNHEAP(1);
          lparent = heap[1]; heap[1] = heap[nHeap]; nHeap--; DOWNHEAP(1);
          nNodes++;
          parent[lnodes] = parent[lparent] = nNodes;
          weight[nNodes] = ADDWEIGHTS(weight[lnodes], weight[lparent]);
          parent[nNodes] = -1;
          nHeap++;
          heap[nHeap] = nNodes;
          UPHEAP(nHeap);
        }

        BZLibCommon.AssertH((nNodes < (BZ_MAX_ALPHA_SIZE * 2)), 2002);

        bool tooLong = false;
        for (i = 1; i <= alphaSize; i++)
        {
          j = 0;
          k = i;
          // The length is the number of parent links from the leaf up to the root, whose parent is
          // -1.
          while (parent[k] >= 0)
          {
            k = parent[k]; j++;
          }
          len[t][i - 1] = (byte)j;
          if (j > maxLen)
            tooLong = true;
        }

        if (!tooLong)
          break;

        // Each weight becomes 1 + half its frequency (10 becomes 6), which narrows the spread
        // before the retry.
        for (i = 1; i < alphaSize; i++)
        {
          j = (int)weight[i] >> 8;
          j = 1 + (j / 2);
          weight[i] = j << 8;
        }
      }
    }
  }
}
