/// <summary>
/// The one cache object SharedStore shares between its handles.
/// </summary>
internal sealed class CacheSource
{
}

/// <summary>
/// A handle on SharedStore's shared CacheSource.
/// </summary>
internal sealed class CacheHandle
{
    private readonly CacheSource source;

    public CacheHandle(CacheSource source)
    {
        this.source = source;
    }
}
