// Stand-in for the program's second hidden-string store (its resource lookups): it reads no resource
// and decodes nothing. A lookup gives the key's own number as text, so every text meant for a person
// shows its key. Only the keys that a line of code uses as a machine value get one: either a name
// that the code itself declares and the line must match, or a value chosen for the stand-ins.
using System.Collections.Generic;

public static class ResourceStrings2
{
    private static readonly Dictionary<int, string> machineValues = new Dictionary<int, string>
    {
        // Names the code declares: the Settings properties whose getter and setter use the key.
        { -231482518, "FrequencyOffset" }, { -231482544, "Language" }, { -231482545, "LastModel" },
        { -231482433, "LastRange" }, { -231482449, "DataPath" }, { -231482466, "LocaleEncoding" },
        { -231482493, "IDIncrement" }, { -231482379, "CTCS" }, { -231482400, "DCS" }, { -231482406, "IDCS" },
        { -231482411, "FontLibFile" }, { -231482425, "FrequencyFile" }, { -231482837, "BatchLastModel" },
        { -231482864, "UseFont" }, { -231482866, "UpdateIP" }, { -231482755, "IfUSB" }, { -231482775, "UDPIP" },
        { -231482779, "UDPPort" }, { -231482797, "UpdatePath" }, { -231482812, "LocalIP" },
        // Names the code declares: the KeyValuePair members that the combo boxes bind.
        { -231502903, "Value" }, { -231502907, "Key" },
        // Names the code declares: the members of the link-target items (ChannelRecord).
        { -231503591, "Name" }, { -231503221, "Id" },
        // Names the code declares: PacketSerializer's encoder for each encryption kind.
        { -231483859, "EncodeBase" }, { -231483874, "EncodeARC" }, { -231483890, "EncodeAES" },
        // Names the code declares: Converter.NoneCode, and the letters the subtone key filter tests.
        { -231503991, "OFF" }, { -231502297, "D" }, { -231502305, "N" }, { -231502313, "I" },
        // Values chosen for the stand-ins.
        { -231482995, "AAECAwQFBgcICQoLDA0ODw==" },                 // AES IV: 16 bytes
        { -231501607, "3e5c1a20-0000-4000-8000-000000000001" },     // USB class GUID
        { -231502026, "3e5c1a20-0000-4000-8000-000000000002" },     // USB interface GUID
        { -231502077, "LOOPBACK-RADIO" },                           // USB device id ProUSB matches
        { -231501330, "RADIO1" }, { -231501370, "RADIO2" }, { -231501784, "RADIO3" }, { -231501816, "RADIO4" },
        { -231501724, "RADIO5" }, { -231501756, "RADIO6" }, { -231501656, "RADIO7" }, { -231501686, "RADIO8" },
        // Plain machine values: number format with the step's decimals, port, file filters and
        // patterns, path join, byte format, firmware version threshold.
        { -231503984, "0.00000" }, { -231474854, "1025" },
        { -231475164, "-231475164|*.zip" }, { -231475190, "-231475190|*.bin" },
        { -231474719, "*.bin" }, { -231496859, "{0}/{1}" }, { -231482936, "{0:X2}-" }, { -231482916, "2.0.0" },
    };

    public static string GetString(int key)
    {
        string value;
        return machineValues.TryGetValue(key, out value) ? value : key.ToString();
    }

    public static string Get(int key) { return GetString(key); }
}
