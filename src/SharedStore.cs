/*
 * GetShared lazily creates one CacheSource under a type-wide lock and wraps it in a new
 * CacheHandle on each call; GetResourceStream opens the named manifest resource once per thread.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

internal sealed class SharedStore
{
  [ThreadStatic]
  static  Stream          _resourceStream;
  static  CacheSource     _source;

  [MethodImpl( MethodImplOptions.Synchronized )]
  public static CacheHandle GetShared()
  {
    if( _source != null )
        return new CacheHandle( _source );

    _source  =  new  CacheSource();
      return new CacheHandle( _source );
  }

  public static  Stream  GetResourceStream()
  {
    if( _resourceStream != null )
      return _resourceStream;

    _resourceStream  =  typeof( SharedStore ).Assembly.GetManifestResourceStream( "814575fd5a124115959efb07d5d6f1bf" );
    return _resourceStream;
  }
}
