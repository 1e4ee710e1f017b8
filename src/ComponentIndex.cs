/// <summary>
/// The kind of a contact (packed into the top byte of its number: 1 and 2; 3 is the all-call) and
/// of an ItemGroup node. The other names of kinds 1 and 2 are the names the files use for them.
/// </summary>
public enum ComponentIndex
{
    Unknow = 0,
    First = 1,
    Second = 2,
    TR_8500 = 16,
    Main = First,
    Primary = First,
    Analog = First,
    Digital = Second,
}
