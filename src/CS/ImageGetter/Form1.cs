/*
 * Downloads image thumbnails listed in images.txt into a local images folder, one subfolder per
 * language code plus a shared commons folder. The Go handler validates the inputs, removes
 * duplicate entries from images.txt, and preloads a shared set of keys from missing.txt and from
 * files already on disk, so those titles are not fetched again. It then starts sixteen worker
 * threads. Each worker takes lines from images.txt under a mutex, builds upload URLs and writes
 * failures to missing.txt. A UI timer reports progress and closes both files once every worker has
 * stopped.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Net;
using System.Drawing;
using System.Collections;
using System.Threading;
using System.Security.Cryptography;
using System.Web;


namespace ImageGetter
{
	public class FormMain : Form
	{
		private System.ComponentModel.IContainer components;
		private Button buttonOK;
		private Button buttonCancel;
		private TextBox textBoxLog;
		private TextBox textBoxState;
		private System.Windows.Forms.Timer timerStore;
		private Label labelThumbnailWidth;
		private TextBox textBoxTumbnailWidth;
		private Label labelPx;
		private Label labelMaxImageSize;
		private TextBox textBoxMaxImageSize;
		private Label labelkB;
		private Label labelLanguageCode;
		private TextBox textBoxLanguageCode;

		private int _thumbnailWidth = 120;
		private int _maxImageSize = 128*1024;
		private string _languageCode = "de";

		private string _localDir = string.Empty;
		/// <summary>
		/// {0} is the hash path and {1} is the escaped title.
		/// </summary>
		private string _downloadBasePathFull = @"http://upload.wikimedia.org/wikipedia/{0}/{1}";
		/// <summary>
		/// {0} is the hash path, {1} the escaped title, {2} the width in pixels and {3} the
		/// language code or "commons".
		/// </summary>
		private string _downloadBasePathThumbs = @"http://upload.wikimedia.org/wikipedia/{3}/thumb/{0}/{1}/{2}px-{1}";
		private const int threads = 16;
		private const string _imagesDir = "images";
		private static readonly string _commonsDir = Path.Combine(_imagesDir, "commons");

		/// <summary>
		/// Shared by all workers; reads go through _listAccess so that each line is handed to
		/// exactly one thread.
		/// </summary>
		private StreamReader _list;
		private StreamWriter _missingFiles;
		private Mutex _listAccess = new Mutex();
		private Mutex _missingAccess = new Mutex();
		private Thread[] _workerThreads = new Thread[threads];
		private bool _cancel;
		private int _count;
		private int _missing;
		private int _skipped;
		/// <summary>
		/// Holds keys from GetKey for titles that were already handled: downloaded, on disk, or
		/// listed in missing.txt. Workers check and add keys here before fetching.
		/// </summary>
		private Hashtable _processedFilenames = Hashtable.Synchronized(new Hashtable());
		private int _entries;
		private int _downloaded;

		public FormMain()
		{
			InitializeComponent();
		}

	    private void buttonCancel_Click(object sender, EventArgs e)
	    {
	        // OK is disabled only while a run is active, so Cancel closes the form when idle and
	        // otherwise asks the workers to stop at the top of their next loop.
	        if (buttonOK.Enabled == true)
	        {
	            Close();
	        }
	        else
	        {
	            _cancel = true;
	        }
	    }

	    /// <summary>
	    /// Recursively adds a key for every file already on disk, counting each new key as
	    /// downloaded so a later run does not fetch it again.
	    /// </summary>
	    private void CountAndAddImagesForDirectory(string dir)
		{
			LogCR(dir);
			DirectoryInfo di = new DirectoryInfo(dir);
			FileInfo[] files = di.GetFiles();
			foreach (FileInfo fi in files)
			{
				if ((fi.Attributes & FileAttributes.Directory) == 0)
				{
					string key = GetKey(fi.Name);
					if (_processedFilenames.Contains(key) == false)
					{
						_processedFilenames.Add(key, null);
						_downloaded++;
						_count++;
					}
				}
			}
			DirectoryInfo[] dirs = di.GetDirectories();
			foreach (DirectoryInfo dinfo in dirs)
			{
				if ((dinfo.Name != ".") && (dinfo.Name != ".."))
				{
					CountAndAddImagesForDirectory(Path.Combine(dir, dinfo.Name));
				}
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			try
			{
				_thumbnailWidth = int.Parse(textBoxTumbnailWidth.Text);
				if (_thumbnailWidth <= 0)
				{
					throw new Exception("thumbnail width must be positive");
				}
			}
			catch
			{
				LogCR("Error: Please check that the thumbnail width is a positive number.");
				textBoxTumbnailWidth.Focus();
				return;
			}
			try
			{
				// The box holds kilobytes, so the default 128 becomes 131072 bytes.
				_maxImageSize = int.Parse(textBoxMaxImageSize.Text)*1024;
				if (_maxImageSize <= 0)
				{
					throw new Exception("max image size must be positive");
				}
			}
			catch
			{
				LogCR("Error: Please check that the max image size is a positive number.");
				textBoxMaxImageSize.Focus();
				return;
			}
			_languageCode = textBoxLanguageCode.Text.Trim();
			if (_languageCode.Length != 2)
			{
				LogCR("The language code must be a two letter combination");
				textBoxLanguageCode.Focus();
				return;
			}
			_localDir = Path.Combine(_imagesDir, _languageCode);
			buttonOK.Enabled = false;
			Directory.CreateDirectory(_imagesDir);
			LogCR("Counting images and removing duplicates");
			_entries = 0;
			_list = null;
			try
			{
				_list = File.OpenText("images.txt");
				StreamWriter list = null;
				bool listChanged = false;
				// Keyed by GetKey, so "Foo Bar.jpg" and "foo_bar.JPG" count as one entry. Lines
				// that are not images give an empty key and are dropped.
				Hashtable entryList = new Hashtable();
				while (!_list.EndOfStream)
				{
					string title = _list.ReadLine().Trim();
					string key = GetKey(title);
					if (key != string.Empty)
					{
						if (entryList.Contains(key) == false)
						{
							entryList.Add(key, title);
							_entries++;
						}
						else
						{
							listChanged = true;
						}

					}
				}
				_list.Close();
				if (listChanged)
				{
					// The rewrite enumerates Hashtable values, whose order is not specified, so
					// the line order of images.txt can change.
					list = File.CreateText("images.txt");
					foreach (string title in entryList.Values)
					{
						list.WriteLine(title);
					}
					list.Close();
				}
			}
			catch (Exception exception)
			{
				LogCR(exception.Message);
				buttonOK.Enabled = true;
				return;
			}
			textBoxState.Text = string.Format(@"{0} entries", _entries);
			_count = 0;
			_missing = 0;
			_skipped = 0;
			_downloaded = 0;
			_processedFilenames.Clear();
			_cancel = false;
			LogCR("Reading in images already marked as missing");
			StreamReader missing = null;
			try
			{
				missing = File.OpenText("missing.txt");
				while (!missing.EndOfStream)
				{
					string title = missing.ReadLine();
					// Lines look like "L:title" for too large or "N:title" for not found.
					// Substring(2) strips the prefix.
					if (title.Length > 2)
					{
						string key = GetKey(title.Substring(2).Trim());
						if (_processedFilenames.Contains(key) == false)
						{
							if (title[0] == 'L')
							{
								_skipped++;
							}
							else
							{
								_missing++;
							}
							_count++;
							_processedFilenames.Add(key, null);
						}
					}
				}
			}
			catch {}
			finally
			{
				if (missing != null)
				{
					missing.Close();
				}
				missing = null;
			}
			LogCR("Checking images already downloaded");
			try
			{
				CountAndAddImagesForDirectory(_imagesDir);
			}
			catch {}
			// The file is reopened so the workers read the deduplicated list from the start.
			_list = File.OpenText("images.txt");
			_missingFiles = File.AppendText("missing.txt");
			int i;
			for (i = 0; i < _workerThreads.GetLength(0); i++)
			{
				_workerThreads[i] = new Thread(WorkerThread);
				_workerThreads[i].Start();
			}
			timerStore.Enabled = true;
		}

		/// <summary>
		/// Uppercases the first character and each character after an underscore, and lowercases
		/// the rest: "foo_bar.jpg" becomes "Foo_Bar.jpg".
		/// </summary>
		private string Capitalize(string src)
		{
			bool capitalize = true;
			string result = string.Empty;
			for (int i = 0; i < src.Length; i++)
			{
				if (src[i] == '_')
				{
					result = result + '_';
					capitalize = true;
				}
				else if (capitalize)
				{
					result = result + src[i].ToString().ToUpper();
					capitalize = false;
				}
				else
				{
					result = result + src[i].ToString().ToLower();
				}
			}
			return result;
		}

		private void Log(string message)
		{
			textBoxLog.Text += message;
			textBoxLog.SelectionStart = textBoxLog.Text.Length;
			textBoxLog.ScrollToCaret();
			ActiveControl = textBoxLog;
			// Refresh repaints at once, because the startup scan runs on the UI thread and the log
			// would otherwise stay unpainted until the handler returns.
			Refresh();
		}

		private void LogCR(string message)
		{
			textBoxLog.Text += message + "\r\n";
			textBoxLog.SelectionStart = textBoxLog.Text.Length;
			textBoxLog.ScrollToCaret();
			ActiveControl = textBoxLog;
			Refresh();
		}

		/// <summary>
		/// Bytes below 32 or from 127 up become %XX. Other bytes are copied as they are.
		/// </summary>
		private string GetMediaUrl(string title, int width, string location)
		{
			// watch out for character encoding
			UTF8Encoding utf8 = new UTF8Encoding();
			byte[] utf8Bytes = utf8.GetBytes(title);
			string escapedUrl = string.Empty;
			for (int i = 0; i < utf8Bytes.Length; i++)
			{
				byte b = utf8Bytes[i];
				// take care of urlencoding special characters
				bool urlEncodingNeeded = false;
				if ((b < 32) || (b >= 127))
				{
					urlEncodingNeeded = true;
				}
				if (urlEncodingNeeded)
				{
					escapedUrl = escapedUrl + "%" + b.ToString("X2");
				}
				else
				{
					escapedUrl = escapedUrl + (char)b;
				}
			}
			// see http://upload.wikimedia.org/wikipedia/de/thumb/d/df/Java.jpg/27px-Java.jpg
			// see http://en.wikipedia.org/wiki/Image:Grida_-_Geografik.svg
			// see https://secure.wikimedia.org/wikipedia/commons/wiki/File:Quality.png
			// msdn says computer hash is thread safe, so make it local
			MD5 md5Hasher = MD5.Create();
			md5Hasher.ComputeHash(utf8Bytes);
			byte[] hash = md5Hasher.Hash;
			// The first hash byte as two lowercase hex digits gives a two-level path: 0xdf gives
			// "d/df". With width 120 and location "de", "Java.jpg" maps to
			// de/thumb/d/df/Java.jpg/120px-Java.jpg.
			string hashByte = hash[0].ToString("x2");
			string hashPath = hashByte[0] + @"/" + hashByte;
			string url;
			if (width <= 0)
			{
				// full size
				url = string.Format(_downloadBasePathFull, hashPath, escapedUrl);
			}
			else
			{
				// thumbnail				
				url = string.Format(_downloadBasePathThumbs, hashPath, escapedUrl, width, location);
			}
			// SVG files are requested as their PNG rendering, so ".png" is appended.
			if (url.ToLower().EndsWith(".svg"))
			{
				url = url + ".png";
			}
			return url;
		}

		/// <summary>
		/// Returns 1 when saved, -1 when the data went past _maxImageSize, and 0 on any other
		/// error. In the -1 and error cases the partial file is deleted. The file goes under a
		/// subfolder named after the first character of filename.
		/// </summary>
		private int GetFile(string title, string filename, int width, bool commons)
		{
			string url = GetMediaUrl(title, width, commons ? "commons" : _languageCode);
			WebResponse webResponse = null;
			Stream webResponseStream = null;
			FileStream file = null;
			string localPath = null;
			try
			{
				string localDir = Path.Combine(commons ? _commonsDir : _localDir, filename[0].ToString());
				WebRequest request = WebRequest.Create(url);
				webResponse = request.GetResponse();
				// fetch filename from reply
				string newfilename = webResponse.ResponseUri.Segments[webResponse.ResponseUri.Segments.GetLength(0) - 1].ToLower();
				webResponseStream = webResponse.GetResponseStream();
				if (!Directory.Exists(localDir))
				{
					Directory.CreateDirectory(localDir);
				}
				localPath = Path.Combine(localDir, filename);
				file = File.Create(localPath);
			    var buffer = new byte[32767];
			    int amount = 0;
				int r = 0;
				while ((r = webResponseStream.Read(buffer, 0, buffer.Length)) > 0)
				{
					file.Write(buffer, 0, r);
					amount += r;
					// The check runs after each chunk is written, so up to one 32767-byte buffer
					// beyond the limit is written before the file is removed.
					if (amount > _maxImageSize)
					{
						// image too large, remove it
						file.Close();
						file = null;
						File.Delete(localPath);
						return -1;
					}
				}
				file.Close();
				file = null;
				return 1;
			}
			catch (WebException)
			{
				if (file != null)
				{
					file.Close();
					File.Delete(localPath);
				}
				return 0;
			}
			catch (Exception)
			{
				if (file != null)
				{
					file.Close();
					File.Delete(localPath);
				}
				return 0;
			}
			finally
			{
				if (webResponseStream != null)
				{
					webResponseStream.Close();
				}
				if (webResponse != null)
				{
					webResponse.Close();
				}
			}
		}

		/// <summary>
		/// Normalizes a title for duplicate checks: URL-decodes it, turns spaces into underscores
		/// and lowercases it, so "Foo%20Bar.JPG" becomes "foo_bar.jpg". It returns an empty string
		/// unless the name ends with jpg, jpeg, svg, png or gif. "x.svg" becomes "x.svg.png" to
		/// match the name the file is saved under.
		/// </summary>
		private string GetKey(string title)
		{
			string key = HttpUtility.UrlDecode(title).Replace(' ', '_').ToLower();
			if (!key.EndsWith("jpg") && !key.EndsWith("jpeg") && !key.EndsWith("svg")
				&& !key.EndsWith("png") && !key.EndsWith("gif"))
			{
				return string.Empty;
			}
			if (key.ToLower().EndsWith("svg"))
			{
				key = key + ".png";
			}
			return key;
		}

		private void WorkerThread()
		{
			// Runs until the list is exhausted or _cancel is set. An item that is already in
			// progress still finishes first.
			while (!_cancel)
			{
				// get next item from list
				_listAccess.WaitOne();
				if (_list.EndOfStream)
				{
					_listAccess.ReleaseMutex();
					return;
				}
				string title = _list.ReadLine().Trim();
				_listAccess.ReleaseMutex();
				if (title == string.Empty)
				{
					continue;
				}
				// see http://upload.wikimedia.org/wikipedia/de/thumb/d/df/Java.jpg/27px-Java.jpg
				// see http://en.wikipedia.org/wiki/Image:Grida_-_Geografik.svg
				string titleFixed = HttpUtility.UrlDecode(title).Replace(' ', '_');
				string key = GetKey(title);
				if (key == string.Empty)
				{
					continue;
				}

				if (_processedFilenames.Contains(key) == false)
				{
					// The key is claimed before the download, so other threads skip the same title
					// while it is being fetched.
					_processedFilenames.Add(key, null);
					// watch out for character encoding
					UTF8Encoding utf8 = new UTF8Encoding();
					// The local filename comes from the lowercased key, with *, :, <, > and any
					// byte outside 32–126 written as %XX.
					byte[] utf8Bytes = utf8.GetBytes(key);
					string escapedFilename = string.Empty;
					for (int i = 0; i < utf8Bytes.Length; i++)
					{
						byte b = utf8Bytes[i];
						// take care of urlencoding special characters
						bool urlEncodingNeeded = false;
						switch (b)
						{
							case 42: //*
							case 58: //:
							case 60: //<
							case 62: //>
								urlEncodingNeeded = true;
								break;
							default:
								if ((b < 32) || (b >= 127))
								{
									urlEncodingNeeded = true;
								}
								break;
						}
						if (urlEncodingNeeded)
						{
							escapedFilename = escapedFilename + "%" + b.ToString("X2");
						}
						else
						{
							escapedFilename = escapedFilename + (char)b;
						}
					}
					if (escapedFilename.ToLower().EndsWith("svg"))
					{
						escapedFilename = escapedFilename + ".png";
					}
					// try the shared repository first, then the local one
					int success = GetFile(titleFixed, escapedFilename, _thumbnailWidth, true);
					if (success == 0)
					{
						success = GetFile(titleFixed, escapedFilename, _thumbnailWidth, false);
					}
					if (success == 0)
					{
						// capitalize first letter of every word
						titleFixed = Capitalize(titleFixed);
						// try again
						success = GetFile(titleFixed, escapedFilename, _thumbnailWidth, true);
					}
					if (success == 0)
					{
						success = GetFile(titleFixed, escapedFilename, _thumbnailWidth, false);
					}
					// 0 == failure
					// 1 == success
					// -1 == too large
					switch (success)
					{
						case -1:
							_missingAccess.WaitOne();
							// The "L:" and "N:" prefixes are what the Go handler reads back from
							// missing.txt to count skipped and missing entries.
							_missingFiles.WriteLine("L:" + title);
							_missingAccess.ReleaseMutex();
							Interlocked.Increment(ref _skipped);
							break;
						case 0:
							_missingAccess.WaitOne();
							_missingFiles.WriteLine("N:" + title);
							_missingAccess.ReleaseMutex();
							Interlocked.Increment(ref _missing);
							break;
						case 1:
							Interlocked.Increment(ref _downloaded);
							break;
					}
					// _count includes every outcome, and the timer uses it for the percentage.
					Interlocked.Increment(ref _count);
				}
			}
		}

		private void timerStore_Tick(object sender, EventArgs e)
		{
			bool done = true;
			int i;
			for (i = 0; i < _workerThreads.GetLength(0); i++)
			{
				if (_workerThreads[i].ThreadState != ThreadState.Stopped)
				{
					done = false;
					break;
				}
			}
			// Polled every 500 ms. The percentage is _count/_entries, so 50 of 200 shows "25.00".
			textBoxState.Text = string.Format(@"{0} entries, {1} downloaded, to large/missing: {2}/{3}:{4}%", _entries, _downloaded, _skipped, _missing, ((float) _count/_entries*100.0f).ToString("F2"));
			if (done)
			{
				// These streams are closed only after every worker reports Stopped, so no thread
				// is still reading or writing them.
				_list.Close();
				_missingFiles.Close();
				timerStore.Enabled = false;
				buttonOK.Enabled = true;
				LogCR("Done.");
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.textBoxLog = new System.Windows.Forms.TextBox();
			this.textBoxState = new System.Windows.Forms.TextBox();
			this.timerStore = new System.Windows.Forms.Timer(this.components);
			this.labelThumbnailWidth = new System.Windows.Forms.Label();
			this.textBoxTumbnailWidth = new System.Windows.Forms.TextBox();
			this.labelPx = new System.Windows.Forms.Label();
			this.labelMaxImageSize = new System.Windows.Forms.Label();
			this.textBoxMaxImageSize = new System.Windows.Forms.TextBox();
			this.labelkB = new System.Windows.Forms.Label();
			this.labelLanguageCode = new System.Windows.Forms.Label();
			this.textBoxLanguageCode = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.buttonOK.Location = new System.Drawing.Point(486, 354);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 10;
			this.buttonOK.Text = "Go";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(567, 354);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 11;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// textBoxLog
			// 
			this.textBoxLog.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.textBoxLog.BackColor = System.Drawing.Color.White;
			this.textBoxLog.Location = new System.Drawing.Point(12, 84);
			this.textBoxLog.Multiline = true;
			this.textBoxLog.Name = "textBoxLog";
			this.textBoxLog.ReadOnly = true;
			this.textBoxLog.Size = new System.Drawing.Size(630, 264);
			this.textBoxLog.TabIndex = 8;
			// 
			// textBoxState
			// 
			this.textBoxState.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.textBoxState.BackColor = System.Drawing.Color.White;
			this.textBoxState.Location = new System.Drawing.Point(12, 356);
			this.textBoxState.Name = "textBoxState";
			this.textBoxState.ReadOnly = true;
			this.textBoxState.Size = new System.Drawing.Size(468, 20);
			this.textBoxState.TabIndex = 9;
			// 
			// timerStore
			// 
			this.timerStore.Interval = 500;
			this.timerStore.Tick += new System.EventHandler(this.timerStore_Tick);
			// 
			// labelThumbnailWidth
			// 
			this.labelThumbnailWidth.AutoSize = true;
			this.labelThumbnailWidth.Location = new System.Drawing.Point(12, 9);
			this.labelThumbnailWidth.Name = "labelThumbnailWidth";
			this.labelThumbnailWidth.Size = new System.Drawing.Size(87, 13);
			this.labelThumbnailWidth.TabIndex = 0;
			this.labelThumbnailWidth.Text = "Thumbnail width:";
			// 
			// textBoxTumbnailWidth
			// 
			this.textBoxTumbnailWidth.Location = new System.Drawing.Point(105, 6);
			this.textBoxTumbnailWidth.Name = "textBoxTumbnailWidth";
			this.textBoxTumbnailWidth.Size = new System.Drawing.Size(47, 20);
			this.textBoxTumbnailWidth.TabIndex = 1;
			this.textBoxTumbnailWidth.Text = "120";
			this.textBoxTumbnailWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labelPx
			// 
			this.labelPx.AutoSize = true;
			this.labelPx.Location = new System.Drawing.Point(158, 9);
			this.labelPx.Name = "labelPx";
			this.labelPx.Size = new System.Drawing.Size(18, 13);
			this.labelPx.TabIndex = 2;
			this.labelPx.Text = "px";
			// 
			// labelMaxImageSize
			// 
			this.labelMaxImageSize.AutoSize = true;
			this.labelMaxImageSize.Location = new System.Drawing.Point(12, 35);
			this.labelMaxImageSize.Name = "labelMaxImageSize";
			this.labelMaxImageSize.Size = new System.Drawing.Size(85, 13);
			this.labelMaxImageSize.TabIndex = 3;
			this.labelMaxImageSize.Text = "Max. image size:";
			// 
			// textBoxMaxImageSize
			// 
			this.textBoxMaxImageSize.Location = new System.Drawing.Point(105, 32);
			this.textBoxMaxImageSize.Name = "textBoxMaxImageSize";
			this.textBoxMaxImageSize.Size = new System.Drawing.Size(47, 20);
			this.textBoxMaxImageSize.TabIndex = 4;
			this.textBoxMaxImageSize.Text = "128";
			this.textBoxMaxImageSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labelkB
			// 
			this.labelkB.AutoSize = true;
			this.labelkB.Location = new System.Drawing.Point(158, 35);
			this.labelkB.Name = "labelkB";
			this.labelkB.Size = new System.Drawing.Size(20, 13);
			this.labelkB.TabIndex = 5;
			this.labelkB.Text = "kB";
			// 
			// labelLanguageCode
			// 
			this.labelLanguageCode.AutoSize = true;
			this.labelLanguageCode.Location = new System.Drawing.Point(12, 61);
			this.labelLanguageCode.Name = "labelLanguageCode";
			this.labelLanguageCode.Size = new System.Drawing.Size(85, 13);
			this.labelLanguageCode.TabIndex = 6;
			this.labelLanguageCode.Text = "Language code:";
			// 
			// textBoxLanguageCode
			// 
			this.textBoxLanguageCode.Location = new System.Drawing.Point(105, 58);
			this.textBoxLanguageCode.MaxLength = 2;
			this.textBoxLanguageCode.Name = "textBoxLanguageCode";
			this.textBoxLanguageCode.Size = new System.Drawing.Size(29, 20);
			this.textBoxLanguageCode.TabIndex = 7;
			this.textBoxLanguageCode.Text = "de";
			this.textBoxLanguageCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// FormMain
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(654, 389);
			this.Controls.Add(this.textBoxLanguageCode);
			this.Controls.Add(this.labelLanguageCode);
			this.Controls.Add(this.labelkB);
			this.Controls.Add(this.textBoxMaxImageSize);
			this.Controls.Add(this.labelMaxImageSize);
			this.Controls.Add(this.labelPx);
			this.Controls.Add(this.textBoxTumbnailWidth);
			this.Controls.Add(this.labelThumbnailWidth);
			this.Controls.Add(this.textBoxState);
			this.Controls.Add(this.textBoxLog);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Name = "FormMain";
			this.Text = "Image Getter";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
