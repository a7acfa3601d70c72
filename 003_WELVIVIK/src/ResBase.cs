/// <summary>
/// Empty base type passed to LFAPIRequest's response and error callbacks.
/// </summary>
public class ResBase
{
}
