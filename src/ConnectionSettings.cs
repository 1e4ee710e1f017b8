/*
 * Stores a set of connection values: two flags, a label, a primary and a fallback channel, and
 * input and output channel arrays. Each value has a pair of same-named methods, where the
 * parameterless one reads the field and the one-argument one overwrites it. The array setters keep
 * the caller's array reference, so later changes to that array show through.
 */
using JALBETIX.Windows.Forms;
internal sealed class ConnectionSettings : Operation
{
	private bool isActive;
	private bool isVisible;
	private Channel primaryChannel;
	private string label;
	private Channel[] inputChannels;
	private Channel[] outputChannels;
	private Channel fallbackChannel;
	public bool IsActive()
	{
		return this.isActive;
	}
	public void IsActive(bool value)
	{
		this.isActive = value;
	}
	public bool IsVisible()
	{
		return this.isVisible;
	}
	public void IsVisible(bool value)
	{
		this.isVisible = value;
	}
	public Channel PrimaryChannel()
	{
		return this.primaryChannel;
	}
	public void PrimaryChannel(Channel value)
	{
		this.primaryChannel = value;
	}
	public string Label()
	{
		return this.label;
	}
	public void Label(string value)
	{
		this.label = value;
	}
	public Channel[] InputChannels()
	{
		return this.inputChannels;
	}
	public void InputChannels(Channel[] value)
	{
		this.inputChannels = value;
	}
	public Channel[] OutputChannels()
	{
		return this.outputChannels;
	}
	public void OutputChannels(Channel[] value)
	{
		this.outputChannels = value;
	}
	public Channel FallbackChannel()
	{
		return this.fallbackChannel;
	}
	public void FallbackChannel(Channel value)
	{
		this.fallbackChannel = value;
	}
	/// <summary>
	/// Finishes at once with Completed and reads or changes none of the stored values.
	/// </summary>
	public override OperationResult Run()
	{
		return OperationResult.Completed;
	}
}
