// Stand-in for the promo server that SelfBanner downloads from (promo.example): a small HTTP server on 127.0.0.1.
// GET .../_selfb/banner_.php?idp=N&app=ID answers "<promoted package id>*<image name>" for banner N;
// GET .../_selfb/images/<name>.jpg answers a blank placeholder image. The game reaches it with http_proxy pointing here.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

public static class PromoServer
{
    // The games that the banners promote, banner N being the Nth.
    static readonly string[] promoted = { "com.example.promo.first", "com.example.promo.second", "com.example.promo.third" };

    static void Main(string[] args)
    {
        TcpListener listener = Start(args.Length > 0 ? int.Parse(args[0]) : 8089);
        Console.WriteLine("Promo server on http://" + listener.LocalEndpoint);
        Task.Delay(-1).Wait();
    }

    public static TcpListener Start(int port)
    {
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Task.Run(() =>
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                _ = Task.Run(() => Answer(client));
            }
        });
        return listener;
    }

    static void Answer(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            string target = (reader.ReadLine() ?? "").Split(' ').ElementAtOrDefault(1) ?? "";
            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
            Match banner = Regex.Match(target, @"/_selfb/banner_\.php\?idp=(\d+)");
            byte[] body = null;
            if (banner.Success && int.TryParse(banner.Groups[1].Value, out int n) && n < promoted.Length)
            {
                body = Encoding.UTF8.GetBytes(promoted[n] + "*banner" + n);
            }
            else if (Regex.IsMatch(target, @"/_selfb/images/[^/?]+\.jpg$"))
            {
                using Stream image = typeof(PromoServer).Assembly.GetManifestResourceStream("blank.jpg");
                body = new byte[image.Length];
                image.ReadExactly(body);
            }
            Console.WriteLine("GET " + target + (body == null ? " 404" : " 200"));
            string head = body == null ? "404 Not Found" : "200 OK";
            body ??= new byte[0];
            stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + head + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
            stream.Write(body);
        }
    }
}
