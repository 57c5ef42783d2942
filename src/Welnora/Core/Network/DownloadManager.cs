/*
 * Queues download requests and runs each one as its own coroutine on a persistent singleton
 * object. Callers enqueue through AddDownload, and FixedUpdate calls Execute, which drains the
 * whole queue at once, so queued requests download concurrently. Each coroutine polls its request
 * until it is done or timed out, builds a DownloadResult holding either the payload chosen by
 * ResultType or an error, and passes it to the request's callback. Dispose and OnDestroy stop all
 * running downloads, so their callbacks never run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Welnora.Core.Utils;
using UnityEngine;

namespace Welnora.Core.Network
{
    public class DownloadManager : MonoBehaviour, IDisposable
    {
        private const string DownloadManagerGameObjectName = "DownloadManager";

        private bool isDownloadQueueProcessing;

        public static DownloadManager Instance
        {
            get
            {
                // AddComponent runs Awake at once, so the queue exists before the first
                // AddDownload on a fresh instance.
                if (_instance == null)
                {
                    var go = new GameObject(DownloadManagerGameObjectName);
                    _instance = go.AddComponent<DownloadManager>();
                    DontDestroyOnLoad(go);
                }
                return _instance;
            }
        }

        void Awake()
        {
            _downloadRequests = new Queue<DownloadRequest>();
        }

        void FixedUpdate()
        {
            Execute();
        }

        void OnDestroy()
        {
            Dispose();
            // Lets the next Instance access build a new host object after this one is destroyed.
            _instance = null;
        }

        #region Functions

        public void AddDownload(DownloadRequest downloadRequest)
        {
            _downloadRequests.Enqueue(downloadRequest);
        }

        public void AddDownload(string url, Action<DownloadResult> downloadCallback, float timeout = 0f, DownloadResultType resultType = DownloadResultType.Text)
        {
            AddDownload(new DownloadRequest(url, downloadCallback) { Timeout = timeout, ResultType = resultType });
        }

        public void AddDownload(string url, WWWForm form, Action<DownloadResult> downloadCallback, float timeout = 0f, DownloadResultType resultType = DownloadResultType.Text)
        {
            AddDownload(new DownloadRequest(url, downloadCallback, form) { Timeout = timeout, ResultType = resultType });
        }

        public void Execute()
        {
            if (isDownloadQueueProcessing)
                return;

            DownloadQueue();
        }

        public void Dispose()
        {
            isDownloadQueueProcessing = false;
            // Stopping the coroutines means in-flight requests never call their callbacks.
            StopAllCoroutines();
            _downloadRequests.Clear();
        }

        private void DownloadQueue()
        {
            if (_downloadRequests.IsNullOrEmpty())
                return;

            isDownloadQueueProcessing = true;

            // StartCoroutine runs each coroutine up to its first yield before returning, so a
            // request that finishes at once has its callback called inside this loop.
            while (_downloadRequests.Count > 0)
            {
                var downloadRequest = _downloadRequests.Dequeue();
                StartCoroutine(DownloadOneRequest(downloadRequest));
            }

            isDownloadQueueProcessing = false;
        }

        private IEnumerator DownloadOneRequest(DownloadRequest downloadRequest)
        {
            downloadRequest.StartRequest();

            // A null WWW skips the wait and lands in the timeout branch below.
            while (downloadRequest.WWW != null && !downloadRequest.WWW.isDone)
            {
                downloadRequest.CheckTimeout(true);
                yield return null;
            }

            DownloadResult downlaodResult = null;
            if (!downloadRequest.IsTimeout && downloadRequest.WWW != null)
            {
                downlaodResult = new DownloadResult(downloadRequest.WWW.error)
                {
                    StateObject = downloadRequest.StateObject
                };

                // A null or empty error string means success; only then is the payload read,
                // chosen by ResultType.
                if (string.IsNullOrEmpty(downloadRequest.WWW.error))
                {
                    switch (downloadRequest.ResultType)
                    {
                        case DownloadResultType.Text:
                            // Keeps Text non-null, matching the empty default the constructor
                            // sets.
                            downlaodResult.Text = downloadRequest.WWW.text ?? string.Empty;
                            break;

                        case DownloadResultType.Bytes:
                            downlaodResult.Bytes = downloadRequest.WWW.bytes;
                            break;

                        case DownloadResultType.Texture:
                            downlaodResult.Texture = downloadRequest.WWW.texture;
                            break;

                        case DownloadResultType.AudioClip:
                            downlaodResult.AudioClip = downloadRequest.WWW.GetAudioClip(false);
                            break;

                        case DownloadResultType.AssetBundle:
                            downlaodResult.AssetBundle = downloadRequest.WWW.assetBundle;
                            break;
                    }
                }
                else
                {
                    // The callback below still receives the result, with Error set and no payload.
                    Debug.LogError(downloadRequest.WWW.error + " - " + downloadRequest.WWW.url);
                }

                if (downloadRequest.DownloadCallback != null)
                    downloadRequest.DownloadCallback(downlaodResult);
            }
            else
            {
                // The error has the form "url - Request timeout - start time - current time". This
                // branch also covers a request whose WWW stayed null.
                downlaodResult = new DownloadResult(string.Format("{0} - {1} - {2} - {3}", downloadRequest.Url, "Request timeout", downloadRequest.StartTime.ToString(), Time.time.ToString()))
                {
                    StateObject = downloadRequest.StateObject
                };

                Debug.LogWarning(downlaodResult.Error);

                if (downloadRequest.DownloadCallback != null)
                    downloadRequest.DownloadCallback(downlaodResult);
            }
        }

        #endregion

        #region Members

        private static DownloadManager _instance;
        private Queue<DownloadRequest> _downloadRequests;

        #endregion

    }
}
