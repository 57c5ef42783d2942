/*
 * Exercises the download layer against an HttpListener that each test instance runs on the
 * loopback address. The constructor finds a free port, starts the listener, runs its Serve loop on
 * a background task, and then builds an empty scene. Each test queues requests with
 * DownloadManager.Instance or UrlDownloader. It then pumps Engine.Frame through RunUntil until a
 * callback fills in the result. Dispose closes the listener, which makes the pending
 * GetContextAsync throw and ends Serve.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.PlayerLoop;
using Welnora.Core.Network;
using Xunit;

/// <summary>Downloads against a server of the test's own on 127.0.0.1.</summary>
public class DownloadTests : IDisposable
{
    private readonly HttpListener _server = new HttpListener();
    private readonly string _url;

    public DownloadTests()
    {
        // Binding port 0 makes the OS choose a free port; the probe is stopped straight away so
        // the HttpListener prefix can take that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        _url = "http://127.0.0.1:" + port + "/";
        _server.Prefixes.Add(_url);
        _server.Start();
        // Not awaited: the loop keeps running on the thread pool while the constructor returns.
        Task.Run(Serve);
        TestGame.Scene(() => { });
    }

    /// <summary>/text and /bytes answer, /echo sends back the posted body, /slow answers after 3 s, the rest is 404.</summary>
    private async Task Serve()
    {
        while (_server.IsListening)
        {
            HttpListenerContext context;
            try
            {
                // Once Dispose closes the listener this call throws, and the return ends the loop.
                context = await _server.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            // Each request gets its own task, so the 3 s wait on /slow does not hold up other
            // requests in the same test.
            _ = Task.Run(async () =>
            {
                string path = context.Request.Url.AbsolutePath;
                // Unknown paths, /slow included, leave body null here.
                byte[] body = path == "/text" ? Encoding.UTF8.GetBytes("hello flock")
                    : path == "/bytes" ? new byte[] { 1, 2, 3 }
                    : path == "/echo" ? Encoding.UTF8.GetBytes(new StreamReader(context.Request.InputStream).ReadToEnd())
                    : null;
                // /slow then swaps the null for an empty body, so it answers 200 with nothing
                // after the delay.
                if (path == "/slow")
                {
                    await Task.Delay(3000);
                    body = new byte[0];
                }
                // A null body means 404, and the word "missing" is sent as that response's body.
                context.Response.StatusCode = body == null ? 404 : 200;
                body = body ?? Encoding.UTF8.GetBytes("missing");
                // The client may have stopped waiting, as in the 0.2 s timeout case, so errors
                // while writing are ignored.
                try
                {
                    await context.Response.OutputStream.WriteAsync(body, 0, body.Length);
                    context.Response.Close();
                }
                catch (Exception)
                {
                }
            });
        }
    }

    public void Dispose() => _server.Close();

    /// <summary>Frames until the condition holds, giving the requests real time to finish.</summary>
    private static void RunUntil(Func<bool> condition)
    {
        // At most 1000 frames with a 2 ms sleep after each, so roughly two seconds or more of wall
        // time; the closing Assert fails the test if the condition never held.
        for (int i = 0; i < 1000 && !condition(); i++)
        {
            Engine.Frame();
            Thread.Sleep(2);
        }
        Assert.True(condition());
    }

    /// <summary>
    /// A null form picks the overload without a form; timeout is passed through unchanged.
    /// </summary>
    private DownloadResult Download(string path, DownloadResultType type, WWWForm form = null, float timeout = 0)
    {
        DownloadResult result = null;
        if (form == null) DownloadManager.Instance.AddDownload(_url + path, r => result = r, timeout, type);
        else DownloadManager.Instance.AddDownload(_url + path, form, r => result = r, timeout, type);
        RunUntil(() => result != null);
        return result;
    }

    [Fact]
    public void DownloadManagerReturnsEachKindOfResult()
    {
        Assert.Equal("hello flock", Download("text", DownloadResultType.Text).Text);
        Assert.Equal(new byte[] { 1, 2, 3 }, Download("bytes", DownloadResultType.Bytes).Bytes);
        Assert.Equal(new byte[] { 1, 2, 3 }, Download("bytes", DownloadResultType.Texture).Texture.data);
        Assert.Equal(new byte[] { 1, 2, 3 }, Download("bytes", DownloadResultType.AudioClip).AudioClip.data);
        var bundle = Download("bytes", DownloadResultType.AssetBundle);
        Assert.Equal(new byte[] { 1, 2, 3 }, bundle.AssetBundle.data);
        // The AssetBundle kind is expected to fill only AssetBundle, leaving Bytes null and Text
        // empty.
        Assert.Null(bundle.Bytes);
        Assert.Equal(string.Empty, bundle.Text);

        var form = new WWWForm();
        form.AddField("sheep", "8");
        // The echo path returns the posted body, which for this one field is "sheep=8".
        Assert.Equal("sheep=8", Download("echo", DownloadResultType.Text, form).Text);
    }

    [Fact]
    public void DownloadManagerReportsErrorsTimeoutsAndKeepsTheStateObject()
    {
        var missing = Download("missing", DownloadResultType.Text);
        Assert.StartsWith("404", missing.Error);
        Assert.Equal(string.Empty, missing.Text);

        // The server waits 3 s on /slow, far past the 0.2 timeout, so the result must carry a
        // timeout error.
        var slow = Download("slow", DownloadResultType.Text, timeout: 0.2f);
        Assert.Contains("Request timeout", slow.Error);

        var results = new List<DownloadResult>();
        // Both requests run together and may finish in either order, so each result is matched by
        // its StateObject rather than by position.
        DownloadManager.Instance.AddDownload(new DownloadRequest(_url + "text", results.Add) { StateObject = "first" });
        DownloadManager.Instance.AddDownload(new DownloadRequest(_url + "missing", results.Add) { StateObject = "second" });
        RunUntil(() => results.Count == 2);
        Assert.Contains(results, r => "first".Equals(r.StateObject) && r.Text == "hello flock");
        Assert.Contains(results, r => "second".Equals(r.StateObject) && r.Error != null);
    }

    [Fact]
    public void DestroyingTheDownloadManagerClearsItsInstance()
    {
        UnityEngine.Object.Destroy(DownloadManager.Instance.gameObject);
        Engine.Frame();

        // Reads the private static field by reflection; null means destroying the manager's object
        // cleared it.
        Assert.Null(typeof(DownloadManager).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));
    }

    [Fact]
    public void UrlDownloaderCallsBackWithTheFinishedRequest()
    {
        string text = null;
        UrlDownloader.Download(_url + "text", www => text = www.text);
        RunUntil(() => text != null);
        Assert.Equal("hello flock", text);
    }
}
