/*
 * Checks a referer against the current host and port, and logs clicks as CSV rows.
 */
using System;
using System.IO;
using System.Web;

public static class Functions
{
    private static readonly Object clicksLock = new Object();

    public static System.Boolean isAjaxSecured(String referer)
    {
        Uri from;
        Uri url = HttpContext.Current.Request.Url;
        // Relative or malformed referers fail TryCreate and return false; the scheme is not
        // compared.
        return Uri.TryCreate(referer, UriKind.Absolute, out from) && from.Host == url.Host && from.Port == url.Port;
    }

    public static void TrackObjectClick(int visitid, int pageid, int objid)
    {
        String row = String.Format("{0},{1},{2},{3:s}\n", visitid, pageid, objid, DateTime.Now);
        // Serializes appends from concurrent requests in this process, keeping rows whole.
        lock (clicksLock)
        {
            File.AppendAllText(HttpContext.Current.Server.MapPath("~/App_Data/clicks.csv"), row);
        }
    }
}
