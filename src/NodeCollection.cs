/// <summary>
/// The node part of a model, one per host.
/// </summary>
public abstract class NodeCollection
{
}
