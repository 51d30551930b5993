// Stand-in for upload.wikimedia.org, the server ImageGetter fetches its thumbnails from.
// Started as "UploadServer.exe PORT FOLDER", it listens on 127.0.0.1 only and answers the
// requests the program sends to it through http_proxy (the whole URL in the request line):
//   GET http://upload.wikimedia.org/wikipedia/{wiki}/thumb/{h}/{hh}/{name}/{width}px-{name}
// with the original FOLDER/{wiki}/{name} scaled to {width} px wide, and with 404 otherwise.
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace UploadServer
{
	public static class Program
	{
		private static readonly Regex _thumbPath = new Regex(@"^/wikipedia/([^/]+)/thumb/([0-9a-f])/([0-9a-f]{2})/([^/]+)/([0-9]+)px-\4(\.png)?$");

		public static void Main(string[] args)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
			listener.Start();
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				new Thread(() => Answer(client, args[1])).Start();
			}
		}

		private static void Answer(TcpClient client, string folder)
		{
			using (client)
			{
				NetworkStream stream = client.GetStream();
				StreamReader reader = new StreamReader(stream, Encoding.ASCII);
				string[] requestLine = reader.ReadLine().Split(' ');
				while (!string.IsNullOrEmpty(reader.ReadLine()))
				{
				}
				string path = requestLine[1];
				if (path.StartsWith("http://"))
				{
					path = path.Substring(path.IndexOf('/', "http://".Length));
				}
				// Any method but GET gets 404 here, while the real upload server also answers HEAD
				// requests.
				byte[] body = requestLine[0] == "GET" ? GetThumbnail(folder, path) : null;
				string status = body != null ? "200 OK" : "404 Not Found";
				byte[] head = Encoding.ASCII.GetBytes(string.Format("HTTP/1.0 {0}\r\nContent-Length: {1}\r\nConnection: close\r\n\r\n", status, body != null ? body.Length : 0));
				stream.Write(head, 0, head.Length);
				if (body != null)
				{
					stream.Write(body, 0, body.Length);
				}
			}
		}

		private static byte[] GetThumbnail(string folder, string path)
		{
			Match match = _thumbPath.Match(path);
			if (!match.Success)
			{
				return null;
			}
			string name = Uri.UnescapeDataString(match.Groups[4].Value);
			string hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(name))[0].ToString("x2");
			string original = Path.Combine(folder, match.Groups[1].Value, name);
			bool svg = name.ToLower().EndsWith(".svg");
			if (match.Groups[3].Value != hash || match.Groups[2].Value != hash.Substring(0, 1)
				|| svg != match.Groups[6].Success || !File.Exists(original))
			{
				return null;
			}
			int width = int.Parse(match.Groups[5].Value);
			MemoryStream result = new MemoryStream();
			if (svg)
			{
				// SVG rendering is not rebuilt: a blank PNG of the asked width stands in for the rendered thumbnail
				using (Bitmap blank = new Bitmap(width, width))
				{
					blank.Save(result, System.Drawing.Imaging.ImageFormat.Png);
				}
				return result.ToArray();
			}
			using (Image image = Image.FromFile(original))
			using (Bitmap thumbnail = new Bitmap(width, Math.Max(1, image.Height * width / image.Width)))
			{
				using (Graphics graphics = Graphics.FromImage(thumbnail))
				{
					graphics.DrawImage(image, 0, 0, thumbnail.Width, thumbnail.Height);
				}
				thumbnail.Save(result, image.RawFormat);
			}
			return result.ToArray();
		}
	}
}
