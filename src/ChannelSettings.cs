/*
 * Holds a channel's enable flag, a key string and two second counts. The constructor starts it
 * disabled, with a key of 32 'F' characters, a 720-second poll and a 3600-second cache; the
 * setters store any value, null or negative included.
 */
using System;

public sealed class ChannelSettings
{
  Boolean  _enabled;
  String   _key;
  Int32    _pollSeconds;
  Int32    _cacheSeconds;

  public ChannelSettings()
  {
    this.SetEnabled( false );
    this.SetKey( String.Empty.PadRight(32, 'F') );
    this.SetPollSeconds( 720 );
    this.SetCacheSeconds( 3600 );
  }

  public Boolean GetEnabled()
  {
    return this._enabled;
  }

  public void SetEnabled( Boolean value )
  {
    this._enabled = value;
  }

  public String GetKey()
  {
    return _key;
  }

  public void SetKey( String value )
  {
    _key = value;
  }

  public Int32 GetPollSeconds()
  {
    return _pollSeconds;
  }

  public void SetPollSeconds( Int32 value )
  {
    _pollSeconds = value;
  }

  public Int32 GetCacheSeconds()
  {
    return _cacheSeconds;
  }

  public void SetCacheSeconds( Int32 value )
  {
    _cacheSeconds = value;
  }
}
