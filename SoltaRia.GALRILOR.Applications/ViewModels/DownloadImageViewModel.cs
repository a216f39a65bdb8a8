/*
 * Downloads a file from a web address to a local path while a modal window shows its size, speed
 * and progress. Download starts DownloadAsync and shows the window until DownloadAsync closes it
 * in its finally block, or until it is closed by hand. It then cancels the token, which stops a
 * download still running, and reports the error text that DownloadAsync returned. Completed is set
 * only after the whole body was written, and a file created by a failed or cancelled download is
 * deleted.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// Downloads an image from a web address to a file, showing its size, speed and progress.
    /// Closing the window stops the download.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class DownloadImageViewModel : ViewModel<IDownloadImageView>
    {
        /// <summary>
        /// One HttpClient serves every instance, since it is meant to be reused across requests.
        /// </summary>
        private static readonly HttpClient client = new HttpClient();
        private readonly IQuestionService questionService;
        private string filePath;
        private string localPath;
        private string speed;
        private long size;
        private long downloaded;
        private double progress;

        [ImportingConstructor]
        public DownloadImageViewModel(IDownloadImageView view, IQuestionService questionService) : base(view)
        {
            this.questionService = questionService;
        }

        public string FilePath
        {
            get { return filePath; }
            set { SetProperty(ref filePath, value); }
        }

        public string LocalPath
        {
            get { return localPath; }
            set { SetProperty(ref localPath, value); }
        }

        public string Speed
        {
            get { return speed; }
            private set { SetProperty(ref speed, value); }
        }

        public long Size
        {
            get { return size; }
            private set { SetProperty(ref size, value); }
        }

        public long Downloaded
        {
            get { return downloaded; }
            private set { SetProperty(ref downloaded, value); }
        }

        public double Progress
        {
            get { return progress; }
            private set { SetProperty(ref progress, value); }
        }

        /// <summary>
        /// Whether the last DownloadAsync wrote the whole response to the file.
        /// </summary>
        public bool Completed { get; private set; }

        /// <summary>
        /// Downloads the image at the address to the file while the window shows the progress;
        /// true when the whole image was saved, else the error is told.
        /// </summary>
        public bool Download(string address, string path, object owner)
        {
            FilePath = address;
            LocalPath = path;
            string error;
            using (var cancel = new CancellationTokenSource())
            {
                Task<string> task = DownloadAsync(cancel.Token);
                // When the task has already finished, no window is shown, because its Close call
                // has already run and nothing would close the window.
                if (!task.IsCompleted)
                {
                    ViewCore.ShowDialog(owner);
                }
                // Cancelling once the window is closed stops a download ended by closing it; for a
                // task that has finished, it does nothing.
                cancel.Cancel();
                // A task still running after the cancel gives no error here, so nothing is shown
                // for it.
                error = task.IsCompleted ? task.Result : null;
            }
            if (error != null)
            {
                questionService.ShowError(error);
            }
            // Only Completed decides the result, so a cancelled or failed download returns false.
            return Completed;
        }

        /// <summary>
        /// Downloads FilePath to LocalPath and closes the window; returns the error, or null.
        /// A file left incomplete is deleted.
        /// </summary>
        public async Task<string> DownloadAsync(CancellationToken token)
        {
            Completed = false;
            bool created = false;
            try
            {
                // ResponseHeadersRead returns once the headers arrive, so the body is streamed to
                // the file rather than buffered in memory first.
                using (HttpResponseMessage response = await client.GetAsync(FilePath, HttpCompletionOption.ResponseHeadersRead, token))
                {
                    // A status other than success throws HttpRequestException, which the catch
                    // below turns into the error text.
                    response.EnsureSuccessStatusCode();
                    // Size is 0 when the response has no Content-Length.
                    Size = response.Content.Headers.ContentLength ?? 0;
                    Stopwatch watch = Stopwatch.StartNew();
                    using (Stream input = await response.Content.ReadAsStreamAsync(token))
                    using (Stream output = File.Create(LocalPath))
                    {
                        // Set only once File.Create has succeeded, so the catch deletes nothing
                        // but a file this call made.
                        created = true;
                        var buffer = new byte[81920];
                        int read;
                        while ((read = await input.ReadAsync(buffer, 0, buffer.Length, token)) > 0)
                        {
                            await output.WriteAsync(buffer, 0, read, token);
                            Downloaded += read;
                            // With an unknown size the progress stays 0; with 512000 of 1024000
                            // bytes it is 50.
                            Progress = Size > 0 ? 100.0 * Downloaded / Size : 0;
                            // KB per second since the headers arrived, with a 1 ms floor so it
                            // never divides by zero; 2048000 bytes after 2 s gives 2000 KB/s.
                            Speed = string.Format("{0:0} KB/s", Downloaded / 1024.0 / Math.Max(watch.Elapsed.TotalSeconds, 0.001));
                        }
                    }
                }
                // Reached only after both streams are disposed, so the file is complete and
                // closed.
                Completed = true;
                return null;
            }
            catch (Exception e) when (e is HttpRequestException || e is IOException || e is OperationCanceledException
                || e is InvalidOperationException || e is UnauthorizedAccessException)
            {
                // Only HTTP, I/O, cancellation, invalid operation and access errors are caught and
                // returned as text; any other exception leaves the task faulted.
                if (created)
                {
                    File.Delete(LocalPath);
                }
                return e.Message;
            }
            finally
            {
                // Closing in every outcome ends the modal window that Download shows.
                ViewCore.Close();
            }
        }
    }
}
