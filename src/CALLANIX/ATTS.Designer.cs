namespace CALLANIX
{
    partial class ATTS
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox texttoSpeech;
        private FontAwesome.Sharp.IconButton BtnSaveRecord;
        private FontAwesome.Sharp.IconButton BtnPlay;
        private System.Windows.Forms.Label labeltexttocovert;
        private FontAwesome.Sharp.IconButton BtnRecordList;
        private FontAwesome.Sharp.IconButton BtnLoadList;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ListBox listBoxAudioFiles;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ListBox listBoxAudioText;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.OpenFileDialog openFile;
        private System.Windows.Forms.SaveFileDialog saveFile;
        private System.Windows.Forms.DataGridView DataGridView;
        private System.Windows.Forms.TextBox TextAzureKey;
        private System.Windows.Forms.Label label2;
        private FontAwesome.Sharp.IconButton ButtonSave;
        private FontAwesome.Sharp.IconButton ButtonClose;
        private System.Windows.Forms.DataGridViewTextBoxColumn Language;
        private System.Windows.Forms.DataGridViewTextBoxColumn Gender;
        private System.Windows.Forms.DataGridViewTextBoxColumn VoiceName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Voice;
        private System.Windows.Forms.DataGridViewTextBoxColumn StyleSupport;
        private System.Windows.Forms.ComboBox ComboAudioFormat;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MenuSettings;
        private System.Windows.Forms.ToolStripMenuItem MenuExit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private FontAwesome.Sharp.IconButton BtnCancel;

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ATTS));
            this.texttoSpeech = new System.Windows.Forms.TextBox();
            this.BtnSaveRecord = new FontAwesome.Sharp.IconButton();
            this.BtnPlay = new FontAwesome.Sharp.IconButton();
            this.labeltexttocovert = new System.Windows.Forms.Label();
            this.BtnRecordList = new FontAwesome.Sharp.IconButton();
            this.BtnLoadList = new FontAwesome.Sharp.IconButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ButtonClose = new FontAwesome.Sharp.IconButton();
            this.ButtonSave = new FontAwesome.Sharp.IconButton();
            this.BtnCancel = new FontAwesome.Sharp.IconButton();
            this.listBoxAudioFiles = new System.Windows.Forms.ListBox();
            this.label4 = new System.Windows.Forms.Label();
            this.listBoxAudioText = new System.Windows.Forms.ListBox();
            this.openFile = new System.Windows.Forms.OpenFileDialog();
            this.saveFile = new System.Windows.Forms.SaveFileDialog();
            this.DataGridView = new System.Windows.Forms.DataGridView();
            this.Language = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Gender = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VoiceName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Voice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StyleSupport = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TextAzureKey = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.ComboAudioFormat = new System.Windows.Forms.ComboBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuExit = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridView)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // texttoSpeech
            // 
            this.texttoSpeech.Font = new System.Drawing.Font("Arial Narrow", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.texttoSpeech.Location = new System.Drawing.Point(216, 212);
            this.texttoSpeech.Multiline = true;
            this.texttoSpeech.Name = "texttoSpeech";
            this.texttoSpeech.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.texttoSpeech.Size = new System.Drawing.Size(570, 159);
            this.texttoSpeech.TabIndex = 0;
            this.texttoSpeech.Text = "Ese agente ya ha sido autenticado. Por favor ingrese su número de agente seguido " +
    "por la tecla de número.";
            // 
            // BtnSaveRecord
            // 
            this.BtnSaveRecord.IconChar = FontAwesome.Sharp.IconChar.FileAudio;
            this.BtnSaveRecord.IconColor = System.Drawing.Color.Black;
            this.BtnSaveRecord.IconFont = FontAwesome.Sharp.IconFont.Auto;
            this.BtnSaveRecord.Location = new System.Drawing.Point(722, 377);
            this.BtnSaveRecord.Name = "BtnSaveRecord";
            this.BtnSaveRecord.Size = new System.Drawing.Size(66, 66);
            this.BtnSaveRecord.TabIndex = 4;
            this.BtnSaveRecord.Text = "Save";
            this.BtnSaveRecord.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolTip1.SetToolTip(this.BtnSaveRecord, "Save Text to Audio File");
            this.BtnSaveRecord.UseVisualStyleBackColor = true;
            this.BtnSaveRecord.Click += new System.EventHandler(this.BtnSaveRecord_Click);
            // 
            // BtnPlay
            // 
            this.BtnPlay.IconChar = FontAwesome.Sharp.IconChar.Play;
            this.BtnPlay.IconColor = System.Drawing.Color.Black;
            this.BtnPlay.IconFont = FontAwesome.Sharp.IconFont.Auto;
            this.BtnPlay.Location = new System.Drawing.Point(648, 377);
            this.BtnPlay.Name = "BtnPlay";
            this.BtnPlay.Size = new System.Drawing.Size(66, 66);
            this.BtnPlay.TabIndex = 5;
            this.BtnPlay.Text = "Play";
            this.BtnPlay.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolTip1.SetToolTip(this.BtnPlay, "Play Text");
            this.BtnPlay.UseVisualStyleBackColor = true;
            this.BtnPlay.Click += new System.EventHandler(this.BtnPlay_Click);
            // 
            // labeltexttocovert
            // 
            this.labeltexttocovert.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labeltexttocovert.Location = new System.Drawing.Point(211, 186);
            this.labeltexttocovert.Name = "labeltexttocovert";
            this.labeltexttocovert.Size = new System.Drawing.Size(575, 23);
            this.labeltexttocovert.TabIndex = 12;
            this.labeltexttocovert.Text = "Write Text to Convert to Audio";
            this.labeltexttocovert.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnRecordList
            // 
            this.BtnRecordList.Enabled = false;
            this.BtnRecordList.IconChar = FontAwesome.Sharp.IconChar.RecordVinyl;
            this.BtnRecordList.IconColor = System.Drawing.Color.Black;
            this.BtnRecordList.IconFont = FontAwesome.Sharp.IconFont.Auto;
            this.BtnRecordList.Location = new System.Drawing.Point(141, 377);
            this.BtnRecordList.Name = "BtnRecordList";
            this.BtnRecordList.Size = new System.Drawing.Size(66, 66);
            this.BtnRecordList.TabIndex = 13;
            this.BtnRecordList.Text = "Record";
            this.BtnRecordList.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolTip1.SetToolTip(this.BtnRecordList, "Conver To Audio all List");
            this.BtnRecordList.UseVisualStyleBackColor = true;
            this.BtnRecordList.Click += new System.EventHandler(this.BtnRecordingList_Click);
            // 
            // BtnLoadList
            // 
            this.BtnLoadList.IconChar = FontAwesome.Sharp.IconChar.List;
            this.BtnLoadList.IconColor = System.Drawing.Color.Black;
            this.BtnLoadList.IconFont = FontAwesome.Sharp.IconFont.Auto;
            this.BtnLoadList.Location = new System.Drawing.Point(12, 377);
            this.BtnLoadList.Name = "BtnLoadList";
            this.BtnLoadList.Size = new System.Drawing.Size(66, 66);
            this.BtnLoadList.TabIndex = 14;
            this.BtnLoadList.Text = "Import";
            this.BtnLoadList.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolTip1.SetToolTip(this.BtnLoadList, "Import CSV List (format: filename, texttocreateaudio)");
            this.BtnLoadList.UseVisualStyleBackColor = true;
            this.BtnLoadList.Click += new System.EventHandler(this.BtnLoadList_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::CALLANIX.Properties.Resources.quanofen_logo;
            this.pictureBox1.Location = new System.Drawing.Point(319, 378);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(186, 58);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 17;
            this.pictureBox1.TabStop = false;
            // 
            // ButtonClose
            // 
            this.ButtonClose.IconChar = FontAwesome.Sharp.IconChar.WindowClose;
            this.ButtonClose.IconColor = System.Drawing.Color.Black;
            this.ButtonClose.IconFont = FontAwesome.Sharp.IconFont.Auto;
            this.ButtonClose.Location = new System.Drawing.Point(649, 491);
            this.ButtonClose.Name = "ButtonClose";
            this.ButtonClose.Size = new System.Drawing.Size(138, 66);
            this.ButtonClose.TabIndex = 28;
            this.ButtonClose.Text = "Close Settings";
            this.ButtonClose.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolTip1.SetToolTip(this.ButtonClose, "Close Settings");
            this.ButtonClose.UseVisualStyleBackColor = true;
            this.ButtonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // ButtonSave
            // 
            this.ButtonSave.IconChar = FontAwesome.Sharp.IconChar.Save;
            this.ButtonSave.IconColor = System.Drawing.Color.Black;
            this.ButtonSave.IconFont = FontAwesome.Sharp.IconFont.Auto;
            this.ButtonSave.Location = new System.Drawing.Point(12, 491);
            this.ButtonSave.Name = "ButtonSave";
            this.ButtonSave.Size = new System.Drawing.Size(631, 66);
            this.ButtonSave.TabIndex = 27;
            this.ButtonSave.Text = "Save Settings";
            this.ButtonSave.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolTip1.SetToolTip(this.ButtonSave, "Save Settings");
            this.ButtonSave.UseVisualStyleBackColor = true;
            this.ButtonSave.Click += new System.EventHandler(this.ButtonSave_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.IconChar = FontAwesome.Sharp.IconChar.Stop;
            this.BtnCancel.IconColor = System.Drawing.Color.Black;
            this.BtnCancel.IconFont = FontAwesome.Sharp.IconFont.Auto;
            this.BtnCancel.Location = new System.Drawing.Point(141, 378);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(66, 66);
            this.BtnCancel.TabIndex = 32;
            this.BtnCancel.Text = "Cancel";
            this.BtnCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolTip1.SetToolTip(this.BtnCancel, "Cancel Conversion Process");
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Visible = false;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // listBoxAudioFiles
            // 
            this.listBoxAudioFiles.FormattingEnabled = true;
            this.listBoxAudioFiles.Location = new System.Drawing.Point(12, 212);
            this.listBoxAudioFiles.Name = "listBoxAudioFiles";
            this.listBoxAudioFiles.Size = new System.Drawing.Size(198, 160);
            this.listBoxAudioFiles.TabIndex = 20;
            this.listBoxAudioFiles.Click += new System.EventHandler(this.ListBoxAudioFiles_Click);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(12, 186);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(198, 23);
            this.label4.TabIndex = 21;
            this.label4.Text = "List of Files";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // listBoxAudioText
            // 
            this.listBoxAudioText.FormattingEnabled = true;
            this.listBoxAudioText.Location = new System.Drawing.Point(84, 377);
            this.listBoxAudioText.Name = "listBoxAudioText";
            this.listBoxAudioText.Size = new System.Drawing.Size(51, 56);
            this.listBoxAudioText.TabIndex = 22;
            this.listBoxAudioText.Visible = false;
            // 
            // openFile
            // 
            this.openFile.DereferenceLinks = false;
            // 
            // DataGridView
            // 
            this.DataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.DataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Language,
            this.Gender,
            this.VoiceName,
            this.Voice,
            this.StyleSupport});
            this.DataGridView.Location = new System.Drawing.Point(12, 27);
            this.DataGridView.Name = "DataGridView";
            this.DataGridView.ReadOnly = true;
            this.DataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DataGridView.Size = new System.Drawing.Size(774, 156);
            this.DataGridView.TabIndex = 23;
            this.DataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView_CellClick);
            this.DataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView_CellDoubleClick);
            this.DataGridView.RowHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DataGridView_RowHeaderMouseClick);
            // 
            // Language
            // 
            this.Language.HeaderText = "Language";
            this.Language.Name = "Language";
            this.Language.ReadOnly = true;
            this.Language.Width = 200;
            // 
            // Gender
            // 
            this.Gender.HeaderText = "Gender";
            this.Gender.Name = "Gender";
            this.Gender.ReadOnly = true;
            // 
            // VoiceName
            // 
            this.VoiceName.HeaderText = "Voice Name";
            this.VoiceName.Name = "VoiceName";
            this.VoiceName.ReadOnly = true;
            // 
            // Voice
            // 
            this.Voice.HeaderText = "Voice";
            this.Voice.Name = "Voice";
            this.Voice.ReadOnly = true;
            this.Voice.Visible = false;
            // 
            // StyleSupport
            // 
            this.StyleSupport.HeaderText = "Style Support";
            this.StyleSupport.Name = "StyleSupport";
            this.StyleSupport.ReadOnly = true;
            this.StyleSupport.Width = 310;
            // 
            // TextAzureKey
            // 
            this.TextAzureKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextAzureKey.Location = new System.Drawing.Point(251, 459);
            this.TextAzureKey.Name = "TextAzureKey";
            this.TextAzureKey.Size = new System.Drawing.Size(537, 26);
            this.TextAzureKey.TabIndex = 26;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(13, 462);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(213, 20);
            this.label2.TabIndex = 25;
            this.label2.Text = "Microsoft Azure CALLANIX API Key";
            // 
            // ComboAudioFormat
            // 
            this.ComboAudioFormat.FormattingEnabled = true;
            this.ComboAudioFormat.Items.AddRange(new object[] {
            "Raw16Khz16BitMonoPcm",
            "Raw24Khz16BitMonoPcm",
            "Raw48Khz16BitMonoPcm",
            "Raw8Khz16BitMonoPcm",
            "Riff16Khz16BitMonoPcm",
            "Riff24Khz16BitMonoPcm",
            "Riff48Khz16BitMonoPcm",
            "Riff8Khz16BitMonoPcm"});
            this.ComboAudioFormat.Location = new System.Drawing.Point(84, 424);
            this.ComboAudioFormat.Name = "ComboAudioFormat";
            this.ComboAudioFormat.Size = new System.Drawing.Size(57, 21);
            this.ComboAudioFormat.TabIndex = 30;
            this.ComboAudioFormat.Text = "Select Audio Format";
            this.ComboAudioFormat.Visible = false;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.settingsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(800, 24);
            this.menuStrip1.TabIndex = 31;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuSettings,
            this.toolStripSeparator1,
            this.MenuExit});
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
            this.settingsToolStripMenuItem.Text = "Menu";
            // 
            // MenuSettings
            // 
            this.MenuSettings.Name = "MenuSettings";
            this.MenuSettings.Size = new System.Drawing.Size(116, 22);
            this.MenuSettings.Text = "Settings";
            this.MenuSettings.Click += new System.EventHandler(this.MenuSettings_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(113, 6);
            // 
            // MenuExit
            // 
            this.MenuExit.Name = "MenuExit";
            this.MenuExit.Size = new System.Drawing.Size(116, 22);
            this.MenuExit.Text = "Exit";
            this.MenuExit.Click += new System.EventHandler(this.MenuExit_Click);
            // 
            // ATTS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 565);
            this.Controls.Add(this.ComboAudioFormat);
            this.Controls.Add(this.ButtonClose);
            this.Controls.Add(this.ButtonSave);
            this.Controls.Add(this.TextAzureKey);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.DataGridView);
            this.Controls.Add(this.listBoxAudioText);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.listBoxAudioFiles);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.BtnLoadList);
            this.Controls.Add(this.BtnRecordList);
            this.Controls.Add(this.labeltexttocovert);
            this.Controls.Add(this.BtnPlay);
            this.Controls.Add(this.BtnSaveRecord);
            this.Controls.Add(this.texttoSpeech);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.BtnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "ATTS";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Azure Neural Text To Speech";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ATTS_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridView)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
