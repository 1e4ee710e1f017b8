/*
 * Holds two data types: ItemGroup, a named, sortable group record with a kind, ID, group number,
 * lock and temporary flags, a layout label and an item collection, and ConnectionOptions, a set of
 * connection and command settings with defaults. For ItemGroup, the kind decides where the
 * collection lives. For TR_8500, both GetItems and SetItems route to the one static sharedItems
 * instance, so the kind must be set before SetItems is called, and all such groups see the same
 * colour state. A static folderRoot group is built once and is the template that GetDefaultNamed
 * clones.
 */
using System;

/// <summary>
/// Group with a kind, ID, name and group number. Groups of kind TR_8500 never own a collection;
/// they all share the static sharedItems.
/// </summary>
public sealed class ItemGroup : ICloneable, IComparable
{
    #region 字段
    private ItemColor items;
    /// <summary>
    /// Built once by the static constructor. GetDefaultGroup returns this same instance, so any
    /// change made through it is seen by every later caller.
    /// </summary>
    static ItemGroup folderRoot;
    public static int DefaultColor = 0xFFFCDF;
    public static int WhiteColor = 0xFFFFFF;
    /// <summary>
    /// Static field initializers run before the static constructor body, so this collection already
    /// exists when folderRoot is built. It is the only collection a TR_8500 group returns from
    /// GetItems.
    /// </summary>
    private static ItemColor sharedItems = new ItemColor(0xFFFFFF);
    private bool isLocked;
    private bool isTemporary;
    private LabelBase nodeLine;
    /// <summary>
    /// 类型
    /// </summary>
    private ComponentIndex type;
    /// <summary>
    /// ID号
    /// </summary>
    private int id;
    /// <summary>
    /// 名称
    /// </summary>
    private string name;

    /// <summary>
    /// 组号
    /// </summary>
    private int groupID;
    #endregion

    #region 构造
    /// <summary>
    /// 静态构造函数
    /// </summary>
    static ItemGroup()
    {
        folderRoot = new ItemGroup();
        folderRoot.SetKind(ComponentIndex.Unknow);
        folderRoot.Name = ResourceStrings.GetString(6405);
        folderRoot.ID = ItemGroup.DefaultId(); 
    }
    /// <summary>
    /// 构造函数
    /// </summary>
    public ItemGroup()
    {
        // SetItems runs before any kind is set, so its check sees the kind's default value and
        // stores this new collection. If SetKind later sets TR_8500, the field keeps this
        // collection, but GetItems returns sharedItems instead.
        this.SetItems(new ItemColor());
        this.GroupID = ItemGroup.DefaultGroupId();
    }

    public ItemGroup(ComponentIndex nodeType)
    {
        // The kind is set first because SetItems reads it. For TR_8500, SetItems stores
        // sharedItems whatever value it is given.
        this.SetKind(nodeType);
        // TR_8500 groups get sharedItems. Every other kind gets its own empty collection.
        if (nodeType == ComponentIndex.TR_8500)
        {
            this.SetItems(ItemGroup.GetEmptyItems());
        }
        else
        {
            this.SetItems(new ItemColor());
        }
        this.GroupID = ItemGroup.DefaultGroupId();
    }
    public ItemGroup(ComponentIndex nodeType ,bool isLocked ,bool isTemporary)
    {
        this.SetKind(nodeType);
        this.SetLocked(isLocked);
        this.SetTemporary(isTemporary);

        if (nodeType == ComponentIndex.TR_8500)
        {
            this.SetItems(ItemGroup.GetEmptyItems());
        }
        else
        {
            this.SetItems(new ItemColor());
        }
        this.GroupID = ItemGroup.DefaultGroupId();
    }
    #endregion

    #region 方法
    /// <summary>
    /// 获取一个Group ID
    /// </summary>
    /// <returns></returns>
    internal static int DefaultGroupId()
    {
        return 0xffff;
    }
    /// <summary>
    /// 获取ID
    /// </summary>
    /// <returns></returns>
    internal static int DefaultId()
    {
        return 0xffff;
    }

    internal static ItemColor GetEmptyItems()
    {
        return ItemGroup.sharedItems;
    }

    internal static ItemGroup GetDefaultGroup()
    {
        return ItemGroup.folderRoot;
    }

    /// <summary>
    /// Clone doesn't copy the ID, so it is copied here. The result is a separate object with
    /// folderRoot's kind, colour and flags, but with the name from string 3630 and group number
    /// 0xffff from the parameterless constructor.
    /// </summary>
    internal static ItemGroup GetDefaultNamed()
    {
        ItemGroup f = (ItemGroup)ItemGroup.folderRoot.Clone();
        f.ID = ItemGroup.folderRoot.ID;
        f.Name = ResourceStrings.GetString(3630);
        return f;
    }

    /// <summary>
    /// Starts from a fresh group rather than from folderRoot, so its collection's colour is that of
    /// a new ItemColor, not the root's.
    /// </summary>
    internal static ItemGroup CreateUnnamed()
    {
        ItemGroup fold = new ItemGroup();
        fold.ID = ItemGroup.DefaultId();
        fold.SetKind(ComponentIndex.Unknow);
        fold.Name = ResourceStrings.GetString(3630);
        return fold;
    }

    internal LabelBase GetLayout()
    {
        return this.nodeLine;
    }

    internal void SetLayout(LabelBase value)
    {
        this.nodeLine = value;
    }

    /// <summary>
    /// 节点类型
    /// </summary>
    internal ComponentIndex GetKind()
    {
        return this.type;
    }

