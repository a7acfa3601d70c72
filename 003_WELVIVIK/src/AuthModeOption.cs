/// <summary>
/// Three authentication modes, valued 0, 1 and 2: Auth, AuthOnce and AuthOnceWss.
/// </summary>
public enum AuthModeOption
{
    Auth,
    AuthOnce,
    AuthOnceWss
}
