// Stand-in for the game's analytics server: it listens on a loopback port, keeps a count for each
// mode and key it receives, answers each request with that count as plain text and prints it.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

public static class Program
{
    public static void Main(string[] args)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[0]) + "/");
        listener.Start();
        Console.WriteLine("listening on port " + args[0]);
        var counts = new Dictionary<string, int>();
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            var query = context.Request.QueryString;
            string key = query["mode"] + " " + query["key"];
            counts[key] = counts.GetValueOrDefault(key) + 1;
            Console.WriteLine(context.Request.Url.PathAndQuery + " -> " + counts[key]);
            byte[] answer = Encoding.UTF8.GetBytes(counts[key].ToString());
            context.Response.ContentType = "text/plain";
            context.Response.OutputStream.Write(answer);
            context.Response.Close();
        }
    }
}
