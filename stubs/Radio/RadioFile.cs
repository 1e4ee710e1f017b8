// Stand-in for the radio device: a file it received through FileHeader and FileData.
namespace Radio
{
    /// <summary>
    /// A file sent to the radio: the name and size from its FileHeader, the bytes from its FileData.
    /// </summary>
    public class RadioFile
    {
        public string Name { get; }

        public int Size { get; }

        public byte[] Bytes { get; }

        public RadioFile(string name, int size)
        {
            this.Name = name;
            this.Size = size;
            this.Bytes = new byte[size];
        }
    }
}
