// Stand-in for UnityEngine's WWW: an HTTP GET that reaches only this machine. WWW_HOSTS
// ("play.google.com=127.0.0.1:8080,...") maps a host name to a loopback address; any other URL
// fails at once and nothing is sent.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        /// <summary>
        /// Redirects are not followed and a request gives up after 5 seconds, while Unity's WWW
        /// follows redirects.
        /// </summary>
        static readonly HttpClient s_client = new HttpClient(new SocketsHttpHandler { UseProxy = false, AllowAutoRedirect = false })
        {
            Timeout = TimeSpan.FromSeconds(5)
        };

        volatile bool m_isDone;
        string m_text = string.Empty;
        string m_error;
        Task m_request;

        public WWW(string url)
        {
            string target = LoopbackUrl(url);
            if (target == null)
            {
                // A URL with no loopback mapping fails here before any request is made, being done
                // with an error from the start, while Unity would contact the real host.
                m_error = "Cannot connect to destination host: " + url;
                m_isDone = true;
                return;
            }
            m_request = Task.Run(() => Get(target));
        }

        public string text
        {
            get { return m_isDone ? m_text : string.Empty; }
        }

        public string error
        {
            get { return m_isDone ? m_error : null; }
        }

        // The frames run far faster than the wall clock, so a waiting coroutine holds its frame until
        // the answer (or the client's timeout) is in: a run repeats whatever the machine's speed.
        public override bool keepWaiting
        {
            get
            {
                if (m_request != null)
                {
                    m_request.Wait();
                }
                return !m_isDone;
            }
        }

        async Task Get(string target)
        {
            try
            {
                using (HttpResponseMessage response = await s_client.GetAsync(target))
                {
                    string body = await response.Content.ReadAsStringAsync();
                    if (response.IsSuccessStatusCode)
                    {
                        m_text = body;
                    }
                    else
                    {
                        m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception ex)
            {
                m_error = ex.Message;
            }
            m_isDone = true;
        }

        static string LoopbackUrl(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
            {
                return null;
            }
            string hosts = Environment.GetEnvironmentVariable("WWW_HOSTS");
            if (string.IsNullOrEmpty(hosts))
            {
                return null;
            }
            foreach (string entry in hosts.Split(','))
            {
                int eq = entry.IndexOf('=');
                if (eq < 0 || !string.Equals(entry.Substring(0, eq).Trim(), uri.Host, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                string address = entry.Substring(eq + 1).Trim();
                Uri mapped;
                if (!Uri.TryCreate("http://" + address + "/", UriKind.Absolute, out mapped) || !IsLoopback(mapped.Host))
                {
                    return null;
                }
                return "http://" + mapped.Authority + uri.PathAndQuery;
            }
            return null;
        }

        static bool IsLoopback(string host)
        {
            IPAddress ip;
            if (host == "localhost")
            {
                return true;
            }
            return IPAddress.TryParse(host.Trim('[', ']'), out ip) && IPAddress.IsLoopback(ip);
        }
    }
}
