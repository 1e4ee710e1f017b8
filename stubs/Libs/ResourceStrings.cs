// Stand-in for the program's hidden-string store (its resource lookups): it reads no resource and
// decodes nothing. A lookup gives the key's own number as text, so every text meant for a person
// shows its key; the few keys that a line of code uses as a machine value get that value.
public static class ResourceStrings
{
    public static string cox(int key) { return key.ToString(); }
    public static string Get(int key) { return cox(key); }
    public static string GetString(int key) { return cox(key); }
    public static string GetText(int key) { return cox(key); }
}
