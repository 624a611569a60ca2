// Stand-in for the maker's servers (stats level log, appspot list/icons/redirect, video-ad order and play log), on 127.0.0.1.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class StandInServer {
    public static string[] SpotNames = new string[0];   // appspot names, best first
    public static string Networks = string.Empty;      // video-ad order, e.g. "adxinterstitial,admobinterstitial"
    public static int ReloadSeconds = 300;             // appspot reload time sent first in the list
    public static Action<string> Output = Console.WriteLine;
    static HttpListener listener;
    static string baseUrl;
    static byte[] icon;
    static readonly object gate = new object();

    // Starts on a free loopback port and returns its base URL (the value for WWW_SERVER).
    public static string Start() {
        if (listener != null)
            return baseUrl;
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        baseUrl = "http://127.0.0.1:" + port;
        HttpListener l = listener = new HttpListener();
        l.Prefixes.Add(baseUrl + "/");
        l.Start();
        Task.Run(async () => {
            while (true) {
                HttpListenerContext c;
                try { c = await l.GetContextAsync(); } catch (Exception) { return; }
                _ = Task.Run(() => Answer(c));
            }
        });
        return baseUrl;
    }

    public static void Stop() {
        if (listener == null)
            return;
        listener.Close();
        listener = null;
        baseUrl = null;
    }

    static void Answer(HttpListenerContext c) {
        string path = c.Request.Url.AbsolutePath;
        string file = path.Substring(path.LastIndexOf('/') + 1);
        List<KeyValuePair<string, string>> form = ReadForm(c.Request);
        string fields = string.Join(" ", form.Select(f => f.Key + "=" + f.Value));
        string text = null;
        byte[] body = null;
        if (path.EndsWith("/pread/a.pl")) {
            Print("level log " + fields);
            text = string.Empty;
        } else if (file == "appspot_list.pl") {
            // "SECONDS,name,name,..."; no spots: an empty answer (the caller then shows nothing).
            text = SpotNames.Length == 0 ? string.Empty : ReloadSeconds + "," + string.Join(",", SpotNames);
            Print("appspot list " + text);
        } else if (file == "redirect.pl") {
            string spot = Uri.UnescapeDataString(c.Request.Url.Query.TrimStart('?'));
            if (spot.EndsWith(".png"))
                spot = spot.Substring(0, spot.Length - 4);
            text = "market://details/?id=" + spot;
            Print("appspot redirect " + spot);
        } else if (file.StartsWith("videoad_unity_")) {
            text = Networks;
            Print("video ad order " + text);
        } else if (file == "adnw_unity.pl") {
            Print("ad played " + fields);
            text = "0";
        } else if (path.Contains("/appspot/") && file.EndsWith(".png") && SpotNames.Contains(file.Substring(0, file.Length - 4))) {
            Print("appspot icon " + file);
            body = Icon();
            c.Response.ContentType = "image/png";
        } else {
            Print("not found " + path);
            c.Response.StatusCode = 404;
        }
        body = body ?? Encoding.UTF8.GetBytes(text ?? string.Empty);
        c.Response.ContentLength64 = body.Length;
        c.Response.OutputStream.Write(body, 0, body.Length);
        c.Response.Close();
    }

    static void Print(string line) {
        lock (gate)
            Output("server: " + line);
    }

    // The posted form (application/x-www-form-urlencoded, as WWWForm sends it), in order.
    static List<KeyValuePair<string, string>> ReadForm(HttpListenerRequest r) {
        List<KeyValuePair<string, string>> form = new List<KeyValuePair<string, string>>();
        if (!r.HasEntityBody)
            return form;
        string s;
        using (StreamReader reader = new StreamReader(r.InputStream, Encoding.UTF8))
            s = reader.ReadToEnd();
        foreach (string pair in s.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
            string[] kv = pair.Split('=', 2);
            form.Add(new KeyValuePair<string, string>(Decode(kv[0]), kv.Length > 1 ? Decode(kv[1]) : string.Empty));
        }
        return form;
    }

    static string Decode(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }

    // A blank (transparent) 128x128 RGBA PNG, made once.
    static byte[] Icon() {
        if (icon != null)
            return icon;
        const int size = 128;
        MemoryStream pixels = new MemoryStream();
        using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
            z.Write(new byte[(size * 4 + 1) * size]);   // each row: filter 0, then zero pixels
        byte[] header = new byte[13];
        BinaryPrimitives.WriteInt32BigEndian(header, size);
        BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), size);
        header[8] = 8;   // bit depth
        header[9] = 6;   // colour type RGBA
        MemoryStream png = new MemoryStream();
        png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
        Chunk(png, "IHDR", header);
        Chunk(png, "IDAT", pixels.ToArray());
        Chunk(png, "IEND", new byte[0]);
        return icon = png.ToArray();
    }

    static void Chunk(Stream png, string type, byte[] data) {
        byte[] b = new byte[data.Length + 12];
        BinaryPrimitives.WriteInt32BigEndian(b, data.Length);
        Encoding.ASCII.GetBytes(type, 0, 4, b, 4);
        data.CopyTo(b, 8);
        uint crc = 0xFFFFFFFF;   // CRC-32 over type and data
        for (int i = 4; i < b.Length - 4; i++) {
            crc ^= b[i];
            for (int k = 0; k < 8; k++)
                crc = (crc >> 1) ^ (0xEDB88320u & (0u - (crc & 1)));
        }
        BinaryPrimitives.WriteUInt32BigEndian(b.AsSpan(b.Length - 4), ~crc);
        png.Write(b);
    }
}
