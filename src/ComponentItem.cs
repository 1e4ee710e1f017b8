using System;
using System.Collections.Generic;

/// <summary>
/// An entry of a zone or name list: an id, a name and the channels it holds; Referenced marks an
/// entry that some list refers to.
/// </summary>
public class ComponentItem
{
    private int id;
    private string name;
    private readonly List<IdGenerator> channels = new List<IdGenerator>();
    private bool referenced;

    public ComponentItem()
    {
        this.name = String.Empty;
    }

    public int Id { get { return this.id; } }
    public short GetId() { return (short)this.id; }
    public void SetId(int value) { this.id = value; }

    public string GetName() { return this.name; }
    public void SetName(string value) { this.name = value; }

    public List<IdGenerator> GetChannels() { return this.channels; }

    public bool Referenced { get { return this.referenced; } set { this.referenced = value; } }
}

/// <summary>
/// A device entry of the buffered list: kind, id, name and a 24-bit equipment id that also splits
/// into a system id and a number. It is a ComponentItem, so the reference scan can walk the
/// buffered list like the other lists.
/// </summary>
public sealed class DeviceEntry : ComponentItem
{
    private int type;
    private int equId;
    private int sysId;
    private int numberId;

    public int Type { get { return this.type; } set { this.type = value; } }
    public int ID { get { return this.Id; } set { this.SetId(value); } }
    public string Name { get { return this.GetName(); } set { this.SetName(value); } }
    public int EquID { get { return this.equId; } set { this.equId = value; } }
    public int SysID { get { return this.sysId; } set { this.sysId = value; } }
    public int NumberID { get { return this.numberId; } set { this.numberId = value; } }
}
