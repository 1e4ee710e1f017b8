/// <summary>
/// Base for a unit of work; each subclass supplies Run, which returns an OperationResult.
/// </summary>
internal abstract class Operation {
    public abstract OperationResult Run();
}
