/*
 * Carries one download's outcome back to the caller: the payload field matching the requested
 * result type, an error string that is null or empty on success, and the caller's state object.
 */
using UnityEngine;

namespace Welnora.Core.Network
{

    public class DownloadResult
    {
        public DownloadResult(string error)
        {
            Error = error;
            // Text starts empty, not null.
            Text = string.Empty;
        }

        public string Text { get; set; }

        public byte[] Bytes { get; set; }

        public Texture2D Texture { get; set; }

        public AudioClip AudioClip { get; set; }

        public AssetBundle AssetBundle { get; set; }

        public string Error { get; set; }

        public object StateObject { get; set; }
    }

}
