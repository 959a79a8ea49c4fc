// Stand-in for the WinHTTP sample library PacProxyUsage (stubs/PacProxyUsage), which reads the
// Internet Explorer proxy settings and evaluates PAC scripts through WinHTTP, on Windows only.
// There is no WinHTTP here: the IE settings read as none, and a PAC evaluation finds no proxy.
// Only the members the product calls are here.
namespace PacProxyUsage
{
    public class Win32Api
    {
        /// <summary>The current user's IE proxy settings, as WinHTTP returns them.</summary>
        public struct WINHTTP_CURRENT_USER_IE_PROXY_CONFIG
        {
            public string lpszAutoConfigUrl;
            public string lpszProxy;
        }
    }

    public class Proxy
    {
        /// <summary>No IE settings: every field is empty.</summary>
        public static Win32Api.WINHTTP_CURRENT_USER_IE_PROXY_CONFIG GetIEProxySettings()
        {
            return new Win32Api.WINHTTP_CURRENT_USER_IE_PROXY_CONFIG();
        }

        /// <summary>Without WinHTTP no PAC script is evaluated: null, no proxy found.</summary>
        public static string GetProxyForUrlUsingPac(string destinationUrl, string pacUri)
        {
            return null;
        }
    }
}
