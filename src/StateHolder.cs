/// <summary>
/// Stores a retry count and an enabled flag through plain getters and setters, with no validation
/// or link between them.
/// </summary>
internal sealed class StateHolder
{
	private int retryCount;
	
	private bool enabled;
	
	public int GetRetryCount()
	{
		return retryCount;
	}
	
	public void SetRetryCount(int value)
	{
		retryCount = value;
	}
	
	public bool IsEnabled()
	{
		return enabled;
	}
	
	public void SetEnabled(bool value)
	{
		enabled = value;
	}
}
