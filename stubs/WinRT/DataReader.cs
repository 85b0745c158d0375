// Stand-in for WinRT's Windows.Storage.Streams.DataReader, over a .NET stream.
using System.IO;
using System.Threading.Tasks;

namespace Windows.Storage.Streams
{
    public class DataReader
    {
        readonly Stream input;
        readonly MemoryStream loaded = new MemoryStream();

        public DataReader(Stream input) { this.input = input; }

        /// <summary>Reads up to count bytes from the input into the reader's buffer.</summary>
        public async Task<uint> LoadAsync(uint count)
        {
            var buffer = new byte[count];
            int total = 0, n;
            while (total < count && (n = await input.ReadAsync(buffer, total, (int)count - total)) > 0)
                total += n;
            long read = loaded.Position;
            loaded.Seek(0, SeekOrigin.End);
            loaded.Write(buffer, 0, total);
            loaded.Position = read;
            return (uint)total;
        }

        public void ReadBytes(byte[] value)
        {
            loaded.Read(value, 0, value.Length);
        }
    }
}
