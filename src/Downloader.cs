/*
 * Declares the callback signature used to report download progress events.
 */
namespace PSXVCD
{
    public delegate void DownloadProgressHandler(object sender, DownloadEventArgs e);
}
