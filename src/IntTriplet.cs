/// <summary>
/// Holds three independent integers as a mutable value type with public fields.
/// </summary>
public struct IntTriplet
{
	public int FirstValue;
	
	public int SecondValue;
	
	public int ThirdValue;
	
	public IntTriplet(int first, int second, int third)
	{
		FirstValue = first;
		SecondValue = second;
		ThirdValue = third;
	}
}
