using System.Collections.Generic;

namespace Cyletix.Pub
{
    /// <summary>
    /// The download callbacks a caller hands to NXPatcherConfig.
    /// </summary>
    public interface IDownloadResultHandler
    {
        void OnDownloadResultOnProgress(PatchInformation patchInfo);

        void OnDownloadResultOnComplete(Dictionary<string, string> files);

        void OnDownloadResultOnStop();

        void OnDownloadResultOnError(Error error, FilesInfo filesInfo);
    }
}
