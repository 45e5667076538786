// Stand-in for the web browser inside the promo and payment screens (WinForms' WebBrowser does not
// run under Mono here). It loads file and http URLs on a worker thread, shows the text of the page
// and raises DocumentCompleted with the URL it landed on. A form posted to the payment page is
// answered by the payment stand-in (Billing.VirtualTpv), which sends the customer on.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace Browser
{
    /// <summary>
    /// A browser that shows the text of the pages it loads.
    /// </summary>
    public class WebBrowser : UserControl
    {
        public delegate void DocumentCompletedHandler(object sender, string url);

        public event DocumentCompletedHandler DocumentCompleted;

        private delegate void Loaded(int nav, string url, string text);

        private TextBox m_oText;
        private int m_iNav;
        private string m_sUrl = "";

        /// <summary>
        /// An empty browser.
        /// </summary>
        public WebBrowser()
        {
            m_oText = new TextBox();
            m_oText.Multiline = true;
            m_oText.ReadOnly = true;
            m_oText.ScrollBars = ScrollBars.Vertical;
            m_oText.Dock = DockStyle.Fill;
            Controls.Add(m_oText);
        }

        public string Url
        {
            get { return m_sUrl; }
        }

        public string DocumentText
        {
            get { return m_oText.Text; }
        }

        /// <summary>
        /// Loads url (a file path, a file: or an http URL), posting postData when it is not null.
        /// </summary>
        public void Navigate(string url, byte[] postData)
        {
            if (!IsHandleCreated)
                CreateHandle();
            m_iNav++;
            Navigation oLoad = new Navigation();
            oLoad.oBrowser = this;
            oLoad.iNav = m_iNav;
            oLoad.sUrl = url;
            oLoad.sPost = postData == null ? null : Encoding.ASCII.GetString(postData);
            Thread oThread = new Thread(new ThreadStart(oLoad.Run));
            oThread.IsBackground = true;
            oThread.Start();
        }

        /// <summary>
        /// Forgets the page being loaded: it will raise no event.
        /// </summary>
        public void Stop()
        {
            m_iNav++;
        }

        private void OnLoaded(int nav, string url, string text)
        {
            if (nav != m_iNav)
                return;
            m_sUrl = url;
            m_oText.Text = text;
            if (DocumentCompleted != null)
                DocumentCompleted(this, url);
        }

        /// <summary>
        /// One navigation, run on a worker thread.
        /// </summary>
        private class Navigation
        {
            public WebBrowser oBrowser;
            public int iNav;
            public string sUrl;
            public string sPost;

            public void Run()
            {
                string sText;
                try
                {
                    if (sPost != null)
                    {
                        string sNext = Billing.VirtualTpv.Pay(sUrl, sPost);
                        if (sNext != null)
                        {
                            sUrl = sNext;
                            sPost = null;
                        }
                    }
                    sText = PageText(Read());
                }
                catch (Exception e)
                {
                    sText = e.Message;
                }
                try
                {
                    oBrowser.BeginInvoke(new Loaded(oBrowser.OnLoaded), new object[] { iNav, sUrl, sText });
                }
                catch (InvalidOperationException)
                {
                }
            }

            private string Read()
            {
                if (sUrl.StartsWith("http:") || sUrl.StartsWith("https:"))
                {
                    WebClient oClient = new WebClient();
                    oClient.Encoding = Encoding.UTF8;
                    if (sPost == null)
                        return oClient.DownloadString(sUrl);
                    oClient.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                    return oClient.UploadString(sUrl, sPost);
                }
                string sPath = sUrl;
                if (sPath.StartsWith("file:"))
                {
                    // file:///C:\x or file:////home/x: the path after the slashes.
                    sPath = Uri.UnescapeDataString(sPath.Substring(5)).TrimStart('/');
                    if (sPath.IndexOf(':') != 1)
                        sPath = "/" + sPath;
                }
                return File.ReadAllText(sPath);
            }

            private static string PageText(string html)
            {
                string s = Regex.Replace(html, "<(script|style)[^>]*>.*?</\\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                s = Regex.Replace(s, "<[^>]*>", " ");
                s = Regex.Replace(WebUtility.HtmlDecode(s), "\\s+", " ");
                return s.Trim();
            }
        }
    }
}
