using System;
using System.Text;

public sealed class AsciiCode : ChannelBase
{
  public AsciiCode()
  {
    Name                =  ResourceStrings.GetString( 3864 );
    // Code and the SetCodeNumber call are both derived from CodeNumber, so set CodeNumber first if
    // it ever changes.
    CodeNumber          =  256;
    Code                =  Encoding.ASCII.GetString( new Byte[] { (Byte)CodeNumber } );
    SetCodeNumber( CodeNumber );
  }
}
