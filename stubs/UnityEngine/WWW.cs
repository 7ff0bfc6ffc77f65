// Stand-in for Unity's WWW: the request is made for real with .NET's HttpClient, on its own thread, while the
// frames go on. A host's Player.RouteUrl sends it elsewhere, such as to a server on this machine.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task task;
		byte[] body = new byte[0];

		public string url { get; }
		public string error { get; private set; }
		public bool isDone { get { return task.IsCompleted; } }
		public byte[] bytes { get { return body; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(body); } }
		public Texture2D texture { get { return Texture2D.FromImage(body); } }
		public override bool keepWaiting { get { return !isDone; } }

		public WWW(string url) : this(url, null, null) { }

		/// <summary>With post data the request is a POST, otherwise a GET. A Host header is left to the client, which takes it from the address.</summary>
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			foreach (var route in Player.routes)
				if (url.StartsWith(route.Key, StringComparison.Ordinal))
					url = route.Value + url.Substring(route.Key.Length);
			var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null)
				request.Content = new ByteArrayContent(postData);
			foreach (var header in headers ?? new Dictionary<string, string>())
			{
				if (header.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase) && request.Content != null)
					request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(header.Value);
				else if (!header.Key.Equals("Host", StringComparison.OrdinalIgnoreCase))
					request.Headers.TryAddWithoutValidation(header.Key, header.Value);
			}
			task = Send(request);
		}

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await client.SendAsync(request))
				{
					body = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode)
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public void Dispose() { }
	}
}
