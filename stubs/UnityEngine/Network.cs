// Stand-in for the game engine (Unity): WWW and WWWForm make real requests through .NET's HttpClient;
// Texture2D, AudioClip and AssetBundle hold the downloaded bytes.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Each WWW starts its request in its constructor on one shared HttpClient, and bytes stay
    /// empty until that task completes; the Texture2D, AudioClip and AssetBundle built from them
    /// only hold those bytes and decode nothing, unlike the engine's.
    /// </summary>
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    /// <summary>GET, or POST with the form's fields; done when the response has been read.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient Client = new HttpClient();
        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
        private readonly Task _request;
        private byte[] _bytes;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            _request = Send(form);
        }

        private async Task Send(WWWForm form)
        {
            try
            {
                using (var response = form == null
                    ? await Client.GetAsync(url, _cancel.Token)
                    : await Client.PostAsync(url, new FormUrlEncodedContent(form.fields), _cancel.Token))
                {
                    _bytes = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public string url { get; }
        public bool isDone => _request.IsCompleted;
        public override bool keepWaiting => !isDone;
        public string error { get; private set; }
        public byte[] bytes => isDone ? _bytes ?? new byte[0] : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);
        public Texture2D texture => new Texture2D(bytes);
        public AssetBundle assetBundle => new AssetBundle(bytes);

        public AudioClip GetAudioClip(bool threeD) => new AudioClip(bytes);

        public void Dispose() => _cancel.Cancel();
    }

    public class Texture2D : Object
    {
        public Texture2D(byte[] data) { this.data = data; }

        public byte[] data { get; }
    }

    public class AudioClip : Object
    {
        public AudioClip(byte[] data) { this.data = data; }

        public byte[] data { get; }
    }

    public class AssetBundle : Object
    {
        public AssetBundle(byte[] data) { this.data = data; }

        public byte[] data { get; }
    }
}
