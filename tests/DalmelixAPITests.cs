using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Firebase.Analytics;
using UnityEngine;
using Welrinor;
using Welrinor.Dalmelix.API;
using Xunit;

/// <summary>
/// The cloud API runs against a server on 127.0.0.1: "ok" answers with the request echoed, "fail" with a 500, and
/// "slow" never answers. The address written in the game is routed there.
/// </summary>
public class DalmelixAPITests : GameTest, IDisposable
{
	readonly HttpListener server = new HttpListener();
	readonly CancellationTokenSource stop = new CancellationTokenSource();
	string request;

	public DalmelixAPITests()
	{
		// Binding to port 0 lets the system pick a free port; the probe is stopped so the
		// HttpListener can take that port.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.Start();
		Task.Run(Serve);
		// The game's fixed address is sent to the local server, while analytics still report the
		// fixed address.
		Player.RouteUrl("https://api.service.example/", "http://127.0.0.1:" + port + "/");
	}

	async Task Serve()
	{
		while (server.IsListening)
		{
			HttpListenerContext context = await server.GetContextAsync();
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			// Method, path, key header, content type and body are joined into one line so a test
			// can compare the whole request at once.
			request = context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + context.Request.Headers["x-api-key"]
				+ " " + context.Request.ContentType + " " + body;
			if (context.Request.Url.AbsolutePath.EndsWith("slow"))
			{
				// A "slow" request is held open until Dispose cancels the token, and only then is
				// its response aborted.
				_ = Task.Delay(Timeout.Infinite, stop.Token).ContinueWith(t => context.Response.Abort());
				continue;
			}
			context.Response.StatusCode = context.Request.Url.AbsolutePath.EndsWith("ok") ? 200 : 500;
			byte[] reply = Encoding.UTF8.GetBytes("{\"echo\":" + body + "}");
			context.Response.OutputStream.Write(reply, 0, reply.Length);
			context.Response.Close();
		}
	}

	public void Dispose()
	{
		// Cancelling first aborts any held "slow" response before the listener closes.
		stop.Cancel();
		server.Close();
	}

	/// <summary>
	/// Frames go on while the request crosses the network; a frame is given a moment of real time.
	/// </summary>
	static string[] Call(string path)
	{
		string[] result = null;
		DalmelixAPI api = WelrinorSingleton<DalmelixAPI>.Instance;
		api.StartCoroutine(api.CallLambda(path, "{\"level\":7}", (ok, text) => result = new[] { ok.ToString(), text }));
		// The loop gives up after 3000 frames and returns null if the callback never ran.
		for (int frame = 0; frame < 3000 && result == null; frame++)
		{
			Player.Frame();
			// The sleep gives the server thread real time to answer between frames.
			Thread.Sleep(5);
		}
		return result;
	}

	[Fact]
	public void PostsTheJsonWithTheApiKeyAndHandsBackTheBody()
	{
		WelrinorSingleton<DalmelixAPI>.Instance.Initialize("game", "KEY", false, false);

		Assert.Equal(new[] { "True", "{\"echo\":{\"level\":7}}" }, Call("ok"));
		// The call adds "/prod/" before the path and sends the body as UTF-8 JSON with the key
		// header.
		Assert.Equal("POST /prod/ok KEY application/json; charset=utf-8 {\"level\":7}", request);
	}

	[Fact]
	public void AnErrorIsReportedToBothAnalyticsBeforeTheCallback()
	{
		WelrinorSingleton<DalmelixAPI>.Instance.Initialize("game", "KEY", false, false);

		string[] result = Call("fail");

		Assert.Equal("False", result[0]);
		Assert.StartsWith("500", result[1]);
		string[] hit = WelrinorGoogleAnalytics.Client.EventHits[0];
		// The hit holds the label, the full URL at the fixed address, the error text, -1 and the
		// request body.
		Assert.Equal(new[] { "LambdaError", "https://api.service.example/prod/fail", result[1], "-1", "{\"level\":7}" }, hit);
		Assert.Equal(Constants.Firebase.Events.CloudAPI.EVENT_NAME, FirebaseAnalytics.Events[0].Key);
		Assert.Equal(result[1], FirebaseAnalytics.Events[0].Value[Constants.Firebase.Events.CloudAPI.ERROR_KEY]);
		Assert.Contains("Warning: Lambda: " + result[1] + " at https://api.service.example/prod/fail", logs);
	}

	[Fact]
	public void NoAnswerWithinTwentySecondsIsATimeout()
	{
		WelrinorSingleton<DalmelixAPI>.Instance.Initialize("game", "KEY", false, false);
		float start = Time.unscaledTime;

		Assert.Equal(new[] { "False", "TIMEOUT" }, Call("slow"));
		// The timeout fires after 20 s of unscaled time, give or take one frame.
		Assert.InRange(Time.unscaledTime - start, 20f, 20.1f);
		// Unlike a 500, a timeout is reported to no analytics.
		Assert.Empty(WelrinorGoogleAnalytics.Client.EventHits);
	}

	[Fact]
	public void SettingsComeFromTheSettingsAssetTrimmed()
	{
		var setting = ScriptableObject.CreateInstance<DalmelixAPISetting>();
		// Spaces and the newline are trimmed from both values, so the key header arrives as "KEY".
		setting.gameId = " bubbles ";
		setting.apiKey = " KEY\n";
		Player.RegisterAsset("DalmelixAPISetting", setting);

		WelrinorSingleton<DalmelixAPI>.Instance.Initialize();

		Assert.Equal("bubbles", WelrinorSingleton<DalmelixAPI>.Instance.DalmelixGameId);
		Assert.Equal("True", Call("ok")[0]);
		Assert.StartsWith("POST /prod/ok KEY ", request);
	}
}
