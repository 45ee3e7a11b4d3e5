/*
 * Puts a value into the current request's session, overwriting any value already held under that
 * key.
 */
using System.Web;

namespace Core.SessionState
{
    public static class SessionHelper
    {
        public static void SaveSession(object value, string key)
        {
            HttpContext.Current.Session[key] = value;
        }
    }
}
