using System;

public sealed class ToneOptions : Converter
{
  /// <summary>
  /// Both lists are static and shared by every ToneOptions instance: the standard tables.
  /// </summary>
  static  String[]  _ctcssList  =  DefaultValue.tones;
  static  String[]  _dcsList    =  DefaultValue.digitalCodes;

  /// <summary>
  /// Fixed capability flags: every instance reports the same chip and allows none, inverted and
  /// custom codes.
  /// </summary>
  public override  SubAudioKind  SubAudioChip { get { return  SubAudioKind.TI_CC1101; } }
  public override  Boolean    NoneEnable     { get { return  true; } }
  public override  Boolean    InvertEnable   { get { return  true; } }
  public override  Boolean    CustomizeEnable { get { return  true; } }
  public override  String[]   listCTCS       { get { return  _ctcssList; } }
  public override  String[]   listDCS        { get { return  _dcsList; } }
}
