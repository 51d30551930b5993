/*
 * A static field creates a folder of originals, starts UploadServer's Main on a background thread
 * and routes the default web proxy to it, once for every test in the class. Each test instance
 * gets a fresh temporary folder as the current directory and a newly shown form. Tests write
 * images.txt, fill the text boxes and click through Go, which pumps messages until buttonOK is
 * enabled again. Then they check the files the form wrote and the state and log boxes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ImageGetter.Tests
{
	// Drives the real FormMain as a user does, in a folder of its own, with the requests going to the UploadServer stand-in.
	public class FormMainTests : IDisposable
	{
		/// <summary>
		/// Static, so one server and one proxy setting serve all tests; it runs before any instance
		/// field or constructor.
		/// </summary>
		private static readonly string _originals = StartUploadServer();
		private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly FormMain _form = new FormMain();

		public FormMainTests()
		{
			Directory.CreateDirectory(_folder);
			// The tests use relative paths (images.txt, images, missing.txt), so the form's files
			// land in this per-test folder.
			Directory.SetCurrentDirectory(_folder);
			_form.Show();
		}

		public void Dispose()
		{
			_form.Dispose();
			// Leaves the folder before deleting it recursively.
			Directory.SetCurrentDirectory(Path.GetTempPath());
			Directory.Delete(_folder, true);
		}

		private static string StartUploadServer()
		{
			string originals = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(Path.Combine(originals, "commons"));
			Directory.CreateDirectory(Path.Combine(originals, "de"));
			SaveImage(Path.Combine(originals, "commons", "Java.jpg"), 600, 400, ImageFormat.Jpeg);
			SaveImage(Path.Combine(originals, "de", "Äpfel.jpg"), 300, 200, ImageFormat.Jpeg);
			SaveImage(Path.Combine(originals, "de", "Foo_Bar.jpg"), 300, 300, ImageFormat.Jpeg);
			SaveImage(Path.Combine(originals, "commons", "Noise.png"), 200, 200, ImageFormat.Png);
			// Port 0 lets the system pick a free port; the probe is stopped so the server can bind
			// that port.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			// Background thread, because Main accepts forever and must not keep the test process
			// alive.
			new Thread(() => UploadServer.Program.Main(new[] { port.ToString(), originals })) { IsBackground = true }.Start();
			WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
			return originals;
		}

		private static void SaveImage(string path, int width, int height, ImageFormat format)
		{
			// Seed 1 repeats the noise each run. The PNG gets random colours so it compresses
			// poorly, while the JPEGs get gradients; with max size 8 the tests expect only
			// Noise.png to be listed as too large (L:).
			Random random = new Random(1);
			using (Bitmap bitmap = new Bitmap(width, height))
			{
				for (int x = 0; x < width; x++)
				{
					for (int y = 0; y < height; y++)
					{
						bitmap.SetPixel(x, y, format == ImageFormat.Png ? Color.FromArgb(random.Next()) : Color.FromArgb(x % 256, y % 256, 128));
					}
				}
				bitmap.Save(path, format);
			}
		}

		private Control Find(string name)
		{
			// The indexer searches only the form's direct children and yields null for an unknown
			// name.
			return _form.Controls[name];
		}

		private void Go(string width, string maxImageSize, string languageCode)
		{
			Find("textBoxTumbnailWidth").Text = width;
			Find("textBoxMaxImageSize").Text = maxImageSize;
			Find("textBoxLanguageCode").Text = languageCode;
			((Button)Find("buttonOK")).PerformClick();
			WaitUntilGoEnabled();
		}

		private void WaitUntilGoEnabled()
		{
			// Fails the test after 60 s; DoEvents lets the form handle the messages that re-enable
			// the button.
			DateTime deadline = DateTime.Now.AddSeconds(60);
			while (!Find("buttonOK").Enabled)
			{
				Assert.True(DateTime.Now < deadline, "the run did not end");
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		private static string[] Sorted(string[] lines)
		{
			// Ordinal order makes the comparison independent of the order the form writes lines
			// in.
			return lines.OrderBy(line => line, StringComparer.Ordinal).ToArray();
		}

		[Fact]
		public void InvalidInputIsReportedAndStartsNothing()
		{
			// Each call makes one field invalid; none of them may create the images folder.
			Go("0", "128", "de");
			Go("120", "many", "de");
			Go("120", "128", "d");

			string log = Find("textBoxLog").Text;
			Assert.Contains("Error: Please check that the thumbnail width is a positive number.", log);
			Assert.Contains("Error: Please check that the max image size is a positive number.", log);
			Assert.Contains("The language code must be a two letter combination", log);
			Assert.False(Directory.Exists("images"));
		}

		[Fact]
		public void ListDropsDuplicatesAndNonImagesOrReportsItsAbsence()
		{
			// Java.jpg/java.jpg and Foo bar.jpg/foo_Bar.JPG each collapse to their first spelling
			// and notes.txt is dropped, leaving 3 entries, written back to images.txt.
			File.WriteAllLines("images.txt", new[] { "Java.jpg", "java.jpg", "Foo bar.jpg", "foo_Bar.JPG", "notes.txt", "Nowhere.png" });
			Go("120", "128", "de");

			Assert.StartsWith("3 entries", Find("textBoxState").Text);
			Assert.Equal(new[] { "Foo bar.jpg", "Java.jpg", "Nowhere.png" }, Sorted(File.ReadAllLines("images.txt")));

			File.Delete("images.txt");
			Go("120", "128", "de");

			Assert.EndsWith("images.txt\"\r\n", Find("textBoxLog").Text);
			Assert.True(Find("buttonOK").Enabled);
		}

		[Fact]
		public void DownloadsThumbnailsAndRecordsMissingAndTooLargeOnes()
		{
			File.WriteAllLines("images.txt", new[] { "Java.jpg", "Äpfel.jpg", "foo bar.jpg", "Noise.png", "Nowhere.jpg" });
			// Java.jpg exists only under commons, and 600x400 scaled to width 90 gives a height of
			// 400*90/600 = 60. Names are lower-cased, spaces become underscores and the subfolder
			// is the first character of the stored name.
			Go("90", "8", "de");

			using (Bitmap thumbnail = new Bitmap(Path.Combine("images", "commons", "j", "java.jpg")))
			{
				Assert.Equal(new Size(90, 60), thumbnail.Size);
			}
			Assert.True(File.Exists(Path.Combine("images", "de", "%", "%C3%A4pfel.jpg")));
			Assert.True(File.Exists(Path.Combine("images", "de", "f", "foo_bar.jpg")));
			Assert.Equal(new[] { "L:Noise.png", "N:Nowhere.jpg" }, Sorted(File.ReadAllLines("missing.txt")));
			Assert.Equal("5 entries, 3 downloaded, to large/missing: 1/1:100.00%", Find("textBoxState").Text);
			Assert.EndsWith("Done.\r\n", Find("textBoxLog").Text);
		}

		[Fact]
		public void SecondRunCountsWhatIsThereAndFetchesNothingAgain()
		{
			File.WriteAllLines("images.txt", new[] { "Java.jpg", "Noise.png", "Nowhere.jpg" });
			Go("120", "8", "de");
			string javaPath = Path.Combine("images", "commons", "j", "java.jpg");
			// Overwriting the thumbnail shows the second run counts it as downloaded without
			// fetching it again.
			File.WriteAllText(javaPath, "kept");
			string[] missing = File.ReadAllLines("missing.txt");

			Go("120", "8", "de");

			Assert.Equal("3 entries, 1 downloaded, to large/missing: 1/1:100.00%", Find("textBoxState").Text);
			Assert.Equal("kept", File.ReadAllText(javaPath));
			Assert.Equal(missing, File.ReadAllLines("missing.txt"));
		}

		[Fact]
		public void CancelStopsARunAndClosesTheIdleWindow()
		{
			// 400 missing names make a run long enough for Cancel to land partway, so between 1
			// and 399 get recorded.
			File.WriteAllLines("images.txt", Enumerable.Range(0, 400).Select(i => "Nowhere" + i + ".jpg"));
			((Button)Find("buttonOK")).PerformClick();
			((Button)Find("buttonCancel")).PerformClick();
			WaitUntilGoEnabled();

			Assert.EndsWith("Done.\r\n", Find("textBoxLog").Text);
			Assert.InRange(File.ReadAllLines("missing.txt").Length, 1, 399);

			((Button)Find("buttonCancel")).PerformClick();
			Application.DoEvents();
			Assert.False(_form.Visible);
		}
	}
}
