/*
 * URL helpers with no shared state. One parses a URL's query into decoded name/value pairs. One
 * pulls a comma-bearing QR code segment out of an app link. One opens a URL in the system browser
 * and gives a haptic pulse.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace bravivan.mobile.Helpers
{
    public static class WebHelper
    {
        public static NameValueCollection ParseQueryString(string url)
        {
            // The Uri constructor throws for relative or malformed URLs, and nothing here catches
            // that.
            Uri uri = new Uri(url);

            string query = uri.Query;

            // A query with no "=" gives an empty collection, so "?flag" produces no entries at
            // all.
            if (string.IsNullOrEmpty(query) || !query.Contains("="))
            {
                return new NameValueCollection();
            }

            if (query.StartsWith("?"))
            {
                query = query.Substring(1);
            }

            // Consecutive "&" characters produce an entry whose key and value are both empty.
            var pairs = query.Split('&');
            var result = new NameValueCollection();

            foreach (var pair in pairs)
            {
                // Splitting on the first "=" only keeps any later "=" in the value, e.g. "a=b=c"
                // gives key "a", value "b=c".
                var keyValue = pair.Split('=', 2);

                // UnescapeDataString decodes percent escapes but leaves "+" as a literal plus sign
                // rather than a space.
                string key = Uri.UnescapeDataString(keyValue[0]);
                string value = keyValue.Length > 1 ? Uri.UnescapeDataString(keyValue[1]) : string.Empty;

                // Repeated keys accumulate rather than overwrite, so "a=1&a=2" read by key "a"
                // gives "1,2".
                result.Add(key, value);
            }

            return result;
        }


        /// <summary>
        /// Returns the fourth "/"-separated segment after removing "/bravivan-mobile-app", or empty
        /// on any mismatch or exception.
        /// </summary>
        public static string ExtractQrCode(string url)
        {

            try
            {
                if (!url.Contains("/bravivan-mobile-app"))
                {
                    return string.Empty;
                }

                // Replace removes every occurrence of the path, and both this call and Contains
                // are case-sensitive.
                string urlWithoutAppPath = url.Replace("/bravivan-mobile-app", "");

                string[] tokens = Regex.Split(urlWithoutAppPath, "/");

                
                if (tokens.Length != 4)
                {
                    return string.Empty;
                }

                var qrCode = tokens[3];

                if (string.IsNullOrEmpty(qrCode))
                {
                    return string.Empty;
                }

                // A segment counts as a code only if it contains a comma.
                if (!qrCode.Contains(","))
                {
                    return string.Empty;
                }

                return qrCode;
            }
            catch (Exception)
            {

                return string.Empty;
            }
        }



        public static void OpenWebBrowser(string url)
        {
            // The launch task is not awaited, so the haptic pulse fires as soon as the launch
            // starts, not after the browser opens.
            Launcher.OpenAsync(new Uri(url)).ConfigureAwait(true);
         
            // Haptic feedback

            HapticFeedback.Perform(HapticFeedbackType.LongPress);
        }



    }
}