    internal void SetKind(ComponentIndex value)
    {
        this.type = value;
    }
    /// <summary>
    /// ID号
    /// </summary>
    public int ID
    {
        get { return this.id; }
        set { this.id = value; }
    }
    /// <summary>
    /// 名称
    /// </summary>
    public string Name
    {
        get { return this.name; }
        set { this.name = value; }
    }
    /// <summary>
    /// 组号
    /// </summary>
    public int GroupID
    {
        get { return this.groupID; }
        set { this.groupID = value; }
    }

    /// <summary>
    /// For TR_8500 the stored field is ignored and sharedItems is returned, so changing the
    /// returned collection changes it for every TR_8500 group.
    /// </summary>
    internal ItemColor GetItems()
    {
        if (this.GetKind() == ComponentIndex.TR_8500)
        {
            return ItemGroup.GetEmptyItems();
        }
        return this.items;
    }

    /// <summary>
    /// For TR_8500 the argument is discarded, keeping the field in step with GetItems. Other kinds
    /// store the value as given, including null.
    /// </summary>
    internal void SetItems(ItemColor value)
    {
        if (this.GetKind() == ComponentIndex.TR_8500)
        {
            this.items = ItemGroup.GetEmptyItems();
        }
        else
        {
            this.items = value;
        }
    }

    internal bool IsLocked()
    {
        return this.isLocked;
    }

    internal void SetLocked(bool value)
    {
        this.isLocked = value;
    }

    internal bool IsTemporary()
    {
        return this.isTemporary;
    }

    internal void SetTemporary(bool value)
    {
        this.isTemporary = value;
    }
    #endregion

    #region IClone成员

    /// <summary>
    /// The copy is built through the parameterless constructor and filled field by field: kind,
    /// collection colour, name and both flags. Its ID stays 0, its GroupID is 0xffff and its layout
    /// label is null. For TR_8500, both sides resolve to sharedItems, so the colour write lands on
    /// the shared collection.
    /// </summary>
    public object Clone()
    {
        ItemGroup fd = new ItemGroup();
        fd.SetKind(GetKind());
        fd.GetItems().SetColor(GetItems().GetColor());
        fd.Name = Name;
        fd.SetLocked(IsLocked());
        fd.SetTemporary(IsTemporary());

        return fd;
    }

    #endregion

    #region IComparable 成员

    /// <summary>
    /// Orders by Name using the culture-sensitive string.CompareTo. Anything that isn't an
    /// ItemGroup, including null, returns 1. A null Name on this group throws
    /// NullReferenceException, while a null Name on the other group makes that group sort first.
    /// </summary>
    public int CompareTo(object obj)
    {
        ItemGroup  folderInfo = obj as ItemGroup;
        if (folderInfo == null)
        {
            return 1;
        }
        else
        {
            return this.Name.CompareTo(folderInfo.Name);
        }

    }

    #endregion
}
/// <summary>
/// Every setter stores its argument as given. Nothing keeps MinLength at or below MaxLength, and
/// nothing rejects negative counts or intervals.
/// </summary>
public sealed class ConnectionOptions
{
    #region 字段

    private bool _UseCompression;
    private bool _KeepAlive;
    private bool _UseRetry;
    private bool _CmdLog;
    private int _MaxItems;
    private int _TimeoutSeconds;
    private int _PollIntervalMs;
    private int _RetryCount;
    private int _MinLength;
    private int _CmdMaxLength;
    private string _Endpoint;
    #endregion

    #region 构造函数
    public ConnectionOptions()
    {
        this.SetUseCompression(true);

        this.SetKeepAlive(false);
        this.SetUseRetry(false);
        this.SetLogVerbose(false);
        this.SetMaxItems(5);
        this.SetTimeoutSeconds(600);
        this.SetPollIntervalMs(5000);
        this.SetRetryCount(3);

        this.SetMinLength(5);
        this.SetMaxLength(10);

        this.SetEndpoint(string.Empty);
    }
    #endregion

    #region 方法
    public bool GetUseCompression()
    {
        return this._UseCompression;
    }

    public void SetUseCompression(bool value)
    {
        this._UseCompression = value;
    }

    public bool GetKeepAlive()
    {
        return this._KeepAlive;
    }

    public void SetKeepAlive(bool value)
    {
        this._KeepAlive = value;
    }

    public bool GetUseRetry()
    {
        return this._UseRetry;
    }

    public void SetUseRetry(bool value)
    {
        this._UseRetry = value;
    }

    /// <summary>
    /// Backed by _CmdLog, and GetMaxLength by _CmdMaxLength, so the field names differ from the
    /// accessor names.
    /// </summary>
    public bool GetLogVerbose()
    {
        return this._CmdLog;
    }

    public void SetLogVerbose(bool value)
    {
        this._CmdLog = value;
    }

    public int GetMaxItems()
    {
        return this._MaxItems;
    }

    public void SetMaxItems(int value)
    {
        this._MaxItems = value;
    }

    public int GetTimeoutSeconds()
    {
        return this._TimeoutSeconds;
    }

    public void SetTimeoutSeconds(int value)
    {
        this._TimeoutSeconds = value;
    }

    public int GetPollIntervalMs()
    {
        return this._PollIntervalMs;
    }

    public void SetPollIntervalMs(int value)
    {
        this._PollIntervalMs = value;
    }

    public int GetRetryCount()
    {
        return this._RetryCount;
    }

    public void SetRetryCount(int value)
    {
        this._RetryCount = value;
    }

    public int GetMinLength()
    {
        return this._MinLength;
    }

    public void SetMinLength(int value)
    {
        this._MinLength = value;
    }

    public int GetMaxLength()
    {
        return this._CmdMaxLength;
    }

    public void SetMaxLength(int value)
    {
        this._CmdMaxLength = value;
    }

    public string GetEndpoint()
    {
        return this._Endpoint;
    }

    public void SetEndpoint(string value)
    {
        this._Endpoint = value;
    }

    #endregion
}
