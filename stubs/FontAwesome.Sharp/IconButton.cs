// Stand-in for FontAwesome.Sharp: an IconButton is a plain Button that keeps its icon settings
// but draws no icon art.
using System.Drawing;
using System.Windows.Forms;

namespace FontAwesome.Sharp
{
    public enum IconChar { FileAudio, Play, RecordVinyl, List, WindowClose, Save, Stop }

    public enum IconFont { Auto }

    public class IconButton : Button
    {
        public IconChar IconChar { get; set; }
        public Color IconColor { get; set; }
        public IconFont IconFont { get; set; }
    }
}
