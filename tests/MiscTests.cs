using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

public class MiscTests
{
    // ---- images built here: PNG 3x2 (RGBA), JPEG 16x8 (grey), GIF 2x2 ----
    static readonly byte[] Png = MakePng(3, 2);
    /// <summary>
    /// Built once per class load and compared byte for byte with what the download callback and the
    /// saved file hold.
    /// </summary>
    static readonly byte[] Jpeg = MakeJpeg();
    static readonly byte[] Gif = MakeGif();

    /// <summary>
    /// Each scanline begins with filter byte 0 (none), followed by RGBA pixels whose red is x * 80
    /// and green is y * 200. The rows are zlib-compressed into a single IDAT chunk.
    /// </summary>
    static byte[] MakePng(int w, int h)
    {
        var raw = new MemoryStream();
        for (int y = 0; y < h; y++)
        {
            raw.WriteByte(0);
            for (int x = 0; x < w; x++) raw.Write(new byte[] { (byte)(x * 80), (byte)(y * 200), 50, 255 });
        }
        var z = new MemoryStream();
        // leaveOpen is true so that z can still be read after disposing the compressor, which
        // flushes the last block.
        using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
        var png = new MemoryStream();
        png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
        // Width and height are big-endian, followed by bit depth 8, colour type 6 (RGBA) and zeros
        // for compression, filter and interlace.
        Chunk(png, "IHDR", BE(w).Concat(BE(h)).Concat(new byte[] { 8, 6, 0, 0, 0 }).ToArray());
        Chunk(png, "IDAT", z.ToArray());
        Chunk(png, "IEND", new byte[0]);
        return png.ToArray();
    }

    static byte[] BE(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };

