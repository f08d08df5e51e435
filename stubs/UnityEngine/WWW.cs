// Stand-in for the Unity engine: WWW, a web request handed on to .NET's HttpClient.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public partial class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task<byte[]> task;
		// As in the engine, an answer is seen no sooner than the frame after the request was made.
		readonly int frame = Time.frameCount;
		string failure;

		public WWW(string url)
		{
			this.url = url;
			task = Send(new HttpRequestMessage(HttpMethod.Get, url));
		}

		public string url { get; private set; }
		public bool isDone { get { return task.IsCompleted && Time.frameCount > frame; } }
		public override bool keepWaiting { get { return !isDone; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? failure : null; } }
		public byte[] bytes { get { return isDone ? task.Result : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		// Images are not decoded: the texture is a blank placeholder of no size.
		public Texture2D texture { get { Texture2D t = new Texture2D(0, 0) { name = url }; t.LoadImage(bytes); return t; } }

		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }

		public void Dispose() { }
	}
}
