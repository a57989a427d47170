using System.Collections.Generic;

namespace Mapic {
    partial class Form1 {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.rdbWall = new System.Windows.Forms.RadioButton();
            this.rdbDoor = new System.Windows.Forms.RadioButton();
            this.rdbErase = new System.Windows.Forms.RadioButton();
            this.rdbURWall = new System.Windows.Forms.RadioButton();
            this.rdbDLWall = new System.Windows.Forms.RadioButton();
            this.rdbDLDoor = new System.Windows.Forms.RadioButton();
            this.rdbURDoor = new System.Windows.Forms.RadioButton();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.ファイルToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmNew = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAddMap = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLoad = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMapDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmSave = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSaveMPI = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmImageSave = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmHtmlOutput = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmTwitPic = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.終了EToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.描画DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.壁WToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ドアDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.消しゴムEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.一方通行UToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.一方通行ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.一方通行ドアYToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.一方通行HToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmArea = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTrap = new System.Windows.Forms.ToolStripMenuItem();
            this.アルファベットaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.smiUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.smiRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmShift = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmResize = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmGuide = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCellSmall = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCellMedium = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCellLarge = new System.Windows.Forms.ToolStripMenuItem();
            this.プレビューPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSetPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.プレビュー実行EToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.メモMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.メモ画面の表示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmFontSmall = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmFontMiddle = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmFontLarge = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMapChange = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMapBack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMapNext = new System.Windows.Forms.ToolStripMenuItem();
            this.その他OToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.全消去RToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmController = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmRandMap = new System.Windows.Forms.ToolStripMenuItem();
            this.rdbLetter = new System.Windows.Forms.RadioButton();
            this.rdbArea = new System.Windows.Forms.RadioButton();
            this.rdbTrap = new System.Windows.Forms.RadioButton();
            this.lblPoint = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.btnArea = new System.Windows.Forms.Button();
            this.btnTrap = new System.Windows.Forms.Button();
            this.btnText = new System.Windows.Forms.Button();
            this.MapSelect = new System.Windows.Forms.ComboBox();
            this.chkDeleteWall = new System.Windows.Forms.CheckBox();
            this.chkDeleteIcon = new System.Windows.Forms.CheckBox();
            this.chkDeleteArea = new System.Windows.Forms.CheckBox();
            this.mapping = new Mapic.ucMapWrapper();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // rdbWall
            // 
            this.rdbWall.AutoSize = true;
            this.rdbWall.Checked = true;
            this.rdbWall.Location = new System.Drawing.Point(4, 34);
            this.rdbWall.Name = "rdbWall";
            this.rdbWall.Size = new System.Drawing.Size(85, 16);
            this.rdbWall.TabIndex = 1;
            this.rdbWall.TabStop = true;
            this.rdbWall.Text = "壁　(Ctrl+W)";
            this.rdbWall.UseVisualStyleBackColor = true;
            this.rdbWall.CheckedChanged += new System.EventHandler(this.rdbWall_CheckedChanged);
            // 
            // rdbDoor
            // 
            this.rdbDoor.AutoSize = true;
            this.rdbDoor.Location = new System.Drawing.Point(4, 56);
            this.rdbDoor.Name = "rdbDoor";
            this.rdbDoor.Size = new System.Drawing.Size(84, 16);
            this.rdbDoor.TabIndex = 2;
            this.rdbDoor.Text = "扉　(Ctrl+D)";
            this.rdbDoor.UseVisualStyleBackColor = true;
            this.rdbDoor.CheckedChanged += new System.EventHandler(this.rdbDoor_CheckedChanged);
            // 
            // rdbErase
            // 
            this.rdbErase.AutoSize = true;
            this.rdbErase.Location = new System.Drawing.Point(4, 78);
            this.rdbErase.Name = "rdbErase";
            this.rdbErase.Size = new System.Drawing.Size(87, 16);
            this.rdbErase.TabIndex = 3;
            this.rdbErase.Text = "消去(Ctrl+E)";
            this.rdbErase.UseVisualStyleBackColor = true;
            this.rdbErase.CheckedChanged += new System.EventHandler(this.rdbErase_CheckedChanged);
            // 
            // rdbURWall
            // 
            this.rdbURWall.AutoSize = true;
            this.rdbURWall.Location = new System.Drawing.Point(4, 166);
            this.rdbURWall.Name = "rdbURWall";
            this.rdbURWall.Size = new System.Drawing.Size(95, 16);
            this.rdbURWall.TabIndex = 7;
            this.rdbURWall.Text = "一方通行↑→";
            this.rdbURWall.UseVisualStyleBackColor = true;
            this.rdbURWall.CheckedChanged += new System.EventHandler(this.rdbURWall_CheckedChanged);
            // 
            // rdbDLWall
            // 
            this.rdbDLWall.AutoSize = true;
            this.rdbDLWall.Location = new System.Drawing.Point(4, 188);
            this.rdbDLWall.Name = "rdbDLWall";
            this.rdbDLWall.Size = new System.Drawing.Size(95, 16);
            this.rdbDLWall.TabIndex = 8;
            this.rdbDLWall.Text = "一方通行↓←";
            this.rdbDLWall.UseVisualStyleBackColor = true;
            this.rdbDLWall.CheckedChanged += new System.EventHandler(this.rdbDLWall_CheckedChanged);
            // 
            // rdbDLDoor
            // 
            this.rdbDLDoor.AutoSize = true;
            this.rdbDLDoor.Location = new System.Drawing.Point(4, 232);
            this.rdbDLDoor.Name = "rdbDLDoor";
            this.rdbDLDoor.Size = new System.Drawing.Size(93, 16);
            this.rdbDLDoor.TabIndex = 10;
            this.rdbDLDoor.Text = "一方ドア ↓←";
            this.rdbDLDoor.UseVisualStyleBackColor = true;
            this.rdbDLDoor.CheckedChanged += new System.EventHandler(this.rdbDLDoor_CheckedChanged);
            // 
            // rdbURDoor
            // 
            this.rdbURDoor.AutoSize = true;
            this.rdbURDoor.Location = new System.Drawing.Point(4, 210);
            this.rdbURDoor.Name = "rdbURDoor";
            this.rdbURDoor.Size = new System.Drawing.Size(93, 16);
            this.rdbURDoor.TabIndex = 9;
            this.rdbURDoor.Text = "一方ドア ↑→";
            this.rdbURDoor.UseVisualStyleBackColor = true;
            this.rdbURDoor.CheckedChanged += new System.EventHandler(this.rdbURDoor_CheckedChanged);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ファイルToolStripMenuItem,
            this.描画DToolStripMenuItem,
            this.toolStripMenuItem2,
            this.プレビューPToolStripMenuItem,
            this.メモMToolStripMenuItem,
            this.toolStripMenuItem3,
            this.tsmMapChange,
            this.その他OToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(553, 26);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // ファイルToolStripMenuItem
            // 
            this.ファイルToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmNew,
            this.tsmAddMap,
            this.tsmLoad,
            this.tsmMapDelete,
            this.toolStripSeparator5,
            this.tsmSave,
            this.tsmSaveAs,
            this.tsmSaveMPI,
            this.toolStripSeparator6,
            this.tsmImageSave,
            this.tsmHtmlOutput,
            this.toolStripSeparator9,
            this.tsmTwitPic,
            this.toolStripSeparator2,
            this.終了EToolStripMenuItem});
            this.ファイルToolStripMenuItem.Name = "ファイルToolStripMenuItem";
            this.ファイルToolStripMenuItem.Size = new System.Drawing.Size(85, 22);
            this.ファイルToolStripMenuItem.Text = "ファイル(&F)";
            this.ファイルToolStripMenuItem.Click += new System.EventHandler(this.ファイルToolStripMenuItem_Click);
            // 
            // tsmNew
            // 
            this.tsmNew.Name = "tsmNew";
            this.tsmNew.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.tsmNew.Size = new System.Drawing.Size(295, 22);
            this.tsmNew.Text = "新規(&N)";
            this.tsmNew.Click += new System.EventHandler(this.tsmNew_Click);
            // 
            // tsmAddMap
            // 
            this.tsmAddMap.Name = "tsmAddMap";
            this.tsmAddMap.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.tsmAddMap.Size = new System.Drawing.Size(295, 22);
            this.tsmAddMap.Text = "マップの追加(&O)";
            this.tsmAddMap.Click += new System.EventHandler(this.tsmAddMap_Click);
            // 
            // tsmLoad
            // 
            this.tsmLoad.Name = "tsmLoad";
            this.tsmLoad.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.tsmLoad.Size = new System.Drawing.Size(295, 22);
            this.tsmLoad.Text = "読込(&L)";
            this.tsmLoad.Click += new System.EventHandler(this.tsmLoad_Click);
            // 
            // tsmMapDelete
            // 
            this.tsmMapDelete.Name = "tsmMapDelete";
            this.tsmMapDelete.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton)
                        | System.Windows.Forms.Keys.Back)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control)));
            this.tsmMapDelete.Size = new System.Drawing.Size(295, 22);
            this.tsmMapDelete.Text = "マップの削除(&D)";
            this.tsmMapDelete.Click += new System.EventHandler(this.tsmMapDelete_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(292, 6);
            // 
            // tsmSave
            // 
            this.tsmSave.Name = "tsmSave";
            this.tsmSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.tsmSave.Size = new System.Drawing.Size(295, 22);
            this.tsmSave.Text = "保存(&S)";
            this.tsmSave.Click += new System.EventHandler(this.tsmSave_Click);
            // 
            // tsmSaveAs
            // 
            this.tsmSaveAs.Name = "tsmSaveAs";
            this.tsmSaveAs.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt)
                        | System.Windows.Forms.Keys.S)));
            this.tsmSaveAs.Size = new System.Drawing.Size(295, 22);
            this.tsmSaveAs.Text = "個別保存(&A)";
            this.tsmSaveAs.Click += new System.EventHandler(this.tsmSaveAs_Click);
            // 
            // tsmSaveMPI
            // 
            this.tsmSaveMPI.Enabled = false;
            this.tsmSaveMPI.Name = "tsmSaveMPI";
            this.tsmSaveMPI.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.S)));
            this.tsmSaveMPI.Size = new System.Drawing.Size(295, 22);
            this.tsmSaveMPI.Text = "全マップを1つに保存(&M)";
            this.tsmSaveMPI.Visible = false;
            this.tsmSaveMPI.Click += new System.EventHandler(this.tsmSaveMPI_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(292, 6);
            // 
            // tsmImageSave
            // 
            this.tsmImageSave.Name = "tsmImageSave";
            this.tsmImageSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
            this.tsmImageSave.Size = new System.Drawing.Size(295, 22);
            this.tsmImageSave.Text = "画像保存(&I)";
            this.tsmImageSave.Click += new System.EventHandler(this.tsmImageSave_Click);
            // 
            // tsmHtmlOutput
            // 
            this.tsmHtmlOutput.Name = "tsmHtmlOutput";
            this.tsmHtmlOutput.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
            this.tsmHtmlOutput.Size = new System.Drawing.Size(295, 22);
            this.tsmHtmlOutput.Text = "html出力(&H)";
            this.tsmHtmlOutput.Click += new System.EventHandler(this.tsmHtmlOutput_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(292, 6);
            // 
            // tsmTwitPic
            // 
            this.tsmTwitPic.Name = "tsmTwitPic";
            this.tsmTwitPic.Size = new System.Drawing.Size(295, 22);
            this.tsmTwitPic.Text = "Twitter連動画像投稿(&T)";
            this.tsmTwitPic.Click += new System.EventHandler(this.tsmTwitPic_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(292, 6);
            // 
            // 終了EToolStripMenuItem
            // 
            this.終了EToolStripMenuItem.Name = "終了EToolStripMenuItem";
            this.終了EToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.終了EToolStripMenuItem.Size = new System.Drawing.Size(295, 22);
            this.終了EToolStripMenuItem.Text = "終了(&E)";
            this.終了EToolStripMenuItem.Click += new System.EventHandler(this.終了EToolStripMenuItem_Click);
            // 
            // 描画DToolStripMenuItem
            // 
            this.描画DToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.壁WToolStripMenuItem,
            this.ドアDToolStripMenuItem,
            this.消しゴムEToolStripMenuItem,
            this.toolStripSeparator1,
            this.一方通行UToolStripMenuItem,
            this.一方通行ToolStripMenuItem,
            this.一方通行ドアYToolStripMenuItem,
            this.一方通行HToolStripMenuItem,
            this.toolStripSeparator3,
            this.tsmArea,
            this.tsmTrap,
            this.アルファベットaToolStripMenuItem});
            this.描画DToolStripMenuItem.Name = "描画DToolStripMenuItem";
            this.描画DToolStripMenuItem.Size = new System.Drawing.Size(63, 22);
            this.描画DToolStripMenuItem.Text = "描画(&D)";
            // 
            // 壁WToolStripMenuItem
            // 
            this.壁WToolStripMenuItem.Name = "壁WToolStripMenuItem";
            this.壁WToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.W)));
            this.壁WToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.壁WToolStripMenuItem.Text = "壁(&W)";
            this.壁WToolStripMenuItem.Click += new System.EventHandler(this.壁WToolStripMenuItem_Click);
            // 
            // ドアDToolStripMenuItem
            // 
            this.ドアDToolStripMenuItem.Name = "ドアDToolStripMenuItem";
            this.ドアDToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.ドアDToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.ドアDToolStripMenuItem.Text = "ドア(&D)";
            this.ドアDToolStripMenuItem.Click += new System.EventHandler(this.ドアDToolStripMenuItem_Click);
            // 
            // 消しゴムEToolStripMenuItem
            // 
            this.消しゴムEToolStripMenuItem.Name = "消しゴムEToolStripMenuItem";
            this.消しゴムEToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.消しゴムEToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.消しゴムEToolStripMenuItem.Text = "消しゴム(&E)";
            this.消しゴムEToolStripMenuItem.Click += new System.EventHandler(this.消しゴムEToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(202, 6);
            // 
            // 一方通行UToolStripMenuItem
            // 
            this.一方通行UToolStripMenuItem.Name = "一方通行UToolStripMenuItem";
            this.一方通行UToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.一方通行UToolStripMenuItem.Text = "一方通行(↑,→)(&J)";
            this.一方通行UToolStripMenuItem.Click += new System.EventHandler(this.一方通行UToolStripMenuItem_Click);
            // 
            // 一方通行ToolStripMenuItem
            // 
            this.一方通行ToolStripMenuItem.Name = "一方通行ToolStripMenuItem";
            this.一方通行ToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.一方通行ToolStripMenuItem.Text = "一方通行(↓,←)(&G)";
            this.一方通行ToolStripMenuItem.Click += new System.EventHandler(this.一方通行ToolStripMenuItem_Click);
            // 
            // 一方通行ドアYToolStripMenuItem
            // 
            this.一方通行ドアYToolStripMenuItem.Name = "一方通行ドアYToolStripMenuItem";
            this.一方通行ドアYToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.一方通行ドアYToolStripMenuItem.Text = "一方通行ドア(↑,→)(&Y)";
            this.一方通行ドアYToolStripMenuItem.Click += new System.EventHandler(this.一方通行ドアYToolStripMenuItem_Click);
            // 
            // 一方通行HToolStripMenuItem
            // 
            this.一方通行HToolStripMenuItem.Name = "一方通行HToolStripMenuItem";
            this.一方通行HToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.一方通行HToolStripMenuItem.Text = "一方通行ドア(↓,←)(&H)";
            this.一方通行HToolStripMenuItem.Click += new System.EventHandler(this.一方通行HToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(202, 6);
            // 
            // tsmArea
            // 
            this.tsmArea.Name = "tsmArea";
            this.tsmArea.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.tsmArea.Size = new System.Drawing.Size(205, 22);
            this.tsmArea.Text = "エリア(&A)";
            this.tsmArea.Click += new System.EventHandler(this.tsmArea_Click);
            // 
            // tsmTrap
            // 
            this.tsmTrap.Name = "tsmTrap";
            this.tsmTrap.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.tsmTrap.Size = new System.Drawing.Size(205, 22);
            this.tsmTrap.Text = "アイコン(&T)";
            this.tsmTrap.Click += new System.EventHandler(this.tsmTrap_Click);
            // 
            // アルファベットaToolStripMenuItem
            // 
            this.アルファベットaToolStripMenuItem.Name = "アルファベットaToolStripMenuItem";
            this.アルファベットaToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L)));
            this.アルファベットaToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.アルファベットaToolStripMenuItem.Text = "文字(&C)";
            this.アルファベットaToolStripMenuItem.Click += new System.EventHandler(this.アルファベットaToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.smiUndo,
            this.smiRedo,
            this.toolStripSeparator8,
            this.tsmShift,
            this.tsmResize,
            this.tsmGuide,
            this.toolStripSeparator12,
            this.tsmSetting});
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(61, 22);
            this.toolStripMenuItem2.Text = "編集(&E)";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // smiUndo
            // 
            this.smiUndo.Name = "smiUndo";
            this.smiUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.smiUndo.Size = new System.Drawing.Size(202, 22);
            this.smiUndo.Text = "前に戻す(&Z)";
            this.smiUndo.Click += new System.EventHandler(this.smiUndo_Click);
            // 
            // smiRedo
            // 
            this.smiRedo.Name = "smiRedo";
            this.smiRedo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
            this.smiRedo.Size = new System.Drawing.Size(202, 22);
            this.smiRedo.Text = "先に進める(&Y)";
            this.smiRedo.Click += new System.EventHandler(this.smiRedo_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(199, 6);
            // 
            // tsmShift
            // 
            this.tsmShift.Name = "tsmShift";
            this.tsmShift.Size = new System.Drawing.Size(202, 22);
            this.tsmShift.Text = "シフト(&S)";
            this.tsmShift.Click += new System.EventHandler(this.tsmShift_Click);
            // 
            // tsmResize
            // 
            this.tsmResize.Name = "tsmResize";
            this.tsmResize.Size = new System.Drawing.Size(202, 22);
            this.tsmResize.Text = "マップサイズの変更(&R)";
            this.tsmResize.Click += new System.EventHandler(this.tsmResize_Click);
            // 
            // tsmGuide
            // 
            this.tsmGuide.Name = "tsmGuide";
            this.tsmGuide.Size = new System.Drawing.Size(202, 22);
            this.tsmGuide.Text = "方眼を表示(&G)";
            this.tsmGuide.Click += new System.EventHandler(this.tsmGuide_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(199, 6);
            // 
            // tsmSetting
            // 
            this.tsmSetting.Name = "tsmSetting";
            this.tsmSetting.Size = new System.Drawing.Size(202, 22);
            this.tsmSetting.Text = "設定(&C)";
            this.tsmSetting.Click += new System.EventHandler(this.tsmSetting_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmCellSmall,
            this.tsmCellMedium,
            this.tsmCellLarge});
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(98, 22);
            this.toolStripMenuItem3.Text = "方眼サイズ(&S)";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // tsmCellSmall
            // 
            this.tsmCellSmall.Name = "tsmCellSmall";
            this.tsmCellSmall.Size = new System.Drawing.Size(153, 22);
            this.tsmCellSmall.Text = "小(16x16)(&S)";
            this.tsmCellSmall.Click += new System.EventHandler(this.tsmCellSmall_Click);
            // 
            // tsmCellMedium
            // 
            this.tsmCellMedium.Name = "tsmCellMedium";
            this.tsmCellMedium.Size = new System.Drawing.Size(153, 22);
            this.tsmCellMedium.Text = "中(20x20)(&M)";
            this.tsmCellMedium.Click += new System.EventHandler(this.tsmCellMedium_Click);
            // 
            // tsmCellLarge
            // 
            this.tsmCellLarge.Name = "tsmCellLarge";
            this.tsmCellLarge.Size = new System.Drawing.Size(153, 22);
            this.tsmCellLarge.Text = "大(24x24)(&L)";
            this.tsmCellLarge.Click += new System.EventHandler(this.tsmCellLarge_Click);
            // 
            // プレビューPToolStripMenuItem
            // 
            this.プレビューPToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.tsmSetPreview,
            this.toolStripSeparator7,
            this.プレビュー実行EToolStripMenuItem});
            this.プレビューPToolStripMenuItem.Name = "プレビューPToolStripMenuItem";
            this.プレビューPToolStripMenuItem.Size = new System.Drawing.Size(97, 22);
            this.プレビューPToolStripMenuItem.Text = "プレビュー(&P)";
            this.プレビューPToolStripMenuItem.Click += new System.EventHandler(this.プレビューPToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.CheckOnClick = true;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(223, 22);
            this.toolStripMenuItem1.Text = "壁を無視する(&I)";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // tsmSetPreview
            // 
            this.tsmSetPreview.Name = "tsmSetPreview";
            this.tsmSetPreview.Size = new System.Drawing.Size(223, 22);
            this.tsmSetPreview.Text = "位置座標の指定(&S)";
            this.tsmSetPreview.Click += new System.EventHandler(this.tsmSetPreview_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(220, 6);
            // 
            // プレビュー実行EToolStripMenuItem
            // 
            this.プレビュー実行EToolStripMenuItem.Name = "プレビュー実行EToolStripMenuItem";
            this.プレビュー実行EToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.プレビュー実行EToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.プレビュー実行EToolStripMenuItem.Text = "プレビュー実行(&E)";
            this.プレビュー実行EToolStripMenuItem.Click += new System.EventHandler(this.プレビュー実行EToolStripMenuItem_Click);
            // 
            // メモMToolStripMenuItem
            // 
            this.メモMToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.メモ画面の表示ToolStripMenuItem,
            this.toolStripSeparator11,
            this.tsmFontSmall,
            this.tsmFontMiddle,
            this.tsmFontLarge});
            this.メモMToolStripMenuItem.Name = "メモMToolStripMenuItem";
            this.メモMToolStripMenuItem.Size = new System.Drawing.Size(64, 22);
            this.メモMToolStripMenuItem.Text = "メモ(&M)";
            this.メモMToolStripMenuItem.Click += new System.EventHandler(this.メモMToolStripMenuItem_Click);
            // 
            // メモ画面の表示ToolStripMenuItem
            // 
            this.メモ画面の表示ToolStripMenuItem.Name = "メモ画面の表示ToolStripMenuItem";
            this.メモ画面の表示ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
            this.メモ画面の表示ToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.メモ画面の表示ToolStripMenuItem.Text = "メモ画面の表示(&S)";
            this.メモ画面の表示ToolStripMenuItem.Click += new System.EventHandler(this.メモ画面の表示ToolStripMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(241, 6);
            // 
            // tsmFontSmall
            // 
            this.tsmFontSmall.Name = "tsmFontSmall";
            this.tsmFontSmall.Size = new System.Drawing.Size(244, 22);
            this.tsmFontSmall.Text = "メモフォントサイズ・小(9pt)";
            this.tsmFontSmall.Click += new System.EventHandler(this.tsmFontSmall_Click);
            // 
            // tsmFontMiddle
            // 
            this.tsmFontMiddle.Name = "tsmFontMiddle";
            this.tsmFontMiddle.Size = new System.Drawing.Size(244, 22);
            this.tsmFontMiddle.Text = "メモフォントサイズ・中(12pt)";
            this.tsmFontMiddle.Click += new System.EventHandler(this.tsmFontMiddle_Click);
            // 
            // tsmFontLarge
            // 
            this.tsmFontLarge.Name = "tsmFontLarge";
            this.tsmFontLarge.Size = new System.Drawing.Size(244, 22);
            this.tsmFontLarge.Text = "メモフォントサイズ・大(16pt)";
            this.tsmFontLarge.Click += new System.EventHandler(this.tsmFontLarge_Click);
            // 
            // tsmMapChange
            // 
            this.tsmMapChange.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmMapBack,
            this.tsmMapNext});
            this.tsmMapChange.Name = "tsmMapChange";
            this.tsmMapChange.Size = new System.Drawing.Size(80, 22);
            this.tsmMapChange.Text = "マップ変更";
            this.tsmMapChange.Visible = false;
            // 
            // tsmMapBack
            // 
            this.tsmMapBack.Name = "tsmMapBack";
            this.tsmMapBack.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control)));
            this.tsmMapBack.Size = new System.Drawing.Size(244, 22);
            this.tsmMapBack.Text = "前のマップに戻る";
            this.tsmMapBack.Click += new System.EventHandler(this.tsmMapBack_Click);
            // 
            // tsmMapNext
            // 
            this.tsmMapNext.Name = "tsmMapNext";
            this.tsmMapNext.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control)));
            this.tsmMapNext.Size = new System.Drawing.Size(244, 22);
            this.tsmMapNext.Text = "次のマップへ進む";
            this.tsmMapNext.Click += new System.EventHandler(this.tsmMapNext_Click);
            // 
            // その他OToolStripMenuItem
            // 
            this.その他OToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.全消去RToolStripMenuItem,
            this.toolStripSeparator4,
            this.tsmController,
            this.toolStripSeparator13,
            this.tsmRandMap});
            this.その他OToolStripMenuItem.Name = "その他OToolStripMenuItem";
            this.その他OToolStripMenuItem.Size = new System.Drawing.Size(75, 22);
            this.その他OToolStripMenuItem.Text = "その他(&O)";
            // 
            // rdbLetter
            // 
            this.rdbLetter.AutoSize = true;
            this.rdbLetter.Location = new System.Drawing.Point(4, 304);
            this.rdbLetter.Name = "rdbLetter";
            this.rdbLetter.Size = new System.Drawing.Size(47, 16);
            this.rdbLetter.TabIndex = 15;
            this.rdbLetter.Text = "文字";
            this.rdbLetter.UseVisualStyleBackColor = true;
            this.rdbLetter.CheckedChanged += new System.EventHandler(this.rdbLetter_CheckedChanged);
            // 
            // rdbArea
            // 
            this.rdbArea.AutoSize = true;
            this.rdbArea.Location = new System.Drawing.Point(4, 260);
            this.rdbArea.Name = "rdbArea";
            this.rdbArea.Size = new System.Drawing.Size(48, 16);
            this.rdbArea.TabIndex = 11;
            this.rdbArea.Text = "エリア";
            this.rdbArea.UseVisualStyleBackColor = true;
            this.rdbArea.CheckedChanged += new System.EventHandler(this.rdbArea_CheckedChanged);
            // 
            // rdbTrap
            // 
            this.rdbTrap.AutoSize = true;
            this.rdbTrap.Location = new System.Drawing.Point(4, 282);
            this.rdbTrap.Name = "rdbTrap";
            this.rdbTrap.Size = new System.Drawing.Size(58, 16);
            this.rdbTrap.TabIndex = 13;
            this.rdbTrap.Text = "アイコン";
            this.rdbTrap.UseVisualStyleBackColor = true;
            this.rdbTrap.CheckedChanged += new System.EventHandler(this.rdbTrap_CheckedChanged);
            // 
            // lblPoint
            // 
            this.lblPoint.AutoSize = true;
            this.lblPoint.Location = new System.Drawing.Point(2, 337);
            this.lblPoint.Name = "lblPoint";
            this.lblPoint.Size = new System.Drawing.Size(35, 12);
            this.lblPoint.TabIndex = 17;
            this.lblPoint.Text = "TEMP";
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // btnArea
            // 
            this.btnArea.BackColor = System.Drawing.Color.White;
            this.btnArea.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnArea.Location = new System.Drawing.Point(64, 260);
            this.btnArea.Name = "btnArea";
            this.btnArea.Size = new System.Drawing.Size(16, 16);
            this.btnArea.TabIndex = 12;
            this.btnArea.UseVisualStyleBackColor = false;
            this.btnArea.Click += new System.EventHandler(this.btnArea_Click);
            // 
            // btnTrap
            // 
            this.btnTrap.BackColor = System.Drawing.Color.White;
            this.btnTrap.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTrap.Location = new System.Drawing.Point(64, 282);
            this.btnTrap.Name = "btnTrap";
            this.btnTrap.Size = new System.Drawing.Size(16, 16);
            this.btnTrap.TabIndex = 14;
            this.btnTrap.UseVisualStyleBackColor = false;
            this.btnTrap.Click += new System.EventHandler(this.btnTrap_Click);
            // 
            // btnText
            // 
            this.btnText.BackColor = System.Drawing.Color.White;
            this.btnText.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnText.Location = new System.Drawing.Point(64, 304);
            this.btnText.Name = "btnText";
            this.btnText.Size = new System.Drawing.Size(16, 16);
            this.btnText.TabIndex = 16;
            this.btnText.UseVisualStyleBackColor = false;
            this.btnText.Click += new System.EventHandler(this.btnText_Click);
            // 
            // MapSelect
            // 
            this.MapSelect.FormattingEnabled = true;
            this.MapSelect.Location = new System.Drawing.Point(4, 352);
            this.MapSelect.Name = "MapSelect";
            this.MapSelect.Size = new System.Drawing.Size(83, 20);
            this.MapSelect.TabIndex = 18;
            this.MapSelect.SelectedIndexChanged += new System.EventHandler(this.MapSelect_SelectedIndexChanged);
            this.MapSelect.Leave += new System.EventHandler(this.MapSelect_Leave);
            // 
            // chkDeleteWall
            // 
            this.chkDeleteWall.AutoSize = true;
            this.chkDeleteWall.Checked = true;
            this.chkDeleteWall.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDeleteWall.Location = new System.Drawing.Point(26, 100);
            this.chkDeleteWall.Name = "chkDeleteWall";
            this.chkDeleteWall.Size = new System.Drawing.Size(36, 16);
            this.chkDeleteWall.TabIndex = 4;
            this.chkDeleteWall.Text = "壁";
            this.chkDeleteWall.UseVisualStyleBackColor = true;
            this.chkDeleteWall.CheckedChanged += new System.EventHandler(this.chkDeleteWall_CheckedChanged);
            // 
            // chkDeleteIcon
            // 
            this.chkDeleteIcon.AutoSize = true;
            this.chkDeleteIcon.Checked = true;
            this.chkDeleteIcon.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDeleteIcon.Location = new System.Drawing.Point(26, 144);
            this.chkDeleteIcon.Name = "chkDeleteIcon";
            this.chkDeleteIcon.Size = new System.Drawing.Size(59, 16);
            this.chkDeleteIcon.TabIndex = 6;
            this.chkDeleteIcon.Text = "アイコン";
            this.chkDeleteIcon.UseVisualStyleBackColor = true;
            this.chkDeleteIcon.CheckedChanged += new System.EventHandler(this.chkDeleteIcon_CheckedChanged);
            // 
            // chkDeleteArea
            // 
            this.chkDeleteArea.AutoSize = true;
            this.chkDeleteArea.Checked = true;
            this.chkDeleteArea.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDeleteArea.Location = new System.Drawing.Point(26, 122);
            this.chkDeleteArea.Name = "chkDeleteArea";
            this.chkDeleteArea.Size = new System.Drawing.Size(49, 16);
            this.chkDeleteArea.TabIndex = 5;
            this.chkDeleteArea.Text = "エリア";
            this.chkDeleteArea.UseVisualStyleBackColor = true;
            this.chkDeleteArea.CheckedChanged += new System.EventHandler(this.chkDeleteArea_CheckedChanged);
            // 
            // mapping
            // 
            this.mapping.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.mapping.AreaDrawType = ((byte)(0));
            this.mapping.AreaErase = false;
            this.mapping.AreaIcon = null;
            this.mapping.AxisFlag = true;
            this.mapping.BackColor = System.Drawing.Color.White;
            this.mapping.CellSize = 16;
            this.mapping.DrawGuideFlag = true;
            this.mapping.DrawMode = ((byte)(1));
            this.mapping.EditFlag = false;
            this.mapping.IconErase = false;
            this.mapping.Location = new System.Drawing.Point(103, 34);
            this.mapping.MapDoorType = DoorType.BlockDoor;
            this.mapping.MapFontType = "Courier New";
            this.mapping.Name = "mapping";
            this.mapping.Origin = 0;
            this.mapping.Size = new System.Drawing.Size(215, 141);
            this.mapping.TabIndex = 19;
            this.mapping.TextDrawType = ((byte)(0));
            this.mapping.TrapDrawType = ((byte)(0));
            this.mapping.TrapIcon = null;
            this.mapping.Wall = null;
            this.mapping.WallErase = false;
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(197, 6);
            // 
            // tsmRandMap
            // 
            this.tsmRandMap.Name = "tsmRandMap";
            this.tsmRandMap.Size = new System.Drawing.Size(200, 22);
            this.tsmRandMap.Text = "ランダム生成(&M)";
            this.tsmRandMap.Click += new System.EventHandler(this.tsmRandMap_Click);
            // 
            // tsmController
            // 
            this.tsmController.Name = "tsmController";
            this.tsmController.Size = new System.Drawing.Size(200, 22);
            this.tsmController.Text = "方向入力編集(test)(&D)";
            this.tsmController.Click += new System.EventHandler(this.tsmController_Click);
            // 
            // 全消去RToolStripMenuItem
            // 
            this.全消去RToolStripMenuItem.Name = "全消去RToolStripMenuItem";
            this.全消去RToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.全消去RToolStripMenuItem.Text = "全消去(&R)";
            this.全消去RToolStripMenuItem.Click += new System.EventHandler(this.全消去RToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(197, 6);
            // 
            // Form1
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(553, 384);
            this.Controls.Add(this.chkDeleteArea);
            this.Controls.Add(this.chkDeleteIcon);
            this.Controls.Add(this.chkDeleteWall);
            this.Controls.Add(this.MapSelect);
            this.Controls.Add(this.mapping);
            this.Controls.Add(this.btnText);
            this.Controls.Add(this.btnTrap);
            this.Controls.Add(this.btnArea);
            this.Controls.Add(this.lblPoint);
            this.Controls.Add(this.rdbTrap);
            this.Controls.Add(this.rdbArea);
            this.Controls.Add(this.rdbLetter);
            this.Controls.Add(this.rdbDLDoor);
            this.Controls.Add(this.rdbURDoor);
            this.Controls.Add(this.rdbDLWall);
            this.Controls.Add(this.rdbURWall);
            this.Controls.Add(this.rdbErase);
            this.Controls.Add(this.rdbDoor);
            this.Controls.Add(this.rdbWall);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Activated += new System.EventHandler(this.Form1_Activated);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Form1_DragDrop);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Form1_DragEnter);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton rdbWall;
        private System.Windows.Forms.RadioButton rdbDoor;
        private System.Windows.Forms.RadioButton rdbErase;
        private System.Windows.Forms.RadioButton rdbURWall;
        private System.Windows.Forms.RadioButton rdbDLWall;
        private System.Windows.Forms.RadioButton rdbDLDoor;
        private System.Windows.Forms.RadioButton rdbURDoor;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem ファイルToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 終了EToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 描画DToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 壁WToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ドアDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 消しゴムEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 一方通行UToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 一方通行ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 一方通行ドアYToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 一方通行HToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.RadioButton rdbLetter;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem アルファベットaToolStripMenuItem;
        private System.Windows.Forms.RadioButton rdbArea;
        private System.Windows.Forms.RadioButton rdbTrap;
        private System.Windows.Forms.ToolStripMenuItem tsmImageSave;
        private System.Windows.Forms.ToolStripMenuItem tsmTrap;
        private System.Windows.Forms.ToolStripMenuItem tsmArea;
        private System.Windows.Forms.ToolStripMenuItem tsmNew;
        private System.Windows.Forms.ToolStripMenuItem tsmLoad;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem tsmSave;
        private System.Windows.Forms.ToolStripMenuItem tsmSaveAs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem プレビューPToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem プレビュー実行EToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem メモMToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem メモ画面の表示ToolStripMenuItem;
        private System.Windows.Forms.Label lblPoint;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button btnArea;
        private System.Windows.Forms.Button btnTrap;
        private System.Windows.Forms.Button btnText;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem smiUndo;
        private System.Windows.Forms.ToolStripMenuItem smiRedo;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem tsmCellSmall;
        private System.Windows.Forms.ToolStripMenuItem tsmCellMedium;
        private System.Windows.Forms.ToolStripMenuItem tsmCellLarge;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem tsmShift;
        private System.Windows.Forms.ToolStripMenuItem tsmSetPreview;
        private ucMapWrapper mapping;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem tsmTwitPic;
        private System.Windows.Forms.ToolStripMenuItem tsmResize;
        private System.Windows.Forms.ToolStripMenuItem tsmGuide;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem tsmFontSmall;
        private System.Windows.Forms.ToolStripMenuItem tsmFontMiddle;
        private System.Windows.Forms.ToolStripMenuItem tsmFontLarge;
        private System.Windows.Forms.ComboBox MapSelect;
        private System.Windows.Forms.ToolStripMenuItem tsmSaveMPI;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem tsmSetting;
        private System.Windows.Forms.ToolStripMenuItem tsmAddMap;
        private System.Windows.Forms.ToolStripMenuItem tsmMapChange;
        private System.Windows.Forms.ToolStripMenuItem tsmMapBack;
        private System.Windows.Forms.ToolStripMenuItem tsmMapNext;
        private System.Windows.Forms.ToolStripMenuItem tsmMapDelete;
        private System.Windows.Forms.ToolStripMenuItem tsmHtmlOutput;
        private System.Windows.Forms.CheckBox chkDeleteWall;
        private System.Windows.Forms.CheckBox chkDeleteIcon;
        private System.Windows.Forms.CheckBox chkDeleteArea;
        private System.Windows.Forms.ToolStripMenuItem その他OToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripMenuItem 全消去RToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem tsmController;
        private System.Windows.Forms.ToolStripMenuItem tsmRandMap;
    }
}
