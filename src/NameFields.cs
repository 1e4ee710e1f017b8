using System;

/// <summary>
/// The name block (100 bytes in the first layout, 200 in the second): a title with two ids, and in
/// the second layout a subtitle and a style. The writer's names (GetName, GetAccountNumber,
/// GetDeviceType, GetServerName, GetServerNumber) read the fields the reader sets.
/// </summary>
public sealed class NameFields
{
    private string title;      // @0
    private int titleId;       // u16 @96
    private int subtitleId;    // u16 @98
    private string subtitle;   // @100 (second layout)
    private int style;         // u16 @196 (second layout)

    public NameFields()
    {
        this.title = String.Empty;
        this.subtitle = String.Empty;
    }

    public string GetName() { return this.title; }
    public void SetTitle(string value) { this.title = value; }

    public int GetAccountNumber() { return this.titleId; }
    public void SetTitleId(int value) { this.titleId = value; }

    public int GetDeviceType() { return this.subtitleId; }
    public void SetSubtitleId(int value) { this.subtitleId = value; }

    public string GetServerName() { return this.subtitle; }
    public void SetSubtitle(string value) { this.subtitle = value; }

    public int GetServerNumber() { return this.style; }
    public void SetStyle(int value) { this.style = value; }
}
