// Stand-in for the game's gift-code server: GET /api/overdrive/{code} answers {"data":"Debug"} for the codes in its list file, {"data":""} otherwise.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

public static class GiftCodeServer
{
    // Usage: GiftCodeServer <port> [list file, one code a line; default codes.txt beside the program]
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
        string list = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "codes.txt");
        Start(port, list);
        Console.WriteLine("Gift-code server on http://127.0.0.1:" + port + "/api/overdrive/{code}");
        System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
    }

    // Starts answering on 127.0.0.1:port in the background; Stop() the listener to end.
    public static HttpListener Start(int port, string listFile)
    {
        string[] codes = File.ReadAllLines(listFile).Select(c => c.Trim()).Where(c => c.Length > 0).ToArray();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        listener.BeginGetContext(Answer, (listener, codes));
        return listener;
    }

    static void Answer(IAsyncResult result)
    {
        (HttpListener listener, string[] codes) = ((HttpListener, string[]))result.AsyncState;
        HttpListenerContext context;
        try
        {
            context = listener.EndGetContext(result);
            listener.BeginGetContext(Answer, result.AsyncState);
        }
        catch (Exception)
        {
            return; // stopped
        }
        const string prefix = "/api/overdrive/";
        string path = context.Request.Url.AbsolutePath;
        string code = path.StartsWith(prefix) ? Uri.UnescapeDataString(path.Substring(prefix.Length)) : null;
        if (code == null)
        {
            context.Response.StatusCode = 404;
        }
        else
        {
            byte[] body = Encoding.UTF8.GetBytes("{\"data\":\"" + (codes.Contains(code) ? "Debug" : "") + "\"}");
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(body, 0, body.Length);
        }
        context.Response.Close();
    }
}
