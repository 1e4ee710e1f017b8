/// <summary>
/// A model's table of block ids. Blocks 1 to 4 are fixed (device header, name, the two password
/// blocks); the table numbers the others from 5 up in the order of the radio's memory, and its last
/// entry is the highest id the radio link reads and writes. The families' tables override entries
/// under their own names; the comment on each entry says which block it numbers.
/// </summary>
public class OptionsBase
{
    /// <summary>Extra block.</summary>
    public virtual byte GetLimit1()
    {
        return 30;
    }

    /// <summary>Status block (device status and placement).</summary>
    public virtual byte GetLimit2()
    {
        return 5;
    }

    /// <summary>Item list (key slots).</summary>
    public virtual byte GetLimit3()
    {
        return 6;
    }

    /// <summary>Placement block.</summary>
    public virtual byte GetLimit4()
    {
        return 7;
    }

    /// <summary>Entries (contacts).</summary>
    public virtual byte GetLimit5()
    {
        return 8;
    }

    /// <summary>Reserved block.</summary>
    public virtual byte GetLimit6()
    {
        return 9;
    }

    /// <summary>Channels block (the channel sink).</summary>
    public virtual byte GetLimit7()
    {
        return 10;
    }

    /// <summary>Reset block.</summary>
    public virtual byte GetLimit8()
    {
        return 11;
    }

    /// <summary>52-byte block.</summary>
    public virtual byte GetLimit9()
    {
        return 12;
    }

    /// <summary>56-byte block.</summary>
    public virtual byte GetLimit10()
    {
        return 13;
    }

    /// <summary>44-byte block.</summary>
    public virtual byte GetLimit11()
    {
        return 14;
    }

    /// <summary>Device names.</summary>
    public virtual byte GetLimit12()
    {
        return 15;
    }

    /// <summary>Name fields.</summary>
    public virtual byte GetLimit13()
    {
        return 16;
    }

    /// <summary>Channel settings.</summary>
    public virtual byte GetLimit14()
    {
        return 17;
    }

    /// <summary>Meter.</summary>
    public virtual byte GetLimit15()
    {
        return 18;
    }

    /// <summary>Flag block.</summary>
    public virtual byte GetLimit16()
    {
        return 19;
    }

    /// <summary>Basic privacy keys.</summary>
    public virtual byte GetLimit17()
    {
        return 20;
    }

    /// <summary>Advanced privacy keys.</summary>
    public virtual byte GetLimit18()
    {
        return 21;
    }

    /// <summary>Enhanced privacy keys.</summary>
    public virtual byte GetLimit19()
    {
        return 22;
    }

    public virtual byte Block236Id()
    {
        return 23;
    }

    public virtual byte Block44BId()
    {
        return 24;
    }

    /// <summary>Records (ID ranges).</summary>
    public virtual byte RecordsId()
    {
        return 25;
    }

    public virtual byte NodesId()
    {
        return 26;
    }

    public virtual byte NodesV2Id()
    {
        return 27;
    }

    /// <summary>Channel records; read before the node configuration, which refers to them.</summary>
    public virtual byte ChannelRecordsId()
    {
        return 28;
    }

    /// <summary>Node configuration.</summary>
    public virtual byte ConfigId()
    {
        return 29;
    }

    /// <summary>The highest block id.</summary>
    public virtual byte GetLimit20()
    {
        return 30;
    }
}
