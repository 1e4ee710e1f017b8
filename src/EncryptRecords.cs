using System;
using System.Collections;
using JALBETIX.TR8500.BaseClass.Datas;

/// <summary>
/// Privacy key levels: basic keys (ASCII text), enhanced keys (hex) and advanced keys (long hex).
/// </summary>
public enum EncryptionKind
{
    Basic = 0,
    Enhanced = 1,
    Advanced = 2,
}

/// <summary>
/// The privacy keys of one level, up to a count, with ids in a range. A key added with an id
/// outside the range, or with an id already taken, gets the lowest free id of the range.
/// </summary>
public sealed class EncryptRecords : CollectionBase
{
    private readonly int capacity;
    private readonly EncryptionKind kind;
    private readonly int minId;
    private readonly int maxId;

    /// <summary>
    /// range holds the lowest and the highest id. The caption and the key length the families
    /// pass are not read back.
    /// </summary>
    public EncryptRecords(string caption, int capacity, EncryptionKind kind, int keyLength, int[] range)
    {
        this.capacity = capacity;
        this.kind = kind;
        this.minId = range[0];
        this.maxId = range[1];
    }

    public EncryptionKind Kind()
    {
        return this.kind;
    }

    /// <summary>
    /// False, and nothing added, for a null key, a full list or a range without a free id.
    /// </summary>
    public bool Add(EncryptData record)
    {
        if (record == null || this.Count >= this.capacity)
        {
            return false;
        }
        if (record.ID < this.minId || record.ID > this.maxId || this.Find(record.ID) != null)
        {
            int id = this.minId;
            while (id <= this.maxId && this.Find(id) != null)
            {
                id++;
            }
            if (id > this.maxId)
            {
                return false;
            }
            record.ID = id;
        }
        this.InnerList.Add(record);
        return true;
    }

    /// <summary>
    /// The key with the id, or null.
    /// </summary>
    public EncryptData Find(int id)
    {
        foreach (EncryptData record in this.InnerList)
        {
            if (record.ID == id)
            {
                return record;
            }
        }
        return null;
    }
}
