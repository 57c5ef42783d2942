/*
 * Minimal one-shot downloader. On first use, a static constructor creates a persistent hidden host
 * object; Download then runs a WWW request as a coroutine on that host and invokes the callback
 * once the request completes.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Welnora.Core.Network
{

    public class UrlDownloader
    {
        private static MonoBehaviour _monoBehaviour;


        static UrlDownloader()
        {
            var go = new GameObject("[UrlDownloader]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            _monoBehaviour = go.AddComponent<MonoScript>();
        }

        public static void Download(string url, Action<WWW> callback)
        {
            _monoBehaviour.StartCoroutine(DownloadCaroutine(url, callback));
        }

        private static IEnumerator DownloadCaroutine(string url, Action<WWW> callback)
        {
            var www = new WWW(url);
            yield return www;
            // The WWW is disposed right after the callback returns, so a callback must copy out
            // any data it needs before returning.
            callback(www);
            www.Dispose();
        }
    }

}
