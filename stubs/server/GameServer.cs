// Stand-in for the game's server: a small HTTP server on loopback.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace server
{
	// Protocol:
	//   GET regist?a=&b=               -> "OK\n<newest>\n<user id>\n"
	//   GET dl?file=<name>             -> int32 BE record count, then per record int32 BE length + bytes; unknown -> 404
	//   GET score?ids=<ids>&user=<id>  -> "OK\n<s0>,<s1>\n"
	//   POST report                    -> "OK\n"
	public class GameServer
	{
		public string address_;

		private string dataDir_;
		private int newestVersion_;
		private long[] heldScores_;
		private int lastUserId_ = 0;
		private TcpListener listener_;
		private Thread thread_;

		public GameServer(string dataDir, int newestVersion, long[] heldScores)
		{
			dataDir_ = dataDir;
			newestVersion_ = newestVersion;
			heldScores_ = heldScores != null ? heldScores : new long[] { 0, 0 };
		}

		public void Start()
		{
			listener_ = new TcpListener(IPAddress.Loopback, 0);
			listener_.Start();
			int port = ((IPEndPoint)listener_.LocalEndpoint).Port;
			address_ = "http://127.0.0.1:" + port + "/";
			thread_ = new Thread(AcceptLoop);
			thread_.IsBackground = true;
			thread_.Start();
		}

		public void Stop()
		{
			if (listener_ != null) {
				listener_.Stop();
				listener_ = null;
			}
		}

		private void AcceptLoop()
		{
			TcpListener listener = listener_;
			while (true) {
				TcpClient client;
				try {
					client = listener.AcceptTcpClient();
				} catch (Exception) {
					return;	// stopped
				}
				ThreadPool.QueueUserWorkItem(_ => Serve(client));
			}
		}

		private void Serve(TcpClient client)
		{
			try {
				using (client)
				using (NetworkStream stream = client.GetStream()) {
					stream.ReadTimeout = 10000;
					// request line and headers
					string requestLine = ReadLine(stream);
					if (requestLine == null) {
						return;
					}
					int contentLength = 0;
					string line;
					while ((line = ReadLine(stream)) != null && line.Length > 0) {
						int colon = line.IndexOf(':');
						if (colon > 0 && line.Substring(0, colon).Trim().Equals("Content-Length", StringComparison.OrdinalIgnoreCase)) {
							int.TryParse(line.Substring(colon + 1).Trim(), out contentLength);
						}
					}
					// body (read and ignored: only report has one)
					byte[] body = new byte[contentLength];
					int got = 0;
					while (got < contentLength) {
						int n = stream.Read(body, got, contentLength - got);
						if (n <= 0) {
							break;
						}
						got += n;
					}

					string[] parts = requestLine.Split(' ');
					string target = parts.Length > 1 ? parts[1] : "/";
					int status = 200;
					byte[] answer = Answer(target, ref status);
					string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\n"
						+ "Content-Type: application/octet-stream\r\n"
						+ "Content-Length: " + answer.Length + "\r\n"
						+ "Connection: close\r\n\r\n";
					byte[] headBytes = Encoding.ASCII.GetBytes(head);
					stream.Write(headBytes, 0, headBytes.Length);
					stream.Write(answer, 0, answer.Length);
					stream.Flush();
				}
			} catch (Exception) {
				// a broken connection ends only that request
			}
		}

		private byte[] Answer(string target, ref int status)
		{
			string path = target;
			string query = "";
			int q = target.IndexOf('?');
			if (q >= 0) {
				path = target.Substring(0, q);
				query = target.Substring(q + 1);
			}
			path = path.Trim('/');
			Dictionary<string, string> args = ParseQuery(query);

			if (path == "regist") {
				int id = Interlocked.Increment(ref lastUserId_);
				return Text("OK\n" + newestVersion_ + "\n" + id + "\n");
			}
			if (path == "score") {
				long s0 = heldScores_.Length > 0 ? heldScores_[0] : 0;
				long s1 = heldScores_.Length > 1 ? heldScores_[1] : 0;
				return Text("OK\n" + s0 + "," + s1 + "\n");
			}
			if (path == "report") {
				return Text("OK\n");
			}
			if (path == "dl") {
				string name;
				args.TryGetValue("file", out name);
				byte[] file = ReadDataFile(name);
				if (file != null) {
					return Records(file);
				}
			}
			status = 404;
			return Text("NG\n");
		}

		// g00.dat = a zip of dataDir/g00/*.txt; any other name = the file dataDir/<name>; null when missing
		private byte[] ReadDataFile(string name)
		{
			if (string.IsNullOrEmpty(name) || name != Path.GetFileName(name)) {
				return null;
			}
			if (name == "g00.dat") {
				string dir = Path.Combine(dataDir_, "g00");
				if (!Directory.Exists(dir)) {
					return null;
				}
				string[] files = Directory.GetFiles(dir, "*.txt");
				Array.Sort(files, StringComparer.Ordinal);
				using (MemoryStream zip = new MemoryStream()) {
					using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true)) {
						foreach (string f in files) {
							ZipArchiveEntry entry = archive.CreateEntry(Path.GetFileName(f));
							using (Stream s = entry.Open()) {
								byte[] bytes = File.ReadAllBytes(f);
								s.Write(bytes, 0, bytes.Length);
							}
						}
					}
					return zip.ToArray();
				}
			}
			string path = Path.Combine(dataDir_, name);
			return File.Exists(path) ? File.ReadAllBytes(path) : null;
		}

		// one record: count 1, then length and bytes (big-endian ints)
		private static byte[] Records(byte[] record)
		{
			using (MemoryStream ms = new MemoryStream()) {
				WriteInt(ms, 1);
				WriteInt(ms, record.Length);
				ms.Write(record, 0, record.Length);
				return ms.ToArray();
			}
		}

		private static void WriteInt(Stream s, int v)
		{
			s.WriteByte((byte)(v >> 24));
			s.WriteByte((byte)(v >> 16));
			s.WriteByte((byte)(v >> 8));
			s.WriteByte((byte)v);
		}

		private static byte[] Text(string s)
		{
			return Encoding.UTF8.GetBytes(s);
		}

		private static Dictionary<string, string> ParseQuery(string query)
		{
			Dictionary<string, string> args = new Dictionary<string, string>();
			foreach (string pair in query.Split('&')) {
				if (pair.Length == 0) {
					continue;
				}
				int eq = pair.IndexOf('=');
				string key = eq >= 0 ? pair.Substring(0, eq) : pair;
				string value = eq >= 0 ? pair.Substring(eq + 1) : "";
				args[WebUtility.UrlDecode(key)] = WebUtility.UrlDecode(value);
			}
			return args;
		}

		// one header line (ASCII), without CR LF; null at end of stream
		private static string ReadLine(Stream s)
		{
			StringBuilder sb = new StringBuilder();
			while (true) {
				int b = s.ReadByte();
				if (b < 0) {
					return sb.Length > 0 ? sb.ToString() : null;
				}
				if (b == '\n') {
					break;
				}
				if (b != '\r') {
					sb.Append((char)b);
				}
			}
			return sb.ToString();
		}
	}
}
