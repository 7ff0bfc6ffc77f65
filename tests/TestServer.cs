using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// A web server on 127.0.0.1: answer gives the reply to a request's path and body (null: 400), and each request is
/// kept as its path and body.
/// </summary>
sealed class TestServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	public readonly List<string> Requests = new List<string>();
	public readonly string Url;

	public TestServer(Func<string, string, byte[]> answer)
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		listener.Prefixes.Add(Url);
		listener.Start();
		Task.Run(async () =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext context = await listener.GetContextAsync();
				string path = context.Request.Url.AbsolutePath, body = new StreamReader(context.Request.InputStream).ReadToEnd();
				lock (Requests)
					Requests.Add(path + " " + body);
				byte[] reply = answer(path, body);
				context.Response.StatusCode = reply == null ? 400 : 200;
				context.Response.OutputStream.Write(reply ?? new byte[0]);
				context.Response.Close();
			}
		});
	}

	/// <summary>
	/// The head of a PNG of that size, which is all a texture reads.
	/// </summary>
	public static byte[] Png(int width, int height)
	{
		byte[] png = new byte[24];
		Encoding.ASCII.GetBytes("\x89PNG").CopyTo(png, 0);
		png[18] = (byte)(width >> 8); png[19] = (byte)width; png[22] = (byte)(height >> 8); png[23] = (byte)height;
		return png;
	}

	/// <summary>
	/// Frames go on, each given a moment of real time for the requests, until the condition holds.
	/// </summary>
	public bool Until(Func<bool> condition)
	{
		for (int frame = 0; frame < 2000; frame++, Thread.Sleep(5), Player.Frame())
			if (condition()) return true;
		return false;
	}

	public void Dispose() { listener.Close(); }
}
