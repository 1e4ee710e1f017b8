/// <summary>
/// One channel of a connection (ConnectionSettings); the connection holds it as given.
/// </summary>
internal sealed class Channel
{
}
