/// <summary>
/// Builds a raw device request: the command byte followed by its data.
/// </summary>
public static class FrameBuilder
{
    public static byte[] Build(byte command, byte[] data)
    {
        byte[] frame = new byte[data.Length + 1];
        frame[0] = command;
        data.CopyTo(frame, 1);
        return frame;
    }
}
