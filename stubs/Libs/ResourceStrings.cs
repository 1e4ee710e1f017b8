// Stand-in for the program's hidden-string store (its resource lookups): it reads no resource and
// decodes nothing. A lookup gives the key's own number as text, so every text meant for a person
// shows its key; the few keys that a line of code uses as a machine value get that value.
public static class ResourceStrings
{
    public static string GetString(int key)
    {
        // 1326 and 1327: the number format that names a new entry (EntryCollection.CreateEntry),
        // a machine value; "0" names each entry by its own number.
        return key == 1326 || key == 1327 ? "0" : key.ToString();
    }
    public static string Get(int key) { return GetString(key); }
    public static string GetText(int key) { return GetString(key); }
}
