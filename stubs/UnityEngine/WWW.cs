// Stands in for the Unity engine's WWW: a real HTTP request on HttpClient, polled through isDone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		internal static readonly List<WWW> pending = new List<WWW>();

		readonly Task task;
		byte[] m_bytes;
		string m_error;

		public string url { get; private set; }

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

		public WWW(string url, byte[] postData) : this(url, postData, null) { }

		public WWW(string url, byte[] postData, Hashtable headers)
		{
			this.url = url;
			HttpRequestMessage request;
			try { request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url); }
			catch (Exception e)
			{
				m_bytes = new byte[0];
				m_error = e.Message;
				task = Task.CompletedTask;
				return;
			}
			string contentType = "application/x-www-form-urlencoded";
			if (postData != null) request.Content = new ByteArrayContent(postData);
			if (headers != null)
			{
				foreach (DictionaryEntry h in headers)
				{
					string k = h.Key.ToString(), v = h.Value == null ? "" : h.Value.ToString();
					if (k.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = v;
					else request.Headers.TryAddWithoutValidation(k, v);
				}
			}
			if (request.Content != null) request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
			lock (pending) pending.Add(this);
			task = Run(request);
		}

		async Task Run(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
				{
					byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					m_bytes = body;
					int code = (int)response.StatusCode;
					if (code < 200 || code >= 300) m_error = code + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_bytes = new byte[0];
				m_error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
			finally
			{
				lock (pending) pending.Remove(this);
			}
		}

		// Blocks until every request started so far has an answer (the stand-in's player loop does this between frames).
		internal static void WaitAll(TimeSpan timeout)
		{
			Task[] tasks;
			lock (pending) tasks = pending.ConvertAll(w => w.task).ToArray();
			if (tasks.Length > 0) Task.WaitAll(tasks, timeout);
		}

		public bool isDone { get { return task.IsCompleted; } }

		public string error
		{
			get { return isDone ? m_error : null; }
		}

		public byte[] bytes
		{
			get { Ready(); return m_bytes; }
		}

		public string text
		{
			get { Ready(); return m_bytes == null ? "" : Encoding.UTF8.GetString(m_bytes); }
		}

		void Ready()
		{
			if (!isDone) throw new UnityException("WWW is not ready downloading yet");
		}

		internal static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
	}

	public sealed class WWWForm
	{
		readonly StringBuilder body = new StringBuilder();

		public void AddField(string fieldName, string value)
		{
			if (body.Length > 0) body.Append('&');
			body.Append(WWW.EscapeURL(fieldName)).Append('=').Append(WWW.EscapeURL(value ?? ""));
		}

		public byte[] data { get { return Encoding.UTF8.GetBytes(body.ToString()); } }

		public Hashtable headers
		{
			get { Hashtable h = new Hashtable(); h["Content-Type"] = "application/x-www-form-urlencoded"; return h; }
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}
}
