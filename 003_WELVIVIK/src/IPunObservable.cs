/// <summary>
/// To be implemented by classes that are used as observed component on PhotonViews.
/// </summary>
/// <remarks>
/// Note that the script must be on the same GameObject as the PhotonView.
///
/// Classes that implement this interface can be marked as observed component on any PhotonView.
/// The methods defined are used as callbacks by the PUN.
///
/// Photon's efficient binary protocol will be used when Stream's SendNext and ReceiveNext
/// are used to write and read values.
///
/// \ingroup publicApi
/// </remarks>
public interface IPunObservable
{
    /// <summary>
    /// PUN calls this for the observed PhotonView. Values have to be read in the same order and
    /// types in which they were written.
    /// </summary>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}
