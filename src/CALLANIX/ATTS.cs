/*
 * Lets a user pick a neural voice from a grid filled from data/voicelist.csv, then speak typed
 * text aloud, save it to a WAV file, or turn an imported CSV list into WAV files in a chosen
 * folder, all through the Azure Speech SDK. The constructor reads the key and the last-used row
 * from files under data/. The grid click handlers keep Globals.SelectedVoice, Globals.SeletedRow
 * and the caption label in step with the chosen row. Each synthesis handler builds its own
 * SpeechConfig from Globals.AzureKey and that voice. A visible filename list and a hidden text
 * list are filled in lockstep and matched by index.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using FontAwesome.Sharp;
using System.IO;
using System.Media;
using Microsoft.CognitiveServices.Speech;
using Microsoft.CognitiveServices.Speech.Audio;
using System.Diagnostics;

namespace CALLANIX
{
    public partial class ATTS : Form
    {
        /// <summary>
        /// Set only by BtnCancel_Click and read by the batch loop in BtnRecordingList_Click after
        /// each item's pause; the loop resets it to false when it stops, so the next batch starts
        /// uncancelled.
        /// </summary>
        private bool CancelProcess = false;
        /// <summary>
        /// Loads the saved key, fills the voice grid and restores the last selected row. Any
        /// exception from these steps is reported once by the catch at the end, and the steps after
        /// the failing one are skipped.
        /// </summary>
        public ATTS()
        {
            // Must run first, because every step below writes to controls that it creates.
            this.InitializeComponent();
            try
            {
                //get the key
                if (File.Exists("data/key.txt")) //check for EXISTENCE of file
                {
                    // Only the first line is read, which matches the single line that
                    // ButtonSave_Click writes to this file.
                    using (StreamReader readtext = new StreamReader("data/key.txt"))
                    {
                        Globals.AzureKey = readtext.ReadLine();
                    }
                    TextAzureKey.Text = Globals.AzureKey;
                    // With a key present, the form opens at the same height that ButtonClose_Click
                    // sets, the height used when settings are closed.
                    this.Height = 483;
                }
                else
                {
                    MessageBox.Show("No Microsoft Azure CALLANIX API key Configured");
                    // With no key, the form opens taller, so the key box and settings buttons
                    // placed below the main controls are reachable.
                    this.Height = 582;
                }
                //load the DATAGRID
                using (StreamReader readtext = new StreamReader("data/voicelist.csv"))
                {
                    // Each line of the voice list becomes one grid row, filling the five columns
                    // defined in the designer: Language, Gender, Voice Name, the hidden Voice, and
                    // Style Support.
                    while (!readtext.EndOfStream)
                    {
                        string[] row = readtext.ReadLine().Split(',');
                        // GetUpperBound(0) == 4 means exactly five comma-separated fields.
                        if (row.GetUpperBound(0) == 4)
                        {
                            DataGridView.Rows.Add(row[0], row[1], row[2], row[3], row[4]);
                        }
                        else
                        {
                            // For six fields, the last two are joined without their comma, so
                            // "a,b,c,d,e,f" gives "ef" in Style Support. Fields past the sixth are
                            // dropped. A line with fewer than five fields throws here, which stops
                            // grid loading and skips the config restore.
                            DataGridView.Rows.Add(row[0], row[1], row[2], row[3], row[4] + row[5]);
                        }
                    }
                }
                //load values to read configuration set - row selected
                if (File.Exists("data/config.txt")) //check for EXISTENCE of file
                {
                    using (StreamReader readtext = new StreamReader("data/config.txt"))
                    {
                        // The first line of config.txt is the row index saved by ButtonSave_Click.
                        // A non-numeric line throws here, and an index outside the grid throws at
                        // the row lookup below.
                        Globals.SeletedRow = Int32.Parse(readtext.ReadLine());
                        // Mono selects the first row again when the grid gets its handle and
                        // when the form's binding context reaches it, so both come first here.
                        DataGridView.BindingContext = new BindingContext();
                        _ = DataGridView.Handle;
                        DataGridView.ClearSelection();
                        DataGridView.Rows[Globals.SeletedRow].Selected = true;
                        DataGridView.FirstDisplayedScrollingRowIndex = Globals.SeletedRow;
                        DataGridView.Focus();
                        DataGridView.Rows[Globals.SeletedRow].Selected = true;
                        // Cells[3] is the hidden Voice column, so the SDK voice name is kept apart
                        // from the three visible columns shown in the caption.
                        Globals.SelectedVoice = DataGridView.SelectedRows[0].Cells[3].Value.ToString();
                        labeltexttocovert.Text = "Write Text to Convert - " + DataGridView.SelectedRows[0].Cells[0].Value.ToString() + ", "
                          + DataGridView.SelectedRows[0].Cells[1].Value.ToString() + ", " + DataGridView.SelectedRows[0].Cells[2].Value.ToString();
                    }
                }
            }
            catch (Exception error)
            {
                // Reports the first failure from key, grid or config loading, and leaves the form
                // open with whatever loaded before it.
                MessageBox.Show("Error description: " + error.Message, "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Speaks the editor text through the default speaker with the selected voice; no file is
        /// written.
        /// </summary>
        private void BtnPlay_Click(object sender, EventArgs e)
        {
            try
            {
                // Returns early while SelectedVoice still holds the literal "Select Voice".
                if (Globals.SelectedVoice == "Select Voice")
                {
                    MessageBox.Show("Please, Select Voice");
                    return;
                }
                // Empty text, and any text containing "[", is not sent; nothing is shown in that
                // case.
                if (texttoSpeech.Text.Length > 0 && !texttoSpeech.Text.Contains("["))
                {
                    var Key = Globals.AzureKey; //microsoft key
                    // The region is fixed, so the key in Globals.AzureKey must belong to a Speech
                    // resource in this region.
                    var Region = "eastus";//microsoft region
                    var config = SpeechConfig.FromSubscription(Key, Region);
                    config.SpeechSynthesisVoiceName = Globals.SelectedVoice;
                    // The combo text is matched exactly against the eight format names. Any other
                    // text, such as the designer's "Select Audio Format", matches no case, and the
                    // config keeps the SDK's default output format.
                    switch (ComboAudioFormat.Text)
                    {
                        case "Raw16Khz16BitMonoPcm":
                            config.SetSpeechSynthesisOutputFormat(SpeechSynthesisOutputFormat.Raw16Khz16BitMonoPcm);
                            break;
                        case "Raw24Khz16BitMonoPcm":
                            config.SetSpeechSynthesisOutputFormat(SpeechSynthesisOutputFormat.Raw24Khz16BitMonoPcm);
                            break;
                        case "Raw48Khz16BitMonoPcm":
                            config.SetSpeechSynthesisOutputFormat(SpeechSynthesisOutputFormat.Raw48Khz16BitMonoPcm);
                            break;
                        case "Raw8Khz16BitMonoPcm":
                            config.SetSpeechSynthesisOutputFormat(SpeechSynthesisOutputFormat.Raw8Khz16BitMonoPcm);
                            break;
                        case "Riff16Khz16BitMonoPcm":
                            config.SetSpeechSynthesisOutputFormat(SpeechSynthesisOutputFormat.Riff16Khz16BitMonoPcm);
                            break;
                        case "Riff24Khz16BitMonoPcm":
                            config.SetSpeechSynthesisOutputFormat(SpeechSynthesisOutputFormat.Riff24Khz16BitMonoPcm);
                            break;
                        case "Riff48Khz16BitMonoPcm":
                            config.SetSpeechSynthesisOutputFormat(SpeechSynthesisOutputFormat.Riff48Khz16BitMonoPcm);
                            break;
                        case "Riff8Khz16BitMonoPcm":
                            config.SetSpeechSynthesisOutputFormat(SpeechSynthesisOutputFormat.Riff8Khz16BitMonoPcm);
                            break;
                    }
                    // Built without an AudioConfig, so the SDK plays the result on the default
                    // output device.
                    SpeechSynthesizer synthesizer = new SpeechSynthesizer(config);
                    synthesizer.SpeakTextAsync(texttoSpeech.Text);
                }
            }
            catch (Exception error)
            {
                MessageBox.Show("Error description: " + error.Message, "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

        }

        /// <summary>
        /// Converts every imported row into a WAV file under a chosen folder, one item at a time on
        /// the UI thread, and stops early when BtnCancel sets CancelProcess.
        /// </summary>
        private void BtnRecordingList_Click(object sender, EventArgs e)
        {
            try
            {
                if (Globals.SelectedVoice == "Select Voice")
                {
                    MessageBox.Show("Please, Select Voice");
                    return;
                }
                var Key = Globals.AzureKey; //microsoft key
                var Region = "eastus";//microsoft region
                // One config is shared by every synthesizer in the batch, so voice and format stay
                // fixed for the whole run.
                var config = SpeechConfig.FromSubscription(Key, Region);
                config.SpeechSynthesisVoiceName = Globals.SelectedVoice;
                switch (ComboAudioFormat.Text)
                {
                    case "Raw16Khz16BitMonoPcm":
                        config.SetSpeechSynthesisOutputFormat(SpeechSynthesisOutputFormat.Raw16Khz16BitMonoPcm);
                        break;
                    case "Raw24Khz16BitMonoPcm":
                        config.SetSpeechSynthesisOutputFormat(SpeechSynthesisOutputFormat.Raw24Khz16BitMonoPcm);
                        break;
                    case "Raw48Khz16BitMonoPcm":
                        config.SetSpeechSynthesisOutputFormat(SpeechSynthesisOutputFormat.Raw48Khz16BitMonoPcm);
                        break;
                    case "Raw8Khz16BitMonoPcm":
                        config.SetSpeechSynthesisOutputFormat(SpeechSynthesisOutputFormat.Raw8Khz16BitMonoPcm);
                        break;
                    case "Riff16Khz16BitMonoPcm":
                        config.SetSpeechSynthesisOutputFormat(SpeechSynthesisOutputFormat.Riff16Khz16BitMonoPcm);
                        break;
                    case "Riff24Khz16BitMonoPcm":
                        config.SetSpeechSynthesisOutputFormat(SpeechSynthesisOutputFormat.Riff24Khz16BitMonoPcm);
                        break;
                    case "Riff48Khz16BitMonoPcm":
                        config.SetSpeechSynthesisOutputFormat(SpeechSynthesisOutputFormat.Riff48Khz16BitMonoPcm);
                        break;
                    case "Riff8Khz16BitMonoPcm":
                        config.SetSpeechSynthesisOutputFormat(SpeechSynthesisOutputFormat.Riff8Khz16BitMonoPcm);
                        break;
                }
                FolderBrowserDialog saveFolder = new FolderBrowserDialog();
                DialogResult result = saveFolder.ShowDialog();
                if (result == DialogResult.OK)
                {
                    string foldername = saveFolder.SelectedPath;
                    // The cancel button takes the record button's place for the duration of the
                    // loop; both are restored on cancel and again after the loop.
                    BtnRecordList.Visible = false;
                    BtnCancel.Visible = true;
                    for (int x = 0; x < listBoxAudioFiles.Items.Count; x++)
                    {
                        // Selecting index x in both lists makes their Text properties return the
                        // filename and text of the same CSV row, because BtnLoadList_Click adds to
                        // both lists together.
                        listBoxAudioFiles.SelectedIndex = x;
                        listBoxAudioText.SelectedIndex = listBoxAudioFiles.SelectedIndex;
                        string filename = listBoxAudioFiles.Text;
                        string texttoconver = listBoxAudioText.Text;
                        texttoSpeech.Text = listBoxAudioText.Text;
                        // Pumps pending window messages so the editor repaints with the current
                        // text and a click on Cancel can run.
                        Application.DoEvents();
                        if (texttoconver.Length > 0 && !texttoconver.Contains("["))
                        {
                            // Only the first "/" splits the name: "prompts/welcome" gives
                            // subfolder "prompts" and file "welcome", written as
                            // folder/prompts/welcome.wav, while "a/b/c" gives subfolder "a" and
                            // file "b/c".
                            if (filename.Contains("/"))
                            {
                                int index = filename.IndexOf("/");
                                int length = filename.Length;
                                string subfolder = filename.Substring(0, index);
                                string file = filename.Substring(index + 1, length - index - 1);
                                if (!System.IO.Directory.Exists(foldername + "/" + subfolder))
                                {
                                    System.IO.Directory.CreateDirectory(foldername + "/" + subfolder);
                                }
                                var audioConfig = AudioConfig.FromWavFileOutput(foldername + "/" + subfolder + "/" + file + ".wav");
                                var synthesizer = new SpeechSynthesizer(config, audioConfig);
                                // Synthesis runs without being awaited. The continuation disposes
                                // the synthesizer and its file output once the task ends, so the
                                // loop moves on while the file is still being written.
                                synthesizer.SpeakTextAsync(texttoconver).ContinueWith(t => { synthesizer.Dispose(); audioConfig.Dispose(); });
                            }
                            else
                            {
                                string file = filename;
                                var audioConfig = AudioConfig.FromWavFileOutput(foldername + "/" + file + ".wav");
                                var synthesizer = new SpeechSynthesizer(config, audioConfig);
                                synthesizer.SpeakTextAsync(texttoconver).ContinueWith(t => { synthesizer.Dispose(); audioConfig.Dispose(); });
                            }
                        }
                        Application.DoEvents();
                        // Blocks the UI thread for 3250 ms after each item, so the form does not
                        // respond during the pause, and a Cancel click is only seen once the pause
                        // is over.
                        System.Threading.Thread.Sleep(3250);
                        if (CancelProcess == true)
                        {
                            CancelProcess = false;
                            BtnRecordList.Visible = true;
                            BtnCancel.Visible = false;
                            break;
                        }
                    }
                    BtnRecordList.Visible = true;
                    BtnCancel.Visible = false;
                    // This message is also shown after a cancelled run, because the break only
                    // leaves the loop.
                    MessageBox.Show("Process of converting Text to Speech has finished successfully");
                }
            }
            catch (Exception error)
            {
                MessageBox.Show("Error description: " + error.Message, "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Replaces the batch list with rows from a chosen CSV, one filename and one text per line.
        /// </summary>
        private void BtnLoadList_Click(object sender, EventArgs e)
        {
            try
            {
                // Both lists are cleared before the dialog opens, so cancelling the dialog still
                // leaves them empty.
                listBoxAudioFiles.Items.Clear();
                listBoxAudioText.Items.Clear();
                openFile.Title = "Browse Text Files";
                openFile.Filter = "csv files (*.csv)|*.csv";
                openFile.FilterIndex = 2;
                if (openFile.ShowDialog() == DialogResult.OK)
                {
                    using (StreamReader readtext = new StreamReader(openFile.FileName))
                    {
                        while (!readtext.EndOfStream)
                        {
                            string row = readtext.ReadLine();
                            // Only the first comma separates the fields, so "greeting,Hello,
                            // world" gives filename "greeting" and text "Hello, world".
                            int index = row.IndexOf(",");
                            if (index < 0)
                            {
                                // Lines with no comma are skipped.
                                continue;
                            }
                            string filename = row.Substring(0, index);
                            int length = row.Length;
                            string texttoconvert = row.Substring(index + 1, length - index - 1);
                            // Rows with nothing after the comma are skipped in both lists, which
                            // keeps the two lists at equal length and aligned by index.
                            if (texttoconvert.Length > 0)
                            {
                                listBoxAudioFiles.Items.Add(filename);
                                listBoxAudioText.Items.Add(texttoconvert);
                            }
                        }
                    }
                }
                // Enables batch recording even when the dialog was cancelled or the file gave no
                // rows; with no rows, the batch loop simply does nothing.
                BtnRecordList.Enabled = true;
            }
            catch (Exception error)
            {
                MessageBox.Show("Error description: " + error.Message, "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Shows the text of the clicked filename in the editor, so it can be played or saved on
        /// its own.
        /// </summary>
        private void ListBoxAudioFiles_Click(object sender, EventArgs e)
        {
            try
            {
                // Mirrors the index into the hidden text list; -1 (nothing selected) clears that
                // list's selection, and its Text then comes back empty.
                listBoxAudioText.SelectedIndex = listBoxAudioFiles.SelectedIndex;
                texttoSpeech.Text = null;
                texttoSpeech.Text = listBoxAudioText.Text;
            }
            catch (Exception error)
            {
                MessageBox.Show("Error description: " + error.Message, "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Writes the editor text to one WAV file chosen in a save dialog, using the selected voice
        /// and format.
        /// </summary>
        private void BtnSaveRecord_Click(object sender, EventArgs e)
        {
            try
            {
                saveFile.Title = "Save text Files";
                saveFile.CheckPathExists = true;
                saveFile.DefaultExt = "wav";
                saveFile.Filter = "Audio files (*.wav)|*.wav";
                saveFile.FilterIndex = 2;
                saveFile.RestoreDirectory = true;
                if (saveFile.ShowDialog() == DialogResult.OK)
                {
                    // The voice is checked only after a file has been chosen, so a missing voice
                    // is reported after the dialog closes.
                    if (Globals.SelectedVoice == "Select Voice")
                    {
                        MessageBox.Show("Please, Select Voice");
                        return;
                    }
                    var Key = Globals.AzureKey; //microsoft key
                    var Region = "eastus";//microsoft region
                    var config = SpeechConfig.FromSubscription(Key, Region);
                    config.SpeechSynthesisVoiceName = Globals.SelectedVoice;
                    // Empty text, or text containing "[", ends here silently, and no file is
                    // created.
                    if (texttoSpeech.Text.Length > 0 && !texttoSpeech.Text.Contains("["))
                    {

                        string audiofile = saveFile.FileName;
                        var audioconfig = AudioConfig.FromWavFileOutput(audiofile);
                        switch (ComboAudioFormat.Text)
                        {
                            case "Raw16Khz16BitMonoPcm":
                                config.SetSpeechSynthesisOutputFormat(SpeechSynthesisOutputFormat.Raw16Khz16BitMonoPcm);
                                break;
                            case "Raw24Khz16BitMonoPcm":
                                config.SetSpeechSynthesisOutputFormat(SpeechSynthesisOutputFormat.Raw24Khz16BitMonoPcm);
                                break;
                            case "Raw48Khz16BitMonoPcm":
                                config.SetSpeechSynthesisOutputFormat(SpeechSynthesisOutputFormat.Raw48Khz16BitMonoPcm);
                                break;
                            case "Raw8Khz16BitMonoPcm":
                                config.SetSpeechSynthesisOutputFormat(SpeechSynthesisOutputFormat.Raw8Khz16BitMonoPcm);
                                break;
                            case "Riff16Khz16BitMonoPcm":
                                config.SetSpeechSynthesisOutputFormat(SpeechSynthesisOutputFormat.Riff16Khz16BitMonoPcm);
                                break;
                            case "Riff24Khz16BitMonoPcm":
                                config.SetSpeechSynthesisOutputFormat(SpeechSynthesisOutputFormat.Riff24Khz16BitMonoPcm);
                                break;
                            case "Riff48Khz16BitMonoPcm":
                                config.SetSpeechSynthesisOutputFormat(SpeechSynthesisOutputFormat.Riff48Khz16BitMonoPcm);
                                break;
                            case "Riff8Khz16BitMonoPcm":
                                config.SetSpeechSynthesisOutputFormat(SpeechSynthesisOutputFormat.Riff8Khz16BitMonoPcm);
                                break;
                        }
                        SpeechSynthesizer synthesizer = new SpeechSynthesizer(config, audioconfig);
                        // The synthesizer and file output are disposed only when the asynchronous
                        // speak finishes, which also closes the WAV file.
                        synthesizer.SpeakTextAsync(texttoSpeech.Text).ContinueWith(t => { synthesizer.Dispose(); audioconfig.Dispose(); });
                    }
                }
            }
            catch (Exception error)
            {
                MessageBox.Show("Error description: " + error.Message, "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Takes the voice, caption and row index from the selected row; SelectedRows[0] throws
        /// when no row is selected, and the catch reports it.
        /// </summary>
        private void DataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                Globals.SelectedVoice = DataGridView.SelectedRows[0].Cells[3].Value.ToString();
                labeltexttocovert.Text = "Write Text to Convert - " + DataGridView.SelectedRows[0].Cells[0].Value.ToString() + ", "
                    + DataGridView.SelectedRows[0].Cells[1].Value.ToString() + ", " + DataGridView.SelectedRows[0].Cells[2].Value.ToString();
                Globals.SeletedRow = DataGridView.CurrentRow.Index;
            }
            catch (Exception error)
            {
                MessageBox.Show("Error description: " + error.Message, "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Same update as the double-click handler. On a header click (RowIndex -1), the reselect
        /// is skipped and the current selection is used.
        /// </summary>
        private void DataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Mono raises CellClick before it moves the selection to the clicked row.
                if (e.RowIndex >= 0)
                {
                    DataGridView.ClearSelection();
                    DataGridView.Rows[e.RowIndex].Selected = true;
                }
                Globals.SelectedVoice = DataGridView.SelectedRows[0].Cells[3].Value.ToString();
                labeltexttocovert.Text = "Write Text to Convert - " + DataGridView.SelectedRows[0].Cells[0].Value.ToString() + ", "
                    + DataGridView.SelectedRows[0].Cells[1].Value.ToString() + ", " + DataGridView.SelectedRows[0].Cells[2].Value.ToString();
                Globals.SeletedRow = DataGridView.CurrentRow.Index;
            }
            catch (Exception error)
            {
                MessageBox.Show("Error description: " + error.Message, "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Same update as the cell handlers, for clicks on the row header, where the grid's own
        /// full-row selection has already picked the row.
        /// </summary>
        private void DataGridView_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                Globals.SelectedVoice = DataGridView.SelectedRows[0].Cells[3].Value.ToString();
                labeltexttocovert.Text = "Write Text to Convert - " + DataGridView.SelectedRows[0].Cells[0].Value.ToString() + ", "
                    + DataGridView.SelectedRows[0].Cells[1].Value.ToString() + ", " + DataGridView.SelectedRows[0].Cells[2].Value.ToString();
                Globals.SeletedRow = DataGridView.CurrentRow.Index;
            }
            catch (Exception error)
            {
                MessageBox.Show("Error description: " + error.Message, "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Saves the key box to data/key.txt and the selected row index and audio format to
        /// data/config.txt, and makes the key live at once through Globals.AzureKey.
        /// </summary>
        private void ButtonSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (File.Exists("data/key.txt"))
                {
                    // Deleting first makes AppendText start a new file, so the file holds only the
                    // current key and not earlier ones.
                    File.Delete("data/key.txt");
                }
                StreamWriter sw = File.AppendText("data/key.txt");
                sw.WriteLine(TextAzureKey.Text);
                sw.Close();
                Globals.AzureKey = TextAzureKey.Text;
                if (File.Exists("data/config.txt"))
                {
                    File.Delete("data/config.txt");
                }
                using (sw = File.AppendText("data/config.txt"))
                {
                    // The row index goes first, because the constructor parses only the first line
                    // as an integer. If no row is selected this throws after the key was already
                    // written and config.txt deleted, so the next start skips the row restore.
                    sw.WriteLine(DataGridView.SelectedRows[0].Index);
                    sw.WriteLine(ComboAudioFormat.Text);
                }
            }
            catch (Exception error)
            {
                MessageBox.Show("Error description: " + error.Message, "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Goes back to the shorter height also used at startup when a key exists.
                this.Height = 483;
            }
            catch (Exception error)
            {
                MessageBox.Show("Error description: " + error.Message, "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void MenuSettings_Click(object sender, EventArgs e)
        {
            try
            {
                // Grows the form to bring the key box and the Save and Close Settings buttons into
                // view.
                this.Height = 596;
            }
            catch (Exception error)
            {
                MessageBox.Show("Error description: " + error.Message, "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Only raises the flag; the batch loop reads it after its current pause and stops
            // there.
            CancelProcess = true;
        }
        private void ATTS_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any close, including one started by Application.Exit, asks first; answering No
            // cancels it and leaves the form open.
            if (MessageBox.Show("Are you sure you want to exit?", "Azure CALLANIX", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                e.Cancel = true;
            }
        }

        private void MenuExit_Click(object sender, EventArgs e)
        {
            // Application.Exit raises FormClosing on open forms, so the confirmation in
            // ATTS_FormClosing also applies here.
            Application.Exit();
        }
    }
}
