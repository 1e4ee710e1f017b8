using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// A sub-audio code table: CTCSS tones (whole hertz and tenths, as "88.5"), DCS codes (D, three
/// octal digits, N for normal or I for inverted, as "D023N") and the none code. On the radio a code
/// is a triplet (kind, whole, suffix): kind 0 none, 1 a tone with its whole hertz and tenths, 2 a
/// DCS code with its digits read as a number and 0 for N, 1 for I.
/// </summary>
public abstract class Converter
{
    private const int NoneKind = 0;
    private const int ToneKind = 1;
    private const int DigitalKind = 2;
    // Sub-audio tones lie below 300 Hz.
    private const decimal ToneLimit = 300m;

    public abstract SubAudioKind SubAudioChip { get; }
    public abstract bool NoneEnable { get; }
    public abstract bool InvertEnable { get; }
    public abstract bool CustomizeEnable { get; }
    public abstract string[] listCTCS { get; }
    public abstract string[] listDCS { get; }

    public static string NoneCode
    {
        get { return ResourceStrings2.GetString(-231503991); }
    }

    /// <summary>
    /// Splits a code's text into its triplet. Text that is no tone and no DCS code is the none code.
    /// </summary>
    public static IntTriplet ParseCode(string text)
    {
        string code = text == null ? string.Empty : text.Trim().ToUpperInvariant();
        string prefix = ResourceStrings2.GetString(-231502297);
        if (code.StartsWith(prefix, StringComparison.Ordinal))
        {
            string digits = code.Substring(prefix.Length);
            int suffix = 0;
            if (digits.EndsWith(ResourceStrings2.GetString(-231502313), StringComparison.Ordinal))
            {
                suffix = 1;
                digits = digits.Substring(0, digits.Length - 1);
            }
            else if (digits.EndsWith(ResourceStrings2.GetString(-231502305), StringComparison.Ordinal))
            {
                digits = digits.Substring(0, digits.Length - 1);
            }
            if (digits.Length > 0 && digits.Length <= 3 && digits.Trim('0', '1', '2', '3', '4', '5', '6', '7').Length == 0)
            {
                return new IntTriplet(DigitalKind, int.Parse(digits, CultureInfo.InvariantCulture), suffix);
            }
            return new IntTriplet(NoneKind, 0, 0);
        }
        decimal tone;
        string invariant = code.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".");
        if (decimal.TryParse(invariant, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out tone) && tone > 0m && tone < ToneLimit)
        {
            int tenths = (int)Math.Round(tone * 10m, MidpointRounding.AwayFromZero);
            return new IntTriplet(ToneKind, tenths / 10, tenths % 10);
        }
        return new IntTriplet(NoneKind, 0, 0);
    }

    /// <summary>
    /// The text of a code's triplet, the reverse of ParseCode: a tone in the current culture's
    /// decimal notation, a DCS code with its letters, anything else the none code.
    /// </summary>
    public static string ToDecimal(IntTriplet code)
    {
        if (code.FirstValue == ToneKind && code.SecondValue > 0 && code.ThirdValue >= 0 && code.ThirdValue <= 9)
        {
            return code.SecondValue.ToString(CultureInfo.InvariantCulture) + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + code.ThirdValue.ToString(CultureInfo.InvariantCulture);
        }
        if (code.FirstValue == DigitalKind && code.SecondValue >= 0 && code.SecondValue <= 777)
        {
            string letter = ResourceStrings2.GetString(code.ThirdValue == 1 ? -231502313 : -231502305);
            return ResourceStrings2.GetString(-231502297) + code.SecondValue.ToString("000", CultureInfo.InvariantCulture) + letter;
        }
        return NoneCode;
    }

    public static bool IsDigitalCode(string text)
    {
        return ParseCode(text).FirstValue == DigitalKind;
    }

    public static bool IsNoneCode(string text)
    {
        return ParseCode(text).FirstValue == NoneKind;
    }

    /// <summary>
    /// The codes to choose from: the none code when the table allows it, every tone, every DCS code,
    /// then every inverted DCS code when the table allows inversion.
    /// </summary>
    public object[] GetCodes()
    {
        List<object> codes = new List<object>();
        if (this.NoneEnable)
        {
            codes.Add(NoneCode);
        }
        foreach (string tone in this.listCTCS ?? new string[0])
        {
            codes.Add(ToDecimal(ParseCode(tone)));
        }
        foreach (string digits in this.listDCS ?? new string[0])
        {
            codes.Add(ToDecimal(ParseCode(ResourceStrings2.GetString(-231502297) + digits)));
        }
        if (this.InvertEnable)
        {
            foreach (string digits in this.listDCS ?? new string[0])
            {
                codes.Add(ToDecimal(ParseCode(ResourceStrings2.GetString(-231502297) + digits + ResourceStrings2.GetString(-231502313))));
            }
        }
        return codes.ToArray();
    }

    /// <summary>
    /// Puts typed text into the table's form. A code the table does not list is kept only when the
    /// table takes custom codes; an inverted code needs inversion; anything else becomes the none code.
    /// </summary>
    public string Normalize(string text)
    {
        IntTriplet code = ParseCode(text);
        if (code.FirstValue == NoneKind || (code.FirstValue == DigitalKind && code.ThirdValue == 1 && !this.InvertEnable))
        {
            return NoneCode;
        }
        string normal = ToDecimal(code);
        if (this.CustomizeEnable || Array.IndexOf(this.GetCodes(), normal) >= 0)
        {
            return normal;
        }
        return NoneCode;
    }
}

/// <summary>
/// The chip that makes a table's sub-audio signals.
/// </summary>
public enum SubAudioKind
{
    TI_CC1101
}
