/// <summary>
/// Wraps one int that GetValue reads and SetValue replaces without checks.
/// </summary>
internal sealed class CounterHolder
{
  int   _value;

#region Public API

  public int GetValue()
  {
    return  _value;
  }

  public void SetValue(int value)
  {
    _value  =  value;
  }

#endregion
}
