/*
 * Shared helpers and size constants for the managed block compressor. AssertH and AssertD route a
 * false condition to Assert, which calls Debugger.Break rather than throwing, and VPrintf writes
 * verbose trace lines to the console.
 */
using System;

namespace Xceed.Compression.CompressionEngine.Managed
{
	internal static class BZLibCommon
	{
		private static string
		BZ2_bzlibVersion()
		{
			return BZ_VERSION;
		}

		private static void
		BZ2_bz__AssertH__fail(int errcode)
		{
			Assert(false,
				"\n\nbzip2/libbzip2: internal error number %d.\n"
				+ "This is a bug in bzip2/libbzip2, %s.\n"
				+ "Please report it to me at: maintainer@mail.example.  If this happened\n"
				+ "when you were using some program which uses libbzip2 as a\n"
				+ "component, you should also report this bug to the author(s)\n"
				+ "of that program.  Please make an effort to report this bug;\n"
				+ "timely and accurate bug reports eventually lead to higher\n"
				+ "quality software.  Thanks.  Jane Doe, 21 March 2000.\n\n"
				+ errcode + "\n"
				+ BZ2_bzlibVersion());
		}

		/// <summary>
		/// A false cond routes errcode through BZ2_bz__AssertH__fail, so callers such as
		/// sendMTFValues can tag each check with its own number, for example 3001 through 3007.
		/// </summary>
		public static void AssertH(bool cond, int errcode)
		{
			if (!cond)
			{
				BZ2_bz__AssertH__fail(errcode);
			}
		}

		public static void AssertD(bool cond, string msg)
		{
			if (!cond)
			{
				Assert(cond, msg);
			}
		}

		public static void 
		VPrintf(string zf, params object[] arg)
		{
            Console.WriteLine(zf, arg);
		}



		private const string BZ_VERSION = "1.0.1, 23-June-2000";
		private const Int32 BZ_MAX_ALPHA_SIZE = 258;
		private const Int32 BZ_MAX_CODE_LEN = 23;
		private const Int32 BZ_N_GROUPS = 6;
		private const Int32 BZ_G_SIZE = 50;
		private const Int32 BZ_N_ITERS = 4;
		private const Int32 BZ_MAX_SELECTORS = (2 + (900000 / BZ_G_SIZE));

		private static void Assert(bool bResult, string sTrace)
		{
			if (!bResult)
				System.Diagnostics.Debugger.Break();
		}
	}
}
