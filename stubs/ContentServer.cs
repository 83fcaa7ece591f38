// Stand-in for the remote content servers: a static HTTP server, reached as an HTTP proxy, serving <root>/<host>/<path>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

/// <summary>
/// Serves files over HTTP on a loopback port the system picks, reached as a proxy: each request's
/// absolute URL, or its path plus the Host header, maps to Root/host/path, and paths outside Root
/// get 404. Only GET and HEAD are served, one request per connection, and Dispose stops accepting.
/// </summary>
public sealed class ContentServer : IDisposable
{
	static readonly Dictionary<string, string> types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
	{
		{ ".json", "application/json" }, { ".txt", "text/plain; charset=utf-8" }, { ".png", "image/png" },
		{ ".jpg", "image/jpeg" }, { ".jpeg", "image/jpeg" }, { ".mp3", "audio/mpeg" },
		{ ".mp4", "video/mp4" }, { ".m4v", "video/x-m4v" }
	};
	readonly TcpListener listener;

	public int Port { get; }
	public string ProxyUrl { get { return "http://127.0.0.1:" + Port; } }
	public string Root { get; }

	public ContentServer(string root)
	{
		Root = Path.TrimEndingDirectorySeparator(Path.GetFullPath(root));
		listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		_ = AcceptLoop();
	}

	async Task AcceptLoop()
	{
		while (true)
		{
			TcpClient client;
			try { client = await listener.AcceptTcpClientAsync(); }
			catch (ObjectDisposedException) { return; }
			catch (SocketException) { return; }
			_ = Task.Run(() => Handle(client));
		}
	}

	async Task Handle(TcpClient client)
	{
		try
		{
			using (client)
			using (NetworkStream stream = client.GetStream())
			{
				StreamReader reader = new StreamReader(stream, Encoding.ASCII, false, 1024, true);
				string[] request = ((await reader.ReadLineAsync()) ?? "").Split(' ');
				string host = null, line;
				while (!string.IsNullOrEmpty(line = await reader.ReadLineAsync()))
				{
					if (line.StartsWith("Host:", StringComparison.OrdinalIgnoreCase))
						host = line.Substring(5).Trim();
				}
				if (request.Length < 3 || (request[0] != "GET" && request[0] != "HEAD"))
				{
					await Send(stream, "405 Method Not Allowed", "text/plain", Encoding.ASCII.GetBytes("Method Not Allowed"), true);
					return;
				}
				string file = Resolve(request[1], host);
				if (file == null || !File.Exists(file))
				{
					await Send(stream, "404 Not Found", "text/plain", Encoding.ASCII.GetBytes("Not Found"), true);
					return;
				}
				string type;
				if (!types.TryGetValue(Path.GetExtension(file), out type))
					type = "application/octet-stream";
				await Send(stream, "200 OK", type, await File.ReadAllBytesAsync(file), request[0] == "GET");
			}
		}
		catch (Exception) { }
	}

	string Resolve(string target, string host)
	{
		Uri uri;
		if (!Uri.TryCreate(target.StartsWith("/") ? "http://" + (host ?? "localhost") + target : target, UriKind.Absolute, out uri))
			return null;
		string path = Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/');
		string full = Path.GetFullPath(Path.Combine(Root, uri.Host, path));
		return full.StartsWith(Root + Path.DirectorySeparatorChar, StringComparison.Ordinal) ? full : null;
	}

	static async Task Send(NetworkStream stream, string status, string type, byte[] body, bool withBody)
	{
		string head = "HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
		await stream.WriteAsync(Encoding.ASCII.GetBytes(head));
		if (withBody)
			await stream.WriteAsync(body);
		await stream.FlushAsync();
	}

	public void Dispose()
	{
		listener.Stop();
	}
}
