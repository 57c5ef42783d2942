using System;
using UnityEngine;

namespace Welnora.Core.Network
{
    /// <summary>
    /// One web request for DownloadManager: a GET, or a POST when a form is given. A Timeout of 0 never times
    /// out.
    /// </summary>
    public class DownloadRequest
    {
        public DownloadRequest(string url, Action<DownloadResult> downloadCallback)
        {
            Url = url;
            DownloadCallback = downloadCallback;
        }

        public DownloadRequest(string url, Action<DownloadResult> downloadCallback, WWWForm form) : this(url, downloadCallback)
        {
            Form = form;
        }

        public string Url { get; private set; }

        public WWWForm Form { get; private set; }

        public Action<DownloadResult> DownloadCallback { get; private set; }

        public object StateObject { get; set; }

        /// <summary>
        /// In seconds of game time.
        /// </summary>
        public float Timeout { get; set; }

        public DownloadResultType ResultType { get; set; }

        public WWW WWW { get; private set; }

        public float StartTime { get; private set; }

        public bool IsTimeout { get; private set; }

        public void StartRequest()
        {
            StartTime = Time.time;
            WWW = Form == null ? new WWW(Url) : new WWW(Url, Form);
        }

        /// <summary>
        /// Past Timeout the request counts as timed out; with dispose set, it is also stopped and WWW is cleared.
        /// </summary>
        public bool CheckTimeout(bool dispose)
        {
            if (Timeout > 0 && Time.time - StartTime > Timeout)
            {
                IsTimeout = true;
                if (dispose && WWW != null)
                {
                    WWW.Dispose();
                    WWW = null;
                }
            }
            return IsTimeout;
        }
    }
}
