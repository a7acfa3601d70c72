namespace Cyletix.Pub
{
    /// <summary>
    /// The version check callbacks a caller hands to NXPatcherConfig.
    /// </summary>
    public interface ICheckVersionResultHandler
    {
        void OnCheckVersionResultOnResult(PatchInformation patchInfo);

        void OnCheckVersionResultOnError(Error error);
    }
}
