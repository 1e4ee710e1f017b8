/// <summary>
/// Checks the radio's name (block 2: 16 ASCII bytes, already trimmed of padding).
/// </summary>
public static class NameValidator
{
    /// <summary>
    /// A name is valid when it is not empty, fits the 16 bytes and holds printable ASCII only.
    /// </summary>
    public static bool IsValid(string name)
    {
        if (string.IsNullOrEmpty(name) || name.Length > 16)
        {
            return false;
        }
        foreach (char c in name)
        {
            if (c < ' ' || c > '~')
            {
                return false;
            }
        }
        return true;
    }
}
