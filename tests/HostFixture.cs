// Each test starts the program afresh: its own content folder served by the content-server
// stand-in (reached through http_proxy), its own persistentDataPath, and the host's output kept.
using System;
using System.IO;
using System.Text;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public abstract class HostTest : IDisposable
	{
		protected readonly string ContentRoot, DataPath;
		protected readonly StringWriter Output = new StringWriter();
		protected readonly Host Host;
		readonly ContentServer server;

		protected HostTest()
		{
			string root = Path.Combine(Path.GetTempPath(), "host-test-" + Guid.NewGuid().ToString("N"));
			ContentRoot = Path.Combine(root, "content");
			DataPath = Path.Combine(root, "data");
			Directory.CreateDirectory(ContentRoot);
			Directory.CreateDirectory(DataPath);
			Application.persistentDataPath = DataPath;
			server = new ContentServer(ContentRoot);
			Environment.SetEnvironmentVariable("http_proxy", server.ProxyUrl);
			Host = new Host(Output);
		}

		/// <summary>Puts a file on the content server, at the URL given.</summary>
		protected void Serve(string url, string text) => Serve(url, Encoding.UTF8.GetBytes(text));
		protected void Serve(string url, byte[] bytes)
		{
			var uri = new Uri(url);
			string path = Path.Combine(ContentRoot, uri.Host, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/'));
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, bytes);
		}

		protected string Data(string name) => Path.Combine(DataPath, name);
		protected string Printed => Output.ToString();

		public void Dispose()
		{
			server.Dispose();
			try { Directory.Delete(Path.GetDirectoryName(DataPath), true); } catch (IOException) { }
		}
	}
}