    /// <summary>
    /// A PNG chunk is a big-endian length of the data alone, then type plus data, then a CRC-32
    /// over type plus data.
    /// </summary>
    static void Chunk(Stream s, string type, byte[] data)
    {
        byte[] td = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
        // Standard CRC-32: the register starts at all ones, the reflected polynomial is applied
        // bit by bit, and the result is complemented on output.
        uint crc = 0xFFFFFFFF;
        foreach (byte b in td)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
        }
        s.Write(BE(data.Length));
        s.Write(td);
        s.Write(BE((int)~crc));
    }

    // Baseline JPEG, one grey component, two 8x8 blocks whose DC and AC codes are both the 1-bit code 0.
    static byte[] MakeJpeg()
    {
        // SOI, then a DQT segment of length 67 for table 0 whose 64 entries are all 1.
        var j = new List<byte> { 0xFF, 0xD8, 0xFF, 0xDB, 0, 67, 0 };
        j.AddRange(Enumerable.Repeat((byte)1, 64));
        // SOF0 with 8-bit precision, height 8, width 16 and one component that uses sampling 1x1
        // and quantisation table 0.
        j.AddRange(new byte[] { 0xFF, 0xC0, 0, 11, 8, 0, 8, 0, 16, 1, 1, 0x11, 0 });
        foreach (byte cls in new byte[] { 0x00, 0x10 })
        {
            // The DC table (class 0) and then the AC table (class 1) each declare one code of
            // length 1 and no longer codes; the symbol added after them is 0.
            j.AddRange(new byte[] { 0xFF, 0xC4, 0, 20, cls, 1 });
            j.AddRange(new byte[15]);
            j.Add(0);
        }
        // SOS over that single component, followed by one scan byte 0x0F: four zero bits (DC and
        // end-of-block for each of the two blocks), padded with ones. EOI follows.
        j.AddRange(new byte[] { 0xFF, 0xDA, 0, 8, 1, 1, 0x00, 0, 63, 0, 0x0F, 0xFF, 0xD9 });
        return j.ToArray();
    }

    // GIF89a with a 4-colour table; 3-bit LZW codes with a clear code before every two pixels, so the code size never grows.
    static byte[] MakeGif()
    {
        // Logical screen 2x2 (little-endian). Packed byte 0x81 sets the global table flag with 4
        // entries, then come background index and aspect ratio.
        var g = new List<byte>(Encoding.ASCII.GetBytes("GIF89a")) { 2, 0, 2, 0, 0x81, 0, 0 };
        g.AddRange(new byte[] { 255, 0, 0, 0, 255, 0, 0, 0, 255, 255, 255, 255 });
        // An image descriptor covers the whole 2x2 screen with no local table, and LZW minimum
        // code size 2 makes 4 the clear code and 5 the end code.
        g.AddRange(new byte[] { 0x2C, 0, 0, 0, 0, 2, 0, 2, 0, 0, 2 });
        // Clear, red, green, clear, blue, white, end.
        int[] codes = { 4, 0, 1, 4, 2, 3, 5 };
        int bits = 0, n = 0;
        var data = new List<byte>();
        foreach (int c in codes)
        {
            // Codes are packed least-significant bit first; whole bytes are emitted as soon as 8
            // or more bits are pending.
            bits |= c << n;
            for (n += 3; n >= 8; n -= 8, bits >>= 8) data.Add((byte)bits);
        }
        if (n > 0) data.Add((byte)bits);
        // All the data fits in one sub-block, whose first byte is its length; the block terminator
        // 0 and the trailer 0x3B follow.
        g.Add((byte)data.Count);
        g.AddRange(data);
        g.AddRange(new byte[] { 0, 0x3B });
        return g.ToArray();
    }

    // ---- a picture server on 127.0.0.1: /p.png /j.jpg /g.gif, /bare a PNG with no Content-Type, /late a PNG once
    // Late is set, /hang never answers, anything else 404 ----
    sealed class PicServer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the OS choose a free port, which Url reads back from LocalEndpoint.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// Kept so that Dispose can close connections a handler is still holding, such as /hang.
        /// </summary>
        readonly List<TcpClient> clients = new List<TcpClient>();
        readonly List<string> requests = new List<string>();
        public readonly System.Threading.ManualResetEventSlim Late = new System.Threading.ManualResetEventSlim();

        public PicServer()
        {
            listener.Start();
            // The accept loop runs until Stop makes AcceptTcpClientAsync throw, and that exception
            // is swallowed. Each connection is served on its own task.
            Task.Run(async () =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient c = await listener.AcceptTcpClientAsync();
                        lock (clients) clients.Add(c);
                        _ = Task.Run(() => Serve(c));
                    }
                }
                catch (Exception) { }
            });
        }

        public string Url(string path) => "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + path;
        /// <summary>
        /// Returns a copy taken under the lock, because handlers append on other threads.
        /// </summary>
        public string[] Requests { get { lock (requests) return requests.ToArray(); } }

        void Serve(TcpClient c)
        {
            try
            {
                NetworkStream s = c.GetStream();
                var head = new StringBuilder();
                // Reads the request head one byte at a time until the blank line; a closed
                // connection before that ends the handler with no reply.
                while (!head.ToString().EndsWith("\r\n\r\n"))
                {
                    int b = s.ReadByte();
                    if (b < 0) return;
                    head.Append((char)b);
                }
                // The path is the second token of the request line.
                string path = head.ToString().Split(' ')[1];
                // Recorded before the path is dispatched, so even /hang shows up in Requests.
                lock (requests) requests.Add(path);
                if (path == "/hang") return;
                // Blocks this handler until the test, or Dispose, sets Late.
                if (path == "/late") Late.Wait();
                (string status, string type, byte[] body) = path switch
                {
                    "/p.png" or "/late" => ("200 OK", "image/png", Png),
                    "/j.jpg" => ("200 OK", "image/jpeg", Jpeg),
                    "/g.gif" => ("200 OK", "image/gif", Gif),
                    "/bare" => ("200 OK", null, Png),
                    _ => ("404 Not Found", "text/plain", Encoding.ASCII.GetBytes("missing")),
                };
                // Connection: close plus Content-Length lets the client know exactly where the
                // body ends.
                s.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\n" + (type == null ? "" : "Content-Type: " + type + "\r\n") + "Content-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
                s.Write(body);
                c.Close();
            }
            catch (Exception) { }
        }

        public void Dispose()
        {
            listener.Stop();
            // Releases any handler still waiting on /late so that its task can finish.
            Late.Set();
            lock (clients) foreach (TcpClient c in clients) c.Close();
        }
    }

    /// <summary>
    /// Returns a new, unique folder under the temp path, so tests never see each other's files.
    /// </summary>
    static string TempDir()
    {
        string d = Path.Combine(Path.GetTempPath(), "misc-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(d);
        return d;
    }

    static UITexture NewTex(string name) => new GameObject(name).AddComponent<UITexture>();

    static void AssertSize(UITexture t, int w, int h)
    {
        Assert.NotNull(t.mainTexture);
        Assert.Equal((w, h), (t.mainTexture.width, t.mainTexture.height));
    }

    sealed class LogCapture : IDisposable
    {
        public readonly List<string> Lines = new List<string>();
        readonly LogType type;

        public LogCapture(LogType type)
        {
            this.type = type;
            // Application.logMessageReceived is a static event; Dispose must run to unsubscribe,
            // or later tests would keep feeding this instance.
            Application.logMessageReceived += OnLog;
        }

        void OnLog(string msg, string stack, LogType t)
        {
            if (t == type) lock (Lines) Lines.Add(msg);
        }

        public void Dispose() => Application.logMessageReceived -= OnLog;
    }

    // Runs with Application.dataPath at a fresh folder holding Builds/Txt/<name> = text.
    static void WithDataPath(string name, string text, Action run)
    {
        string old = UnityEngine.StandIn.Player.DataPath, data = TempDir();
        Directory.CreateDirectory(Path.Combine(data, "Builds", "Txt"));
        // UTF-8 without a BOM, so the text read back compares equal to the string written.
        File.WriteAllText(Path.Combine(data, "Builds", "Txt", name), text, new UTF8Encoding(false));
        UnityEngine.StandIn.Player.DataPath = data;
        try
        {
            run();
        }
        finally
        {
            UnityEngine.StandIn.Player.DataPath = old;
            // Reset because a test sets this flag, and it would otherwise change LoadTxtData for
            // later tests.
            API.isHaveDownloadBundle = false;
        }
    }

    // ---- J7 picture download ----
    [Fact]
    public void DownloadPic_QueuedPngJpegGif_ArriveInOrderWithSizeCallbackAndFile()
    {
        UnityEngine.StandIn.Player.Reset();
        using var server = new PicServer();
        string dir = TempDir();
        string[] paths = { "/p.png", "/j.jpg", "/g.gif" };
        byte[][] served = { Png, Jpeg, Gif };
        var texs = new UITexture[3];
        var got = new List<(string url, byte[] data)>();
        // All three downloads are queued before any frame runs.
        for (int i = 0; i < 3; i++)
        {
            texs[i] = NewTex("t" + i);
            DownloadPicture.DownloadPic(server.Url(paths[i]), Path.Combine(dir, "f" + i + Path.GetExtension(paths[i])), false, texs[i], (u, d) => got.Add((u, d)));
        }
        Assert.True(UnityEngine.StandIn.Player.RunUntil(() => got.Count == 3, 10));

        // The server sees the requests in queue order, which shows the downloads run one after
        // another.
        Assert.Equal(paths, server.Requests);
        Assert.Equal(paths.Select(p => server.Url(p)), got.Select(g => g.url));
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(served[i], got[i].data);
            Assert.Equal(served[i], File.ReadAllBytes(Path.Combine(dir, "f" + i + Path.GetExtension(paths[i]))));
        }
        AssertSize(texs[0], 3, 2);
        AssertSize(texs[1], 16, 8);
        AssertSize(texs[2], 2, 2);
        // GIF colours come through GifDecoder: top-left pixel is palette entry 0 (red), texture row 1.
        Color c = ((Texture2D)texs[2].mainTexture).GetPixel(0, 1);
        Assert.Equal((1f, 0f, 0f), (c.r, c.g, c.b));
    }

    [Fact]
    public void DownloadPic_SavedFile_LoadsFromDiskWithoutRequest_UnlessForced()
    {
        UnityEngine.StandIn.Player.Reset();
        using var server = new PicServer();
        string dir = TempDir(), png = Path.Combine(dir, "a.png"), gif = Path.Combine(dir, "b.gif");
        File.WriteAllBytes(gif, Gif);
        var got = new List<(string url, byte[] data)>();
        Callback2_B_Inside cb = (u, d) => got.Add((u, d));

        // The first call downloads the PNG and saves it to png.
        DownloadPicture.DownloadPic(server.Url("/p.png"), png, false, NewTex("first"), cb);
        Assert.True(UnityEngine.StandIn.Player.RunUntil(() => got.Count == 1, 10));
        UITexture fromDisk = NewTex("png"), gifFromDisk = NewTex("gif");
        // Both files now exist on disk, so these calls must load locally; the server log below
        // still holds only the first request.
        DownloadPicture.DownloadPic(server.Url("/p.png"), png, false, fromDisk, cb);
        DownloadPicture.DownloadPic(server.Url("/g.gif"), gif, false, gifFromDisk, cb);
        Assert.True(UnityEngine.StandIn.Player.RunUntil(() => got.Count == 3, 10));

        Assert.Equal(new[] { "/p.png" }, server.Requests);
        AssertSize(fromDisk, 3, 2);
        AssertSize(gifFromDisk, 2, 2);
        Assert.Equal(Png, got[1].data);
        Assert.Equal(Gif, got[2].data);

        // forceDownload true ignores the saved file and requests the picture again.
        DownloadPicture.DownloadPic(server.Url("/p.png"), png, true, NewTex("forced"), cb);
        Assert.True(UnityEngine.StandIn.Player.RunUntil(() => got.Count == 4, 10));
        Assert.Equal(new[] { "/p.png", "/p.png" }, server.Requests);
    }

    [Fact]
    public void DownloadPic_HttpError_CallsBackNullAndSavesNothing()
    {
        UnityEngine.StandIn.Player.Reset();
        using var server = new PicServer();
        string file = Path.Combine(TempDir(), "x.png");
        var got = new List<(string url, byte[] data)>();
        UITexture tex = NewTex("t");
        DownloadPicture.DownloadPic(server.Url("/missing.png"), file, false, tex, (u, d) => got.Add((u, d)));
        Assert.True(UnityEngine.StandIn.Player.RunUntil(() => got.Count == 1, 10));

        Assert.Equal(server.Url("/missing.png"), got[0].url);
        Assert.Null(got[0].data);
        // A 404 reply reports null data, writes no file and leaves the texture unset.
        Assert.False(File.Exists(file));
        Assert.Null(tex.mainTexture);
    }

    [Fact]
    public void DownloadPic_ServerNeverAnswers_TimesOutAfter5sAndQueueGoesOn()
    {
        UnityEngine.StandIn.Player.Reset();
        using var server = new PicServer();
        string dir = TempDir();
        var got = new List<(string url, byte[] data, double at)>();
        UITexture next = NewTex("next");
        DownloadPicture.DownloadPic(server.Url("/hang"), Path.Combine(dir, "h.png"), false, NewTex("hang"), (u, d) => got.Add((u, d, Time.time)));
        DownloadPicture.DownloadPic(server.Url("/p.png"), Path.Combine(dir, "p.png"), false, next, (u, d) => got.Add((u, d, Time.time)));
        Assert.True(UnityEngine.StandIn.Player.RunUntil(() => got.Count == 2, 12));

        Assert.Equal(server.Url("/hang"), got[0].url);
        Assert.Null(got[0].data);
        // The timeout is 5 s of game time; the upper bound of 5.6 allows for frame granularity.
        Assert.InRange(got[0].at, 5, 5.6); // game time, as Invoke counts it
        Assert.Equal(Png, got[1].data);
        AssertSize(next, 3, 2);
    }

    [Fact]
    public void DownloadPic_ReplyAfterTimeout_IsNotReportedAgainAndTheNextRequestKeepsItsTimeout()
    {
        UnityEngine.StandIn.Player.Reset();
        using var server = new PicServer();
        string dir = TempDir();
        var got = new List<string>();
        Callback2_B_Inside cb = (u, d) => got.Add(u + (d == null ? " null" : " data"));
        DownloadPicture.DownloadPic(server.Url("/late"), Path.Combine(dir, "l.png"), false, NewTex("late"), cb);
        DownloadPicture.DownloadPic(server.Url("/hang"), Path.Combine(dir, "h.png"), false, NewTex("hang"), cb);
        // A single 5.1 s frame is enough for /late to time out.
        UnityEngine.StandIn.Player.Step(5.1f);
        server.Late.Set();
        // The late reply arrives during this second and must not produce a second report for
        // /late.
        UnityEngine.StandIn.Player.RunFor(1);
        // /hang must then still time out on its own 5.1 s, so the late reply does not cancel or
        // reset the next request's timeout.
        UnityEngine.StandIn.Player.Step(5.1f);
        Assert.Equal(new[] { server.Url("/late") + " null", server.Url("/hang") + " null" }, got);
    }

    [Fact]
    public void DownloadPic_ReplyWithoutContentType_IsSkippedAndTheQueueGoesOn()
    {
        UnityEngine.StandIn.Player.Reset();
        using var server = new PicServer();
        string dir = TempDir();
        var got = new List<string>();
        DownloadPicture.DownloadPic(server.Url("/bare"), Path.Combine(dir, "b.png"), false, NewTex("bare"), (u, d) => got.Add(u));
        DownloadPicture.DownloadPic(server.Url("/p.png"), Path.Combine(dir, "p.png"), false, NewTex("next"), (u, d) => got.Add(u));
        // The reply with no Content-Type produces no callback at all, so only /p.png is reported.
        Assert.True(UnityEngine.StandIn.Player.RunUntil(() => got.Count == 1, 10));
        Assert.Equal(server.Url("/p.png"), got[0]);
    }

    [Fact]
    public void DownloadPic_IsAlpha_HidesTextureThenFadesItIn()
    {
        UnityEngine.StandIn.Player.Reset();
        using var server = new PicServer();
        UITexture tex = NewTex("t");
        tex.alpha = 1;
        bool done = false;
        DownloadPicture.DownloadPic(server.Url("/p.png"), Path.Combine(TempDir(), "p.png"), false, tex, (u, d) => done = true, true);
        // Setting the fade flag zeroes the alpha at once, before anything is downloaded.
        Assert.Equal(0f, tex.alpha);
        UnityEngine.StandIn.Player.Step(0.25f);
        // A quarter second later the alpha is partway up, which shows it rises gradually rather
        // than jumping.
        Assert.InRange(tex.alpha, 0.2f, 0.8f);
        Assert.True(UnityEngine.StandIn.Player.RunUntil(() => done && tex.alpha == 1f, 10));
        AssertSize(tex, 3, 2);
    }

    // ---- J16 text data ----
    [Fact]
    public void LoadTxtData_ReadsUtf8FileUnderDataPath()
    {
        UnityEngine.StandIn.Player.Reset();
        // The path is resolved as Builds/Txt/<name> under Application.dataPath.
        WithDataPath("Exam.txt", "题目=1\n", () => Assert.Equal("题目=1\n", LoadFileUtil.LoadTxtData("Exam.txt")));
    }

    [Fact]
    public void LoadTxtData_MissingFileLogsErrorAndDownloadBundleSkipsFile()
    {
        UnityEngine.StandIn.Player.Reset();
        WithDataPath("a.txt", "x", () =>
        {
            using var errors = new LogCapture(LogType.Error);
            Assert.Null(LoadFileUtil.LoadTxtData("none.txt"));
            // The logged error names the path that was tried.
            Assert.Contains(errors.Lines, e => e.Contains("/Builds/Txt/none.txt"));
            API.isHaveDownloadBundle = true;
            // While the bundle flag is set, even an existing file is not read and the result is
            // null.
            Assert.Null(LoadFileUtil.LoadTxtData("a.txt"));
        });
    }

    // ---- J17 splash ----
    [Fact]
    public void HideSplash_Hide_CallsSdkInstanceOnHideSplash()
    {
        UnityEngine.StandIn.Player.Reset();
        AndroidDevice.Calls.Clear();
        HideSplash.Hide();
        // The calls are recorded in order: the SDK singleton is fetched first, then onHideSplash
        // is invoked on it.
        Assert.Equal(new[] { "com.pook.UnitySplashSDK.getInstance()", "com.pook.UnitySplashSDK.getInstance().onHideSplash()" }, AndroidDevice.Calls);
    }

    // ---- J18 messenger ----
    [Fact]
    public void MessengerHelper_SurvivesSceneLoad_CleansMessengerOnDisableAndQuit()
    {
        UnityEngine.StandIn.Player.Reset();
        MessengerHelper helper = new GameObject("helper").AddComponent<MessengerHelper>();
        GameObject other = new GameObject("other");
        // Puts one entry in the messenger's shared table so that the clean-up can be observed.
        Messenger.eventTable["m"] = (Action)(() => { });
        AsyncOperation load = SceneManager.LoadSceneAsync("next");
        UnityEngine.StandIn.Player.Step(0.1f);
        Assert.True(load.isDone);
        // The destroyed object compares equal to null through UnityEngine.Object's overloaded ==,
        // while the helper survives the scene load and the table keeps its entry.
        Assert.True(other == null);
        Assert.True(helper != null);
        Assert.Single(Messenger.eventTable);

        // Disabling the helper empties the table.
        helper.enabled = false;
        Assert.Empty(Messenger.eventTable);

        helper.enabled = true;
        Messenger.eventTable["m"] = (Action)(() => { });
        // Quitting destroys the helper and empties the table again.
        UnityEngine.StandIn.Player.Quit();
        Assert.True(helper == null);
        Assert.Empty(Messenger.eventTable);
    }

    // ---- J15 lobby pick ----
    static (CLobby lobby, PickableProxy proxy) Lobby(int layer, bool withTarget)
    {
        // The camera stays at the origin with default settings, so the pixel worked out below
        // depends only on the box's position.
        GameObject cam = new GameObject("cam");
        CLobby lobby = new GameObject("lobby").AddComponent<CLobby>();
        lobby.camera_LobbyMap = cam.AddComponent<Camera>();
        GameObject box = new GameObject("box") { layer = layer };
        box.transform.position = new Vector3(3, 0, 10);
        box.AddComponent<BoxCollider>();
        PickableProxy proxy = box.AddComponent<PickableProxy>();
        if (withTarget)
        {
            GameObject building = new GameObject("building");
            building.AddComponent<PickableObject>();
            proxy._Pickable = building;
        }
        return (lobby, proxy);
    }

    [Fact]
    public void ClickBuilding_ReturnsPickableUnderMouse_NullOnMiss()
    {
        UnityEngine.StandIn.Player.Reset();
        var (lobby, proxy) = Lobby(1, true);
        // 1280x720, fov 60: x = 3 at depth 10 is pixel 640 + 640 * 0.3 / (tan 30° * 16/9) = 827.
        InputState.mousePosition = new Vector3(827, 360, 0);
        // The pick returns the PickableObject on the proxy's target, not anything on the box that
        // was hit.
        Assert.Same(proxy._Pickable.GetComponent<PickableObject>(), lobby.ClickBuilding());
        InputState.mousePosition = new Vector3(640, 360, 0);
        Assert.Null(lobby.ClickBuilding());
    }

    [Fact]
    public void ClickBuilding_OtherLayerOrProxyWithoutTarget_ReturnsNull()
    {
        UnityEngine.StandIn.Player.Reset();
        InputState.mousePosition = new Vector3(827, 360, 0);
        var (lobby, _) = Lobby(2, true);
        // The box is on layer 2, which the lobby's ray ignores, so nothing is picked.
        Assert.Null(lobby.ClickBuilding());

        UnityEngine.StandIn.Player.Reset();
        InputState.mousePosition = new Vector3(827, 360, 0);
        using var warnings = new LogCapture(LogType.Warning);
        (lobby, _) = Lobby(1, false);
        // A proxy with no target yields null and logs a warning that names the missing proxy
        // target.
        Assert.Null(lobby.ClickBuilding());
        Assert.Contains(warnings.Lines, w => w.Contains("pickableProxy=null"));
    }
}
