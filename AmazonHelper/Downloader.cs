/*
 * Static HTTP GET helpers that fetch a URL as text or bytes, each sending the same browser-like
 * headers, bypassing caches, following redirects and waiting at most 20 seconds. All exceptions
 * are swallowed: on failure or a non-OK status the text methods return an empty string and the
 * byte method returns null. An empty URL returns null from all three.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace AmazonHelper
{
    public class Downloader
    {
        /// <summary>
        /// Decodes with the given encoding, but the true argument lets a byte-order mark in the
        /// body override it.
        /// </summary>
        public static string Download(string url, Encoding encoding)
        {
            HttpWebResponse rp = null;
            try
            {
                // Callers must handle two "no content" values: null for an empty URL, an empty
                // string for a failed request.
                if (string.IsNullOrEmpty(url))
                {
                    return null;
                }

                var request = WebRequest.Create(url) as HttpWebRequest;
                request.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
                request.Accept = "*/*";
                request.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 6.0; WOW64; SLCC1; .NET CLR 2.0.50727; Media Center PC 5.1; Media Center PC 5.0; .NET CLR 3.5.21022; .NET CLR 3.5.30729; .NET CLR 3.0.30618)";
                request.Headers.Add("UA-CPU", "x86");
                // Sends the current thread's two-letter language code, e.g. "en" for an English
                // culture.
                request.Headers.Add(HttpRequestHeader.AcceptLanguage, Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName);
                request.Headers.Add(HttpRequestHeader.Pragma, "no-cache");
                request.KeepAlive = true;
                request.AllowAutoRedirect = true;
                // Timeout is in milliseconds: 20000 is 20 seconds.
                request.Timeout = 20000;

                rp = request.GetResponse() as HttpWebResponse;
                // Many error statuses already throw WebException from GetResponse; any other
                // non-OK status falls through to the empty-string return.
                if (rp.StatusCode == HttpStatusCode.OK)
                {
                    using (var stream = new StreamReader(rp.GetResponseStream(), encoding, true))
                    {
                        return stream.ReadToEnd();
                    }
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (WebException)
            {
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs even after the return inside the using block, so the response is always
                // closed once obtained.
                if (rp != null)
                {
                    rp.Close();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Same as the encoding overload but shares cookies across calls: a null container is
        /// replaced by a new one and handed back through ref, so passing it to later calls keeps
        /// the same cookies.
        /// </summary>
        public static string Download(string url, ref CookieContainer cookie)
        {
            HttpWebResponse rp = null;
            try
            {
                if (string.IsNullOrEmpty(url))
                {
                    return null;
                }

                var request = WebRequest.Create(url) as HttpWebRequest;
                if (cookie == null)
                {
                    cookie = new CookieContainer();
                }

                request.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
                request.Accept = "*/*";
                request.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 6.0; WOW64; SLCC1; .NET CLR 2.0.50727; Media Center PC 5.1; Media Center PC 5.0; .NET CLR 3.5.21022; .NET CLR 3.5.30729; .NET CLR 3.0.30618)";
                request.Headers.Add("UA-CPU", "x86");
                request.Headers.Add(HttpRequestHeader.AcceptLanguage, Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName);
                request.Headers.Add(HttpRequestHeader.Pragma, "no-cache");
                request.KeepAlive = true;
                request.CookieContainer = cookie;
                request.AllowAutoRedirect = true;
                request.Timeout = 20000;

                rp = request.GetResponse() as HttpWebResponse;
                if (rp.StatusCode == HttpStatusCode.OK)
                {
                    // No encoding is given, so the reader uses UTF-8 unless a byte-order mark says
                    // otherwise.
                    using (var stream = new StreamReader(rp.GetResponseStream(), true))
                    {
                        return stream.ReadToEnd();
                    }
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (WebException)
            {
            }
            catch (Exception)
            {
            }
            finally
            {
                if (rp != null)
                {
                    rp.Close();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Each call gets a fresh cookie container, so no cookies carry over between downloads.
        /// </summary>
        public static byte[] DownloadBytes(string url)
        {
            HttpWebResponse rp = null;
            try
            {
                if (string.IsNullOrEmpty(url))
                {
                    return null;
                }

                var request = WebRequest.Create(url) as HttpWebRequest;
                request.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
                request.Accept = "*/*";
                request.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 6.0; WOW64; SLCC1; .NET CLR 2.0.50727; Media Center PC 5.1; Media Center PC 5.0; .NET CLR 3.5.21022; .NET CLR 3.5.30729; .NET CLR 3.0.30618)";
                request.Headers.Add("UA-CPU", "x86");
                request.Headers.Add(HttpRequestHeader.AcceptLanguage, Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName);
                request.Headers.Add(HttpRequestHeader.Pragma, "no-cache");
                request.KeepAlive = true;
                request.CookieContainer = new CookieContainer();
                request.AllowAutoRedirect = true;
                request.Timeout = 20000;

                rp = request.GetResponse() as HttpWebResponse;
                var bytestream = rp.GetResponseStream();
                if (rp.StatusCode == HttpStatusCode.OK)
                {
                    if (bytestream != null && bytestream.CanRead)
                    {
                        // Copies the body in 32 KB chunks until Read returns 0; e.g. a 70,000-byte
                        // image takes reads of 32768, 32768 and 4464 bytes, then a fourth read of
                        // 0 ends the loop.
                        var buff = new byte[32768];
                        var ms = new MemoryStream();
                        while (true)
                        {
                            int read = bytestream.Read(buff, 0, buff.Length);
                            if (read <= 0)
                            {
                                return ms.ToArray();
                            }
                            ms.Write(buff, 0, read);
                        }
                    }
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (WebException)
            {
            }
            catch (Exception)
            {
            }
            finally
            {
                if (rp != null)
                {
                    rp.Close();
                }
            }
            // Reached on any caught exception, a non-OK status or an unreadable stream.
            return null;
        }
    }
}
