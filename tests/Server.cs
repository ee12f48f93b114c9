/*
 * Serves HTTP files from memory on a loopback port chosen when the server is built, for tests that
 * fetch from it. `Add` stores a body under a path key. `Answer` handles one request per call and
 * re-arms itself, so requests keep being served until `Dispose` closes the listener.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

/// <summary>The discount server, played by the test on 127.0.0.1: serves the files it is given, 404 for others.</summary>
sealed class Server : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
	public readonly string Url;

	public Server()
	{
		// Binding port 0 lets the system pick a free port; the probe is stopped so the
		// HttpListener can take that port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		listener.Prefixes.Add(Url);
		listener.Start();
		listener.BeginGetContext(Answer, null);
	}

	public void Add(string path, string text) { files[path] = Encoding.UTF8.GetBytes(text); }
	public void Add(string path, byte[] body) { files[path] = body; }

	void Answer(IAsyncResult result)
	{
		HttpListenerContext context;
		try { context = listener.EndGetContext(result); } catch (Exception) { return; }
		// Listening for the next request starts before this one is served, so a slow response does
		// not block later requests.
		listener.BeginGetContext(Answer, null);
		byte[] body;
		// The key is the URL path without its leading slash: a request for /data/a.json looks up
		// "data/a.json".
		if (files.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out body)) context.Response.OutputStream.Write(body, 0, body.Length);
		else context.Response.StatusCode = 404;
		context.Response.Close();
	}

	public void Dispose() { listener.Close(); }
}
