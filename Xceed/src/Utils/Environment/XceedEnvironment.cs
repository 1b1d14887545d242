namespace Xceed.Utils.Environment
{
  internal static class XceedEnvironment
  {
    public static string NewLine
    {
      get { return System.Environment.NewLine; }
    }
  }
}
