/// <summary>
/// Store header that adds nothing to the shared ShellHeader behaviour.
/// </summary>
public class StoreHeader : ShellHeader
{
}
