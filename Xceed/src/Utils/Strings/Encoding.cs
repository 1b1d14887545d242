/*
 * Returns the machine's OEM code page encoding, looked up once and then cached in static fields.
 * The code page comes from the OEMCP registry value, falling back to 437 when that lookup fails.
 * Encoding.Default is used when the code page has no available encoding.
 */
using Microsoft.Win32;
using System.Text;

namespace Xceed.Utils.Strings
{
    internal class Encoding
    {
        public static System.Text.Encoding OEMEncoding
        {
            get
            {
                // We set it only once.
                if( m_codePageSet == false )
                {
                    // A missing key, missing value or non-numeric value throws inside the try and
                    // leaves 437 in place.
                    int codePage = 437;

                    try
                    {
                        RegistryKey key = Registry.LocalMachine.OpenSubKey( @"SYSTEM\CurrentControlSet\Control\Nls\CodePage" );
                        codePage = int.Parse( ( string )key.GetValue( "OEMCP" ) );
                    }
                    catch
                    {
                    }

                    try
                    {
                        // Throws when the code page is not supported, and the catch then falls
                        // back to Encoding.Default.
                        m_oemEncoding = System.Text.Encoding.GetEncoding( codePage );
                    }
                    catch
                    {
                        // Use the default one
                        m_oemEncoding = System.Text.Encoding.Default;
                    }

                    m_codePageSet = true;
                }

                return m_oemEncoding;
            }
        }

        private static System.Text.Encoding m_oemEncoding = System.Text.Encoding.Default;
        private static bool m_codePageSet = false;
    }
}
