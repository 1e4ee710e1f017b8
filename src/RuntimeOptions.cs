/// <summary>
/// Plain holder for runtime option values. No range checks are done; every value is stored as
/// given.
/// </summary>
public sealed class RuntimeOptions
{
	private bool enabled;
	private int mode;
	private int offset;
	private int length;
	private int step;
	private long[] marks;

	public bool Enabled
	{
		get { return enabled; }
		set { enabled = value; }
	}

	public int Mode
	{
		get { return mode; }
		set { mode = value; }
	}

	public int Offset
	{
		get { return offset; }
		set { offset = value; }
	}

	public int Length
	{
		get { return length; }
		set { length = value; }
	}

	public int Step
	{
		get { return step; }
		set { step = value; }
	}

	/// <summary>
	/// The array reference is stored and returned as is, so callers share the same array.
	/// </summary>
	public long[] Marks
	{
		get { return marks; }
		set { marks = value; }
	}
}
