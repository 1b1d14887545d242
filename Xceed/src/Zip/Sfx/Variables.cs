/*
 * Holds pairs of constants: a public token in angle brackets used in user-visible texts, such as
 * the defaults in DialogMessageList, and an internal short code with the ForSfx suffix declared
 * just after it. The class carries no state or behaviour of its own; only its constants are used.
 * The public constructor only lets instances be made.
 */
namespace Xceed.Zip.Sfx
{
  public sealed class Variables
  {
    public const string ErrorNumber = "<ErrorNumber>";
    internal const string ErrorNumberForSfx = "%e";
    public const string DiskNumber = "<DiskNumber>";
    internal const string DiskNumberForSfx = "%n";
    public const string DestinationFile = "<DestinationFile>";
    internal const string DestinationFileForSfx = "%f";
    public const string DestinationFolder = "<DestinationFolder>";
    internal const string DestinationFolderForSfx = "%d";
    public const string SfxFolder = "<SfxFolder>";
    internal const string SfxFolderForSfx = "%e";
    public const string WindowsFolder = "<WindowsFolder>";
    internal const string WindowsFolderForSfx = "%w";
    public const string SystemFolder = "<SystemFolder>";
    internal const string SystemFolderForSfx = "%s";
    public const string TempFolder = "<TempFolder>";
    internal const string TempFolderForSfx = "%t";
    public const string RandomFolder = "<RandomFolder>";
    internal const string RandomFolderForSfx = "%r";
    public const string ProgramFilesFolder = "<ProgramFilesFolder>";
    internal const string ProgramFilesFolderForSfx = "%p";
    public const string SystemDrive = "<SystemDrive>";
    internal const string SystemDriveForSfx = "%v";

    public Variables()
    {
    }
  }
}
