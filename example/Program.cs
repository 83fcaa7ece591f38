// The start: serves the content folder through the content-server stand-in (unless http_proxy is
// already set), starts the host in the scene named on the command line and reads commands.
using System;
using System.IO;

namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			ContentServer server = null;
			if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("http_proxy")))
			{
				string root = Environment.GetEnvironmentVariable("CONTENT_ROOT")
					?? Path.Combine(AppContext.BaseDirectory, "content");
				server = new ContentServer(root);
				Environment.SetEnvironmentVariable("http_proxy", server.ProxyUrl);
				Console.WriteLine("content: " + server.Root + " on " + server.ProxyUrl);
			}
			var host = new Host();
			host.Start(args.Length > 0 ? args[0] : null);
			host.Run(Console.In);
			server?.Dispose();
			return 0;
		}
	}
}
