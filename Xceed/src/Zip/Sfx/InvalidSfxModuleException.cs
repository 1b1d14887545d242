/*
 * ZipException subtype signalling that a binary was not recognized as an SFX module; the
 * parameterless form uses a built-in message.
 */
namespace Xceed.Zip.Sfx
{
  public class InvalidSfxModuleException : ZipException
  {
    private const string m_defaultMessage = "The binary could was not recognized as an Xceed SFX binary.";

    public InvalidSfxModuleException()
      : base( m_defaultMessage )
    {
    }

    public InvalidSfxModuleException( string message )
      : base( message )
    {
    }
  }
}
