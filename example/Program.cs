// Uploads and downloads the files named on the command line on stand-in controls, and prints what
// the library's event handlers receive.
using System;
using XUPLOADLib;

static class Program
{
    /// <summary>
    /// Drives the upload provider and then the download provider through the same cycle: make a
    /// control for one event interface, add handlers, raise events through Raise, then remove the
    /// handlers and dispose the provider.
    /// </summary>
    static void Main(string[] args)
    {
        // The interface's GUID is the only one this control's FindConnectionPoint accepts, so it
        // must match the event interface of the provider built on the next line.
        var uploadControl = new ControlStandIn(typeof(_IUploadCtlEvents));
        var upload = ControlStandIn.EventsOf<_IUploadCtlEvents_Event>(uploadControl);
        // Handlers are kept in locals so that the same delegate instances reach the remove calls
        // below; removing a delegate that was never added leaves the sinks as they were.
        _IUploadCtlEvents_UploadStartEventHandler start = () => Console.WriteLine("UploadStart");
        _IUploadCtlEvents_UploadFileEventHandler file = name => Console.WriteLine("UploadFile " + name);
        _IUploadCtlEvents_UploadProgressEventHandler progress = (done, total) => Console.WriteLine($"UploadProgress {done}/{total}");
        _IUploadCtlEvents_ServerReplyEventHandler reply = text => Console.WriteLine("ServerReply " + text);
        _IUploadCtlEvents_ErrorEventHandler error = (code, text) => Console.WriteLine($"Error {code} {text}");
        _IUploadCtlEvents_UploadFinishEventHandler finish = () => Console.WriteLine("UploadFinish");
        upload.add_UploadStart(start);
        upload.add_UploadFile(file);
        upload.add_UploadProgress(progress);
        upload.add_ServerReply(reply);
        upload.add_Error(error);
        upload.add_UploadFinish(finish);

        uploadControl.Raise<_IUploadCtlEvents>(sink => sink.UploadStart());
        // Raise runs each lambda before the loop moves on, so the captured i is still the current
        // value; with two arguments the progress values are 1/2 and then 2/2.
        for (short i = 0; i < args.Length; i++)
        {
            uploadControl.Raise<_IUploadCtlEvents>(sink => sink.UploadFile(args[i]));
            uploadControl.Raise<_IUploadCtlEvents>(sink => sink.UploadProgress((short)(i + 1), (short)args.Length));
        }
        uploadControl.Raise<_IUploadCtlEvents>(sink => sink.ServerReply("received " + args.Length + " files"));
        // Error is raised only when no files were named, with code 1; the ServerReply above then
        // reads "received 0 files".
        if (args.Length == 0)
            uploadControl.Raise<_IUploadCtlEvents>(sink => sink.Error(1, "no files selected"));
        uploadControl.Raise<_IUploadCtlEvents>(sink => sink.UploadFinish());

        // Each remove takes away one advised sink, so the Dispose that follows finds none left to
        // unadvise.
        upload.remove_UploadStart(start);
        upload.remove_UploadFile(file);
        upload.remove_UploadProgress(progress);
        upload.remove_ServerReply(reply);
        upload.remove_Error(error);
        upload.remove_UploadFinish(finish);
        ((IDisposable)upload).Dispose();

        // A separate control is needed because the upload control accepts only the upload
        // interface's GUID and would answer the download provider's first add with
        // CONNECT_E_NOCONNECTION.
        var downloadControl = new ControlStandIn(typeof(_IDownloadCtlEvents));
        var download = ControlStandIn.EventsOf<_IDownloadCtlEvents_Event>(downloadControl);
        _IDownloadCtlEvents_DownloadProgressEventHandler downloadProgress = (done, total) => Console.WriteLine($"DownloadProgress {done}/{total}");
        _IDownloadCtlEvents_DoneEventHandler downloadDone = () => Console.WriteLine("Done");
        _IDownloadCtlEvents_ErrorEventHandler downloadError = (a, b, c) => Console.WriteLine($"Error {a}, {b}, {c}");
        download.add_DownloadProgress(downloadProgress);
        download.add_Done(downloadDone);
        download.add_Error(downloadError);
        // Counts the same way as the upload loop, reading the captured i while Raise runs.
        for (short i = 0; i < args.Length; i++)
            downloadControl.Raise<_IDownloadCtlEvents>(sink => sink.DownloadProgress((short)(i + 1), (short)args.Length));
        if (args.Length == 0)
            downloadControl.Raise<_IDownloadCtlEvents>(sink => sink.Error("1", "no files", "nothing to download"));
        // Done is raised whether or not any files were named.
        downloadControl.Raise<_IDownloadCtlEvents>(sink => sink.Done());

        download.remove_DownloadProgress(downloadProgress);
        download.remove_Done(downloadDone);
        download.remove_Error(downloadError);
        ((IDisposable)download).Dispose();
    }
}
