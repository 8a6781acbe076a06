/*
 * Streams a file from an address into a folder, one fixed-size chunk at a time, raising
 * ProgressChanged after each chunk and DownloadComplete once the read loop ends without a cancel.
 * Cancel sets a flag that the loop checks before each read; the partial file is then deleted.
 */
using System;
using System.IO;
using System.Net;

namespace QuanoLix.easySuite.Controllers.InternetController
{
	public delegate void DownloadProgressHandler(object sender, DownloadEventArgs e);

	/// <summary>
	/// Downloads one file into a folder, under the last part of its address (after the last '/'),
	/// reporting progress as it reads; Cancel stops the download and removes the part written.
	/// </summary>
	public class FileDownloader
	{
		private const int BUFFER_SIZE = 8192;
		private bool isCancelled = false;

		public event EventHandler DownloadComplete;
		public event DownloadProgressHandler ProgressChanged;

		public FileDownloader()
		{}

		public void Download(string url, string destinationFolder)
		{
			isCancelled = false;
			// Takes the text after the last '/', so ".../files/setup.zip" is saved as "setup.zip".
			string fileName = url.Substring(url.LastIndexOf('/') + 1);
			string filePath = Path.Combine(destinationFolder, fileName);
			Directory.CreateDirectory(destinationFolder);

			WebRequest request = WebRequest.Create(url);
			using (WebResponse response = request.GetResponse())
			using (Stream input = response.GetResponseStream())
			using (FileStream output = new FileStream(filePath, FileMode.Create, FileAccess.Write))
			{
				long totalFileSize = response.ContentLength;
				long currentFileSize = 0;
				byte[] buffer = new byte[BUFFER_SIZE];
				int read;
				while (!isCancelled && (read = input.Read(buffer, 0, buffer.Length)) > 0)
				{
					output.Write(buffer, 0, read);
					currentFileSize += read;
					// ContentLength is -1 when the server sends no length, so no progress is
					// reported then, though the file is still written.
					if (ProgressChanged != null && totalFileSize > 0)
					{
						ProgressChanged(this, new DownloadEventArgs(totalFileSize, currentFileSize));
					}
				}
			}

			// The streams are closed by this point, so the partial file can be deleted;
			// DownloadComplete is not raised after a cancel.
			if (isCancelled)
			{
				File.Delete(filePath);
				return;
			}
			if (DownloadComplete != null)
			{
				DownloadComplete(this, EventArgs.Empty);
			}
		}

		public void Cancel()
		{
			isCancelled = true;
		}
	}
}
