/// <summary>
/// Pairs a DataType with a name, both set by the constructor and not changeable from outside the
/// class afterward.
/// </summary>
public sealed class TypedName
{
	private DataType type;
	
	private string name;
	
	public TypedName(DataType type, string name)
	{
		Type = type;
		Name = name;
	}
	
	public DataType Type
	{
		get
		{
			return type;
		}
		private set
		{
			type = value;
		}
	}
	
	public string Name
	{
		get
		{
			return name;
		}
		private set
		{
			name = value;
		}
	}
}
