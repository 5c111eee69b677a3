// Stands in for the Unity engine's WWW: a real HTTP request on HttpClient, polled through isDone.
using System;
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

		public WWW(string url) : this(url, null) { }

		public WWW(string url, byte[] postData)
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
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
				request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
			}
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

		public string text
		{
			get { Ready(); return m_bytes == null ? "" : Encoding.UTF8.GetString(m_bytes); }
		}

		void Ready()
		{
			if (!isDone) throw new UnityException("WWW is not ready downloading yet");
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}
}
