/*
 * Start resets the static Globals.SelectedVoice, writes the data files and launches the entry
 * point; App then waits for the ATTS form and caches it, and later helpers read private fields
 * through it. Reads go through Invoke on the form's thread. Clicks are posted with BeginInvoke so
 * that a test can go on to answer the dialog the click opens with Answer or Choose. Every test
 * ends with Exit, which needs app already set and leaves no program thread behind for the next
 * test.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CALLANIX;
using Xunit;

// Each test runs the program's Main in a temp folder holding data/ and acts on the form from the
// test thread as a user would: mouse clicks (xdotool), button clicks, typing, answering dialogs.
public class AttsTests : IDisposable
{
    /// <summary>
    /// Lets reflection reach the form's non-public control fields and Mono's non-public UIAMessage
    /// and RealPath properties.
    /// </summary>
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own folder.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "atts-" + Guid.NewGuid().ToString("N"));
    Thread main;
    ATTS app;

    public AttsTests()
    {
        Directory.CreateDirectory(dir + "/data");
        // Mono's file dialogs fall back to the desktop folder and refuse to open without it.
        Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
        // The second row has six fields, which D1 expects to appear as "ChatCheerful" in the fifth
        // column.
        File.WriteAllText(dir + "/data/voicelist.csv", "Spanish (Mexico),Female,Dalia,es-MX-DaliaNeural,General\n"
            + "English (United States),Female,Jenny,en-US-JennyNeural,Chat,Cheerful\n");
        // aplay's sound goes to played.wav.
        File.WriteAllText(dir + "/.asoundrc", "pcm.!default { type file; slave.pcm \"null\"; file \"" + dir + "/played.wav\"; format \"wav\" }");
        // ALSA reads ~/.asoundrc, so pointing HOME here makes aplay use the file device written
        // above.
        Environment.SetEnvironmentVariable("HOME", dir);
        // Relative paths such as data/key.txt now resolve inside the temp folder.
        Directory.SetCurrentDirectory(dir);
    }

    /// <summary>
    /// Removes the whole folder, including played.wav and any recorded WAVs.
    /// </summary>
    public void Dispose() => Directory.Delete(dir, true);

    /// <summary>
    /// A null key writes no key.txt, which D7 uses to get the missing-key message. config is
    /// written verbatim: its first line picks the grid row, so "0" is Dalia and "1" is Jenny.
    /// </summary>
    void Start(string key = "k", string config = null)
    {
        if (key != null) File.WriteAllText(dir + "/data/key.txt", key + "\n");
        if (config != null) File.WriteAllText(dir + "/data/config.txt", config);
        // Globals is static and outlives each test in the process, so the previous test's voice is
        // cleared here.
        Globals.SelectedVoice = "Select Voice";
        // Background, so a program loop that never ends cannot keep the test process alive.
        main = new Thread(() => typeof(ATTS).Assembly.EntryPoint.Invoke(null, null)) { IsBackground = true };
        main.Start();
    }

    /// <summary>
    /// The first use waits up to about 30 s for the form and fails with TimeoutException if it
    /// never appears.
    /// </summary>
    ATTS App => app ?? (app = (ATTS)Wait(f => f is ATTS));
    /// <summary>
    /// Runs f on the form's thread and unboxes its result; control properties are only read there.
    /// </summary>
    T Ui<T>(Func<T> f) => (T)App.Invoke(f);
    T Get<T>(string name) => (T)typeof(ATTS).GetField(name, Any).GetValue(App);
    string Label => Ui(() => Get<Label>("labeltexttocovert").Text);
    int Height => Ui(() => App.Height);

    /// <summary>
    /// Only forms with a handle are returned, so Invoke on them works. If the open-forms list
    /// changes while it is enumerated, the result counts as not found and the next poll retries.
    /// </summary>
    static Form Find(Func<Form, bool> match)
    {
        try { return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.IsHandleCreated && match(f)); }
        catch (InvalidOperationException) { return null; }
    }

    static Form Wait(Func<Form, bool> match)
    {
        Form f = null;
        Until(() => (f = Find(match)) != null);
        return f ?? throw new TimeoutException();
    }

    /// <summary>
    /// Polls up to 300 times, 100 ms apart, about 30 s in all. It returns quietly on timeout, so
    /// callers assert afterwards.
    /// </summary>
    static void Until(Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++) Thread.Sleep(100);
    }

    // Clicks a button or menu item without waiting: a dialog it opens holds the form's thread.
    void Click(string name)
    {
        // Reflection is used because the field may be a Button or a menu item; both expose
        // PerformClick.
        var c = typeof(ATTS).GetField(name, Any).GetValue(App);
        App.BeginInvoke((Action)(() => c.GetType().GetMethod("PerformClick").Invoke(c, null)));
    }

    void Mouse(Control c, Func<Rectangle> r)
    {
        // Aims 5 px inside the rectangle's top-left corner. A cell at client (10, 20) is clicked
        // at the screen point of (15, 25). xdotool then moves the real pointer.
        var p = Ui(() => c.PointToScreen(r().Location + new Size(5, 5)));
        Process.Start("xdotool", $"mousemove {p.X} {p.Y} click 1").WaitForExit();
    }

    // Answers the next message box with the button and returns its text.
    static string Answer(string button = "OK")
    {
        // Both the form type and its message property are Mono internals, found by name.
        var box = Wait(f => f.GetType().Name == "MessageBoxForm");
        var text = (string)box.GetType().GetProperty("UIAMessage", Any).GetValue(box);
        box.Invoke((Action)(() => box.Controls.OfType<Button>().First(b => b.Text == button).PerformClick()));
        // Waits until the box has closed, so a following Answer cannot find the same box again.
        Until(() => Find(f => f == box) == null);
        return text;
    }

    // Answers Mono's file dialog (typed name) or folder dialog (walking down its tree) with path.
    static void Choose(string path)
    {
        var d = Wait(f => f.GetType().Name == "DialogForm");
        d.Invoke((Action)(() =>
        {
            var tree = d.Controls.OfType<TreeView>().FirstOrDefault();
            // No tree means a file dialog. There the filename box is the last control whose type
            // is exactly ComboBox.
            if (tree == null)
                d.Controls.OfType<ComboBox>().Last(c => c.GetType() == typeof(ComboBox)).Text = path;
            else
            {
                Func<TreeNode, string> real = n => (string)n.GetType().GetProperty("RealPath", Any).GetValue(n);
                var node = tree.Nodes[0];
                while (real(node) != path)
                {
                    node.Expand();
                    // Steps into the child that is the path itself, a parent folder of it, or the
                    // computer root. Trimming and re-adding "/" keeps /tmp/a from matching
                    // /tmp/ab.
                    node = node.Nodes.Cast<TreeNode>().First(n => path.StartsWith(real(n).TrimEnd('/') + "/") || path == real(n) || real(n) == "MyComputer://");
                }
                tree.SelectedNode = node;
            }
            // Clicks whichever confirm button this dialog kind shows.
            d.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open" || b.Text == "OK").PerformClick();
        }));
    }

    void Import()
    {
        // The second row's text holds a comma (D5 expects "Hello, two"), and the third name holds
        // a slash (D6 reads rec/a/b.wav).
        File.WriteAllText(dir + "/list.csv", "one,Hello one\ntwo,Hello, two\na/b,Hello three\n");
        Click("BtnLoadList");
        Choose(dir + "/list.csv");
        Until(() => Ui(() => Get<ListBox>("listBoxAudioFiles").Items.Count) == 3);
    }

    void Exit()
    {
        // Uses the field app afterwards, so App must already have been read; every test does so
        // before calling Exit.
        Click("MenuExit");
        Assert.Equal("Are you sure you want to exit?", Answer("Yes"));
        Until(() => app.IsDisposed);
        Assert.True(app.IsDisposed);
        // Under load Mono can drop the WM_QUIT that Application.Exit posts to the disposed form; its
        // loop then waits on and would share the display with the next test's, so it is ended here.
        if (!main.Join(10000)) main.Abort();
        Assert.True(main.Join(10000));
    }

    [Fact]
    public void D1_StartFillsGridAndReadsKeyAndSavedRow()
    {
        // Saved row 1 selects Jenny at startup; the label and Globals are expected to follow that
        // row, with the form 483 px high.
        Start("abc", "1\n");
        var grid = Get<DataGridView>("DataGridView");
        Assert.Equal(new[] { "es-MX-DaliaNeural", "en-US-JennyNeural" },
            Ui(() => grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[3].Value).ToArray()));
        Assert.Equal("ChatCheerful", Ui(() => grid.Rows[1].Cells[4].Value)); // six fields: the last two joined
        Assert.Equal(1, Ui(() => grid.SelectedRows[0].Index));
        Assert.Equal(483, Height);
        Assert.Equal("abc", Ui(() => Get<TextBox>("TextAzureKey").Text));
        Assert.Equal("Write Text to Convert - English (United States), Female, Jenny", Label);
        Assert.Equal("en-US-JennyNeural", Globals.SelectedVoice);
        Exit();
    }

    [Fact]
    public void D2_CellClickChoosesVoice()
    {
        Start();
        var grid = Get<DataGridView>("DataGridView");
        Mouse(grid, () => grid.GetCellDisplayRectangle(0, 1, false));
        Until(() => Globals.SelectedVoice != "Select Voice");
        Assert.Equal("en-US-JennyNeural", Globals.SelectedVoice);
        Assert.Equal("Write Text to Convert - English (United States), Female, Jenny", Label);
        Exit();
    }

    [Fact]
    public void D3_PlaySpeaksToSoundDevice()
    {
        // More than 100000 bytes in played.wav shows that real audio reached the redirected
        // device, not just a WAV header.
        Start("k", "0");
        Click("BtnPlay");
        Until(() => File.Exists(dir + "/played.wav") && new FileInfo(dir + "/played.wav").Length > 100000);
        Assert.True(new FileInfo(dir + "/played.wav").Length > 100000);
        Exit();
    }

    [Theory]
    [InlineData("")]
    [InlineData("Hello [pause]")]
    public void PlaySkipsEmptyOrBracketText(string text)
    {
        Start("k", "0");
        Ui(() => Get<TextBox>("texttoSpeech").Text = text);
        Click("BtnPlay");
        // Nothing can be awaited for an absence, so a fixed 2 s wait must pass with played.wav
        // never created.
        Thread.Sleep(2000);
        Assert.False(File.Exists(dir + "/played.wav"));
        Exit();
    }

    [Fact]
    public void D4_SaveWritesWav()
    {
        Start("k", "1");
        Click("BtnSaveRecord");
        Choose(dir + "/out.wav");
        Until(() => File.Exists(dir + "/out.wav"));
        Thread.Sleep(500);
        var wav = File.ReadAllBytes(dir + "/out.wav");
        Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(wav, 0, 4));
        // The RIFF size field must equal the length minus 8, the value EspeakNg.Synthesize patches
        // in.
        Assert.True(wav.Length > 20000 && BitConverter.ToInt32(wav, 4) == wav.Length - 8);
        Exit();
    }

    [Fact]
    public void D5_ImportListsNamesAndClickShowsText()
    {
        Start();
        Import();
        var files = Get<ListBox>("listBoxAudioFiles");
        Assert.Equal(new object[] { "one", "two", "a/b" }, Ui(() => files.Items.Cast<object>().ToArray()));
        Mouse(files, () => files.GetItemRectangle(1));
        Until(() => Ui(() => Get<TextBox>("texttoSpeech").Text) == "Hello, two");
        Assert.Equal("Hello, two", Ui(() => Get<TextBox>("texttoSpeech").Text));
        Exit();
    }

    [Fact]
    public void D6_RecordWritesOneWavPerRow()
    {
        Start("k", "0");
        Import();
        Directory.CreateDirectory(dir + "/rec");
        Click("BtnRecordList");
        Choose(dir + "/rec");
        // Recording runs until this completion box is answered, so the files are read only
        // afterwards.
        Assert.Equal("Process of converting Text to Speech has finished successfully", Answer());
        foreach (var f in new[] { "one", "two", "a/b" })
        {
            var wav = File.ReadAllBytes(dir + "/rec/" + f + ".wav");
            Assert.True(wav.Length > 20000 && BitConverter.ToInt32(wav, 4) == wav.Length - 8, f);
        }
        Exit();
    }

    [Fact]
    public void D7_SettingsSaveKeyAndRowThenCloseAndExitAsks()
    {
        Start(null);
        // Without key.txt the form is expected at 582 px high; Settings makes it 596 px, and Close
        // returns it to 483 px.
        Assert.Equal("No Microsoft Azure CALLANIX API key Configured", Answer());
        Assert.Equal(582, Height);
        Click("MenuSettings");
        Until(() => Height == 596);
        Assert.Equal(596, Height);
        Ui(() => Get<TextBox>("TextAzureKey").Text = "my key");
        var grid = Get<DataGridView>("DataGridView");
        Mouse(grid, () => grid.GetCellDisplayRectangle(0, 1, false));
        Until(() => Globals.SelectedVoice == "en-US-JennyNeural");
        Click("ButtonSave");
        Until(() => File.Exists(dir + "/data/key.txt"));
        Thread.Sleep(300);
        Assert.Equal(new[] { "my key" }, File.ReadAllLines(dir + "/data/key.txt"));
        // The saved config holds the row index and an unset audio format.
        Assert.Equal(new[] { "1", "Select Audio Format" }, File.ReadAllLines(dir + "/data/config.txt"));
        Click("ButtonClose");
        Until(() => Height == 483);
        Assert.Equal(483, Height);
        Click("MenuExit");
        // Answering No must leave the form open; Exit then confirms with Yes.
        Assert.Equal("Are you sure you want to exit?", Answer("No"));
        Assert.True(Ui(() => App.Visible));
        Exit();
    }

    [Fact]
    public void PlayWithoutVoiceAsksForOne()
    {
        Start();
        Click("BtnPlay");
        Assert.Equal("Please, Select Voice", Answer());
        Exit();
    }

    [Fact]
    public void SavedRowPastGridIsReported()
    {
        // Row 5 does not exist among the two grid rows, so a range message is expected and no
        // voice is chosen.
        Start("k", "5\n");
        Assert.Contains("out of range", Answer());
        Assert.Equal("Select Voice", Globals.SelectedVoice);
        Exit();
    }
}
