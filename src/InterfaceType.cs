/// <summary>
/// 通信方式
/// </summary>
public enum InterfaceType : int {
    /// <summary>
    /// None is zero, so a default or unset value means no interface is chosen.
    /// </summary>
    None = 0,
    USB = 1,
    UDP = 2,
    TCP = 3,
}
