// Stand-in for the Unity engine: WWW's POST form (a body and request headers), as the game's WebApiManager sends it.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public partial class WWW
	{
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new ByteArrayContent(postData ?? new byte[0]) };
			foreach (KeyValuePair<string, string> h in headers ?? new Dictionary<string, string>())
				if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value)) request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
			task = Send(request);
		}

		async Task<byte[]> Send(HttpRequestMessage request)
		{
			lock (answers) inFlight++;
			try
			{
				using (HttpResponseMessage r = await client.SendAsync(request).ConfigureAwait(false))
				{
					byte[] body = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!r.IsSuccessStatusCode) failure = (int)r.StatusCode + " " + r.ReasonPhrase;
					return body;
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
				return new byte[0];
			}
			finally
			{
				lock (answers) { inFlight--; System.Threading.Monitor.PulseAll(answers); }
			}
		}

		static readonly object answers = new object();
		static int inFlight;

		// Waits (for a while at most) until the answers on their way have come, as they have by the next frame on a
		// device whose server answers at once.
		internal static void AwaitAnswers(int milliseconds)
		{
			var clock = System.Diagnostics.Stopwatch.StartNew();
			lock (answers)
				while (inFlight > 0 && clock.ElapsedMilliseconds < milliseconds)
					System.Threading.Monitor.Wait(answers, milliseconds - (int)clock.ElapsedMilliseconds);
		}
	}
}
