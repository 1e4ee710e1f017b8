using System;

namespace JALBETIX.TR8500.BaseClass.Datas
{
    /// <summary>
    /// One privacy key: id, number, key text, name and a mask flag (set while the key is shown
    /// masked; a read from the radio clears it).
    /// </summary>
    public sealed class EncryptData
    {
        private int id;
        private byte number;
        private string key;
        private string name;
        private bool isMask;

        /// <summary>
        /// A key of 10 characters, the size of the basic and enhanced keys.
        /// </summary>
        public EncryptData() : this(10)
        {
        }

        /// <summary>
        /// The key starts as keyLength 'F' characters, like the channel settings key.
        /// </summary>
        public EncryptData(int keyLength)
        {
            this.key = String.Empty.PadRight(keyLength, 'F');
            this.name = String.Empty;
        }

        public int ID { get { return this.id; } set { this.id = value; } }
        public byte Number { get { return this.number; } set { this.number = value; } }
        public string Key { get { return this.key; } set { this.key = value; } }
        public string Name { get { return this.name; } set { this.name = value; } }
        public bool IsMask { get { return this.isMask; } set { this.isMask = value; } }
    }
}
