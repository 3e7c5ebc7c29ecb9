namespace privedex {
    public partial class frmNKM : System.Windows.Forms.Form {
        /// <summary>
        /// Builds the layout; button Tag values "0"/"1" select the report shown.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNKM));
            statusStrip1 = new System.Windows.Forms.StatusStrip();
            _status_label = new System.Windows.Forms.ToolStripStatusLabel();
            tabControl1 = new System.Windows.Forms.TabControl();
            tabTestNKM = new System.Windows.Forms.TabPage();
            button3 = new System.Windows.Forms.Button();
            button2 = new System.Windows.Forms.Button();
            button1 = new System.Windows.Forms.Button();
            labelInfo12 = new System.Windows.Forms.Label();
            labelInfo11 = new System.Windows.Forms.Label();
            labelInfo6 = new System.Windows.Forms.Label();
            labelInfo5 = new System.Windows.Forms.Label();
            labelInfo4 = new System.Windows.Forms.Label();
            labelInfo3 = new System.Windows.Forms.Label();
            labelInfo2 = new System.Windows.Forms.Label();
            stiBox12 = new System.Windows.Forms.PictureBox();
            labelInfo1 = new System.Windows.Forms.Label();
            stiBox11 = new System.Windows.Forms.PictureBox();
            title1 = new System.Windows.Forms.Label();
            stiBox6 = new System.Windows.Forms.PictureBox();
            stiBox5 = new System.Windows.Forms.PictureBox();
            stiBox4 = new System.Windows.Forms.PictureBox();
            stiBox3 = new System.Windows.Forms.PictureBox();
            label41 = new System.Windows.Forms.Label();
            stiBox2 = new System.Windows.Forms.PictureBox();
            label40 = new System.Windows.Forms.Label();
            stiBox1 = new System.Windows.Forms.PictureBox();
            label6 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            tabTestCard = new System.Windows.Forms.TabPage();
            button4 = new System.Windows.Forms.Button();
            button5 = new System.Windows.Forms.Button();
            button6 = new System.Windows.Forms.Button();
            labelInfo10 = new System.Windows.Forms.Label();
            labelInfo9 = new System.Windows.Forms.Label();
            labelInfo8 = new System.Windows.Forms.Label();
            labelInfo7 = new System.Windows.Forms.Label();
            stiBox10 = new System.Windows.Forms.PictureBox();
            stiBox9 = new System.Windows.Forms.PictureBox();
            stiBox8 = new System.Windows.Forms.PictureBox();
            stiBox7 = new System.Windows.Forms.PictureBox();
            label10 = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            title2 = new System.Windows.Forms.Label();
            tabTestNP = new System.Windows.Forms.TabPage();
            _btn_map = new System.Windows.Forms.Button();
            _btn_nav_open = new System.Windows.Forms.Button();
            _btn_nav_save = new System.Windows.Forms.Button();
            _btn_nav_stop = new System.Windows.Forms.Button();
            _btn_nav_start = new System.Windows.Forms.Button();
            title3 = new System.Windows.Forms.Label();
            tabControl2 = new System.Windows.Forms.TabControl();
            tabPage2 = new System.Windows.Forms.TabPage();
            tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            numTrueH = new System.Windows.Forms.NumericUpDown();
            txtCoordCount = new System.Windows.Forms.Label();
            numTrueL = new System.Windows.Forms.NumericUpDown();
            label36 = new System.Windows.Forms.Label();
            label20 = new System.Windows.Forms.Label();
            label21 = new System.Windows.Forms.Label();
            label22 = new System.Windows.Forms.Label();
            label23 = new System.Windows.Forms.Label();
            label24 = new System.Windows.Forms.Label();
            label25 = new System.Windows.Forms.Label();
            label26 = new System.Windows.Forms.Label();
            label27 = new System.Windows.Forms.Label();
            txtTime = new System.Windows.Forms.Label();
            txtVelo = new System.Windows.Forms.Label();
            txtH = new System.Windows.Forms.Label();
            txtB = new System.Windows.Forms.Label();
            txtL = new System.Windows.Forms.Label();
            cbNotUserHeight = new System.Windows.Forms.CheckBox();
            numTrueB = new System.Windows.Forms.NumericUpDown();
            label37 = new System.Windows.Forms.Label();
            label35 = new System.Windows.Forms.Label();
            label34 = new System.Windows.Forms.Label();
            label33 = new System.Windows.Forms.Label();
            label31 = new System.Windows.Forms.Label();
            label32 = new System.Windows.Forms.Label();
            label30 = new System.Windows.Forms.Label();
            label29 = new System.Windows.Forms.Label();
            label28 = new System.Windows.Forms.Label();
            sigmaY = new System.Windows.Forms.Label();
            deltaY = new System.Windows.Forms.Label();
            midB = new System.Windows.Forms.Label();
            deltaX = new System.Windows.Forms.Label();
            sigmaZ = new System.Windows.Forms.Label();
            deltaZ = new System.Windows.Forms.Label();
            midL = new System.Windows.Forms.Label();
            sigmaX = new System.Windows.Forms.Label();
            midH = new System.Windows.Forms.Label();
            numCount = new System.Windows.Forms.NumericUpDown();
            tabPage3 = new System.Windows.Forms.TabPage();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            _res1 = new System.Windows.Forms.Label();
            _res2 = new System.Windows.Forms.Label();
            _res3 = new System.Windows.Forms.Label();
            _res4 = new System.Windows.Forms.Label();
            _res5 = new System.Windows.Forms.Label();
            _res6 = new System.Windows.Forms.Label();
            _res7 = new System.Windows.Forms.Label();
            _res8 = new System.Windows.Forms.Label();
            _res9 = new System.Windows.Forms.Label();
            label11 = new System.Windows.Forms.Label();
            label12 = new System.Windows.Forms.Label();
            label13 = new System.Windows.Forms.Label();
            label14 = new System.Windows.Forms.Label();
            label15 = new System.Windows.Forms.Label();
            label16 = new System.Windows.Forms.Label();
            label17 = new System.Windows.Forms.Label();
            label18 = new System.Windows.Forms.Label();
            label19 = new System.Windows.Forms.Label();
            logo3 = new System.Windows.Forms.PictureBox();
            _save_nav_report = new System.Windows.Forms.SaveFileDialog();
            _open_nav_report = new System.Windows.Forms.OpenFileDialog();
            _save_pdf = new System.Windows.Forms.SaveFileDialog();
            toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            groupBox1 = new System.Windows.Forms.GroupBox();
            _cb_speed = new System.Windows.Forms.ComboBox();
            _cb_type = new System.Windows.Forms.ComboBox();
            label39 = new System.Windows.Forms.Label();
            label38 = new System.Windows.Forms.Label();
            statusStrip1.SuspendLayout();
            tabControl1.SuspendLayout();
            tabTestNKM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(stiBox12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stiBox11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stiBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stiBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stiBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stiBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stiBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stiBox1)).BeginInit();
            tabTestCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(stiBox10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stiBox9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stiBox8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stiBox7)).BeginInit();
            tabTestNP.SuspendLayout();
            tabControl2.SuspendLayout();
            tabPage2.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(numTrueH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numTrueL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numTrueB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numCount)).BeginInit();
            tabPage3.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(logo3)).BeginInit();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // statusStrip1
            // 
            statusStrip1.GripMargin = new System.Windows.Forms.Padding(0);
            statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { _status_label });
            statusStrip1.Location = new System.Drawing.Point(0, 662);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new System.Drawing.Size(884, 22);
            statusStrip1.TabIndex = 0;
            statusStrip1.Text = "statusStrip1";
            // 
            // _status_label
            // 
            _status_label.Name = "_status_label";
            _status_label.Size = new System.Drawing.Size(213, 17);
            _status_label.Text = "Устройство сопряжения: Ожидание...";
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabTestNKM);
            tabControl1.Controls.Add(tabTestCard);
            tabControl1.Controls.Add(tabTestNP);
            tabControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tabControl1.Location = new System.Drawing.Point(0, 94);
            tabControl1.Margin = new System.Windows.Forms.Padding(0);
            tabControl1.Name = "tabControl1";
            tabControl1.Padding = new System.Drawing.Point(0, 0);
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new System.Drawing.Size(884, 560);
            tabControl1.TabIndex = 1;
            tabControl1.SelectedIndexChanged += this.OnTestPage_Changing;
            // 
            // tabTestNKM
            // 
            tabTestNKM.BackColor = System.Drawing.Color.Transparent;
            tabTestNKM.Controls.Add(button3);
            tabTestNKM.Controls.Add(button2);
            tabTestNKM.Controls.Add(button1);
            tabTestNKM.Controls.Add(labelInfo12);
            tabTestNKM.Controls.Add(labelInfo11);
            tabTestNKM.Controls.Add(labelInfo6);
            tabTestNKM.Controls.Add(labelInfo5);
            tabTestNKM.Controls.Add(labelInfo4);
            tabTestNKM.Controls.Add(labelInfo3);
            tabTestNKM.Controls.Add(labelInfo2);
            tabTestNKM.Controls.Add(stiBox12);
            tabTestNKM.Controls.Add(labelInfo1);
            tabTestNKM.Controls.Add(stiBox11);
            tabTestNKM.Controls.Add(title1);
            tabTestNKM.Controls.Add(stiBox6);
            tabTestNKM.Controls.Add(stiBox5);
            tabTestNKM.Controls.Add(stiBox4);
            tabTestNKM.Controls.Add(stiBox3);
            tabTestNKM.Controls.Add(label41);
            tabTestNKM.Controls.Add(stiBox2);
            tabTestNKM.Controls.Add(label40);
            tabTestNKM.Controls.Add(stiBox1);
            tabTestNKM.Controls.Add(label6);
            tabTestNKM.Controls.Add(label5);
            tabTestNKM.Controls.Add(label4);
            tabTestNKM.Controls.Add(label3);
            tabTestNKM.Controls.Add(label2);
            tabTestNKM.Controls.Add(label1);
            tabTestNKM.Location = new System.Drawing.Point(4, 25);
            tabTestNKM.Margin = new System.Windows.Forms.Padding(0);
            tabTestNKM.Name = "tabTestNKM";
            tabTestNKM.Size = new System.Drawing.Size(876, 531);
            tabTestNKM.TabIndex = 0;
            tabTestNKM.Text = "Диагностика НКМ";
            // 
            // button3
            // 
            button3.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            button3.Image = (System.Drawing.Image)resources.GetObject("button3.Image");
            button3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            button3.Location = new System.Drawing.Point(418, 446);
            button3.Name = "button3";
            button3.Size = new System.Drawing.Size(425, 76);
            button3.TabIndex = 2;
            button3.Text = "Сохранить отчёт в формате PDF";
            button3.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            button3.UseVisualStyleBackColor = true;
            button3.Click += this.OnButton_SaveNCMReport_AsPDF;
            // 
            // button2
            // 
            button2.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            button2.Image = (System.Drawing.Image)resources.GetObject("button2.Image");
            button2.Location = new System.Drawing.Point(326, 446);
            button2.Name = "button2";
            button2.Size = new System.Drawing.Size(61, 76);
            button2.TabIndex = 1;
            button2.Tag = "0";
            button2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            button2.UseVisualStyleBackColor = true;
            button2.Click += this.OnButton_ShowReport_Click;
            // 
            // button1
            // 
            button1.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            button1.Image = (System.Drawing.Image)resources.GetObject("button1.Image");
            button1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            button1.Location = new System.Drawing.Point(27, 446);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(265, 76);
            button1.TabIndex = 0;
            button1.Text = "Начать диагностику НКМ";
            button1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            button1.UseVisualStyleBackColor = true;
            button1.Click += this.OnButton_StartNCMDiagnostic;
            // 
            // labelInfo12
            // 
            labelInfo12.BackColor = System.Drawing.Color.LemonChiffon;
            labelInfo12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            labelInfo12.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            labelInfo12.Location = new System.Drawing.Point(418, 375);
            labelInfo12.Name = "labelInfo12";
            labelInfo12.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            labelInfo12.Size = new System.Drawing.Size(425, 34);
            labelInfo12.TabIndex = 19;
            labelInfo12.Text = ". . .";
            labelInfo12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelInfo11
            // 
            labelInfo11.BackColor = System.Drawing.Color.LemonChiffon;
            labelInfo11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            labelInfo11.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            labelInfo11.Location = new System.Drawing.Point(418, 330);
            labelInfo11.Name = "labelInfo11";
            labelInfo11.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            labelInfo11.Size = new System.Drawing.Size(425, 34);
            labelInfo11.TabIndex = 19;
            labelInfo11.Text = ". . .";
            labelInfo11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelInfo6
            // 
            labelInfo6.BackColor = System.Drawing.Color.LemonChiffon;
            labelInfo6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            labelInfo6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            labelInfo6.Location = new System.Drawing.Point(418, 286);
            labelInfo6.Name = "labelInfo6";
            labelInfo6.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            labelInfo6.Size = new System.Drawing.Size(425, 34);
            labelInfo6.TabIndex = 19;
            labelInfo6.Text = ". . .";
            labelInfo6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelInfo5
            // 
            labelInfo5.BackColor = System.Drawing.Color.LemonChiffon;
            labelInfo5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            labelInfo5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            labelInfo5.Location = new System.Drawing.Point(418, 242);
            labelInfo5.Name = "labelInfo5";
            labelInfo5.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            labelInfo5.Size = new System.Drawing.Size(425, 34);
            labelInfo5.TabIndex = 18;
            labelInfo5.Text = ". . .";
            labelInfo5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelInfo4
            // 
            labelInfo4.BackColor = System.Drawing.Color.LemonChiffon;
            labelInfo4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            labelInfo4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            labelInfo4.Location = new System.Drawing.Point(418, 198);
            labelInfo4.Name = "labelInfo4";
            labelInfo4.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            labelInfo4.Size = new System.Drawing.Size(425, 34);
            labelInfo4.TabIndex = 17;
            labelInfo4.Text = ". . .";
            labelInfo4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelInfo3
            // 
            labelInfo3.BackColor = System.Drawing.Color.LemonChiffon;
            labelInfo3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            labelInfo3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            labelInfo3.Location = new System.Drawing.Point(418, 154);
            labelInfo3.Name = "labelInfo3";
            labelInfo3.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            labelInfo3.Size = new System.Drawing.Size(425, 34);
            labelInfo3.TabIndex = 16;
            labelInfo3.Text = ". . .";
            labelInfo3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelInfo2
            // 
            labelInfo2.BackColor = System.Drawing.Color.LemonChiffon;
            labelInfo2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            labelInfo2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            labelInfo2.Location = new System.Drawing.Point(418, 110);
            labelInfo2.Name = "labelInfo2";
            labelInfo2.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            labelInfo2.Size = new System.Drawing.Size(425, 34);
            labelInfo2.TabIndex = 15;
            labelInfo2.Text = ". . .";
            labelInfo2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // stiBox12
            // 
            stiBox12.BackColor = System.Drawing.Color.Transparent;
            stiBox12.Image = (System.Drawing.Image)resources.GetObject("stiBox12.Image");
            stiBox12.Location = new System.Drawing.Point(326, 375);
            stiBox12.Name = "stiBox12";
            stiBox12.Size = new System.Drawing.Size(61, 38);
            stiBox12.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            stiBox12.TabIndex = 12;
            stiBox12.TabStop = false;
            // 
            // labelInfo1
            // 
            labelInfo1.BackColor = System.Drawing.Color.LemonChiffon;
            labelInfo1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            labelInfo1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            labelInfo1.Location = new System.Drawing.Point(418, 66);
            labelInfo1.Name = "labelInfo1";
            labelInfo1.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            labelInfo1.Size = new System.Drawing.Size(425, 34);
            labelInfo1.TabIndex = 14;
            labelInfo1.Text = ". . .";
            labelInfo1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // stiBox11
            // 
            stiBox11.BackColor = System.Drawing.Color.Transparent;
            stiBox11.Image = (System.Drawing.Image)resources.GetObject("stiBox11.Image");
            stiBox11.Location = new System.Drawing.Point(326, 330);
            stiBox11.Name = "stiBox11";
            stiBox11.Size = new System.Drawing.Size(61, 38);
            stiBox11.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            stiBox11.TabIndex = 12;
            stiBox11.TabStop = false;
            // 
            // title1
            // 
            title1.AutoSize = true;
            title1.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            title1.Location = new System.Drawing.Point(85, 19);
            title1.Name = "title1";
            title1.Size = new System.Drawing.Size(385, 38);
            title1.TabIndex = 13;
            title1.Text = "ДИАГНОСТИКА НКМ";
            // 
            // stiBox6
            // 
            stiBox6.BackColor = System.Drawing.Color.Transparent;
            stiBox6.Image = (System.Drawing.Image)resources.GetObject("stiBox6.Image");
            stiBox6.Location = new System.Drawing.Point(326, 286);
            stiBox6.Name = "stiBox6";
            stiBox6.Size = new System.Drawing.Size(61, 38);
            stiBox6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            stiBox6.TabIndex = 12;
            stiBox6.TabStop = false;
            // 
            // stiBox5
            // 
            stiBox5.Image = (System.Drawing.Image)resources.GetObject("stiBox5.Image");
            stiBox5.Location = new System.Drawing.Point(326, 242);
            stiBox5.Name = "stiBox5";
            stiBox5.Size = new System.Drawing.Size(61, 38);
            stiBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            stiBox5.TabIndex = 11;
            stiBox5.TabStop = false;
            // 
            // stiBox4
            // 
            stiBox4.Image = (System.Drawing.Image)resources.GetObject("stiBox4.Image");
            stiBox4.Location = new System.Drawing.Point(326, 198);
            stiBox4.Name = "stiBox4";
            stiBox4.Size = new System.Drawing.Size(61, 38);
            stiBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            stiBox4.TabIndex = 10;
            stiBox4.TabStop = false;
            // 
            // stiBox3
            // 
            stiBox3.Image = (System.Drawing.Image)resources.GetObject("stiBox3.Image");
            stiBox3.Location = new System.Drawing.Point(326, 154);
            stiBox3.Name = "stiBox3";
            stiBox3.Size = new System.Drawing.Size(61, 38);
            stiBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            stiBox3.TabIndex = 9;
            stiBox3.TabStop = false;
            // 
            // label41
            // 
            label41.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label41.Location = new System.Drawing.Point(23, 382);
            label41.Name = "label41";
            label41.Size = new System.Drawing.Size(247, 26);
            label41.TabIndex = 5;
            label41.Text = "Архив НКМ";
            // 
            // stiBox2
            // 
            stiBox2.BackColor = System.Drawing.Color.Transparent;
            stiBox2.Image = (System.Drawing.Image)resources.GetObject("stiBox2.Image");
            stiBox2.Location = new System.Drawing.Point(326, 110);
            stiBox2.Name = "stiBox2";
            stiBox2.Size = new System.Drawing.Size(61, 38);
            stiBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            stiBox2.TabIndex = 8;
            stiBox2.TabStop = false;
            // 
            // label40
            // 
            label40.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label40.Location = new System.Drawing.Point(23, 337);
            label40.Name = "label40";
            label40.Size = new System.Drawing.Size(247, 26);
            label40.TabIndex = 5;
            label40.Text = "Проверка приемника";
            // 
            // stiBox1
            // 
            stiBox1.BackColor = System.Drawing.Color.Transparent;
            stiBox1.Image = (System.Drawing.Image)resources.GetObject("stiBox1.Image");
            stiBox1.Location = new System.Drawing.Point(326, 66);
            stiBox1.Name = "stiBox1";
            stiBox1.Size = new System.Drawing.Size(61, 38);
            stiBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            stiBox1.TabIndex = 6;
            stiBox1.TabStop = false;
            // 
            // label6
            // 
            label6.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label6.Location = new System.Drawing.Point(23, 286);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(247, 47);
            label6.TabIndex = 5;
            label6.Text = "Статус взаимодействия с картой";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label5.Location = new System.Drawing.Point(23, 248);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(234, 21);
            label5.TabIndex = 4;
            label5.Text = "Состояние батареи питания";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label4.Location = new System.Drawing.Point(23, 203);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(149, 21);
            label4.TabIndex = 3;
            label4.Text = "Серийный номер";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label3.Location = new System.Drawing.Point(23, 158);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(181, 21);
            label3.TabIndex = 2;
            label3.Text = "Статус сертификатов";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label2.Location = new System.Drawing.Point(23, 114);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(193, 21);
            label2.TabIndex = 1;
            label2.Text = "Статус инициализации";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label1.Location = new System.Drawing.Point(23, 70);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(221, 21);
            label1.TabIndex = 0;
            label1.Text = "Готовность оборудования";
            // 
            // tabTestCard
            // 
            tabTestCard.BackColor = System.Drawing.Color.Transparent;
            tabTestCard.Controls.Add(button4);
            tabTestCard.Controls.Add(button5);
            tabTestCard.Controls.Add(button6);
            tabTestCard.Controls.Add(labelInfo10);
            tabTestCard.Controls.Add(labelInfo9);
            tabTestCard.Controls.Add(labelInfo8);
            tabTestCard.Controls.Add(labelInfo7);
            tabTestCard.Controls.Add(stiBox10);
            tabTestCard.Controls.Add(stiBox9);
            tabTestCard.Controls.Add(stiBox8);
            tabTestCard.Controls.Add(stiBox7);
            tabTestCard.Controls.Add(label10);
            tabTestCard.Controls.Add(label9);
            tabTestCard.Controls.Add(label8);
            tabTestCard.Controls.Add(label7);
            tabTestCard.Controls.Add(title2);
            tabTestCard.Location = new System.Drawing.Point(4, 25);
            tabTestCard.Margin = new System.Windows.Forms.Padding(0);
            tabTestCard.Name = "tabTestCard";
            tabTestCard.Size = new System.Drawing.Size(876, 531);
            tabTestCard.TabIndex = 1;
            tabTestCard.Text = "Диагностика карты тахографа";
            // 
            // button4
            // 
            button4.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            button4.Image = (System.Drawing.Image)resources.GetObject("button4.Image");
            button4.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            button4.Location = new System.Drawing.Point(418, 446);
            button4.Name = "button4";
            button4.Size = new System.Drawing.Size(425, 76);
            button4.TabIndex = 2;
            button4.Text = "Сохранить отчёт в формате PDF";
            button4.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            button4.UseVisualStyleBackColor = true;
            button4.Click += this.OnButton_SaveCardReport_AsPDF;
            // 
            // button5
            // 
            button5.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            button5.Image = (System.Drawing.Image)resources.GetObject("button5.Image");
            button5.Location = new System.Drawing.Point(326, 446);
            button5.Name = "button5";
            button5.Size = new System.Drawing.Size(61, 76);
            button5.TabIndex = 1;
            button5.Tag = "1";
            button5.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            button5.UseVisualStyleBackColor = true;
            button5.Click += this.OnButton_ShowReport_Click;
            // 
            // button6
            // 
            button6.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            button6.Image = (System.Drawing.Image)resources.GetObject("button6.Image");
            button6.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            button6.Location = new System.Drawing.Point(35, 446);
            button6.Name = "button6";
            button6.Size = new System.Drawing.Size(265, 76);
            button6.TabIndex = 0;
            button6.Text = "Начать диагностику карты";
            button6.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            button6.UseVisualStyleBackColor = true;
            button6.Click += this.OnButton_DiagnoseCard_Click;
            // 
            // labelInfo10
            // 
            labelInfo10.BackColor = System.Drawing.Color.LemonChiffon;
            labelInfo10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            labelInfo10.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            labelInfo10.Location = new System.Drawing.Point(418, 243);
            labelInfo10.Name = "labelInfo10";
            labelInfo10.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            labelInfo10.Size = new System.Drawing.Size(425, 34);
            labelInfo10.TabIndex = 34;
            labelInfo10.Text = ". . .";
            labelInfo10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelInfo9
            // 
            labelInfo9.BackColor = System.Drawing.Color.LemonChiffon;
            labelInfo9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            labelInfo9.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            labelInfo9.Location = new System.Drawing.Point(418, 199);
            labelInfo9.Name = "labelInfo9";
            labelInfo9.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            labelInfo9.Size = new System.Drawing.Size(425, 34);
            labelInfo9.TabIndex = 33;
            labelInfo9.Text = ". . .";
            labelInfo9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelInfo8
            // 
            labelInfo8.BackColor = System.Drawing.Color.LemonChiffon;
            labelInfo8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            labelInfo8.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            labelInfo8.Location = new System.Drawing.Point(418, 155);
            labelInfo8.Name = "labelInfo8";
            labelInfo8.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            labelInfo8.Size = new System.Drawing.Size(425, 34);
            labelInfo8.TabIndex = 32;
            labelInfo8.Text = ". . .";
            labelInfo8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelInfo7
            // 
            labelInfo7.BackColor = System.Drawing.Color.LemonChiffon;
            labelInfo7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            labelInfo7.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            labelInfo7.Location = new System.Drawing.Point(418, 111);
            labelInfo7.Name = "labelInfo7";
            labelInfo7.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            labelInfo7.Size = new System.Drawing.Size(425, 34);
            labelInfo7.TabIndex = 31;
            labelInfo7.Text = ". . .";
            labelInfo7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // stiBox10
            // 
            stiBox10.Image = (System.Drawing.Image)resources.GetObject("stiBox10.Image");
            stiBox10.Location = new System.Drawing.Point(326, 243);
            stiBox10.Name = "stiBox10";
            stiBox10.Size = new System.Drawing.Size(61, 38);
            stiBox10.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            stiBox10.TabIndex = 30;
            stiBox10.TabStop = false;
            // 
            // stiBox9
            // 
            stiBox9.Image = (System.Drawing.Image)resources.GetObject("stiBox9.Image");
            stiBox9.Location = new System.Drawing.Point(326, 199);
            stiBox9.Name = "stiBox9";
            stiBox9.Size = new System.Drawing.Size(61, 38);
            stiBox9.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            stiBox9.TabIndex = 29;
            stiBox9.TabStop = false;
            // 
            // stiBox8
            // 
            stiBox8.BackColor = System.Drawing.Color.Transparent;
            stiBox8.Image = (System.Drawing.Image)resources.GetObject("stiBox8.Image");
            stiBox8.Location = new System.Drawing.Point(326, 155);
            stiBox8.Name = "stiBox8";
            stiBox8.Size = new System.Drawing.Size(61, 38);
            stiBox8.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            stiBox8.TabIndex = 28;
            stiBox8.TabStop = false;
            // 
            // stiBox7
            // 
            stiBox7.BackColor = System.Drawing.Color.Transparent;
            stiBox7.Image = (System.Drawing.Image)resources.GetObject("stiBox7.Image");
            stiBox7.Location = new System.Drawing.Point(326, 111);
            stiBox7.Name = "stiBox7";
            stiBox7.Size = new System.Drawing.Size(61, 38);
            stiBox7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            stiBox7.TabIndex = 27;
            stiBox7.TabStop = false;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label10.Location = new System.Drawing.Point(31, 249);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(157, 21);
            label10.TabIndex = 26;
            label10.Text = "Структура файлов";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label9.Location = new System.Drawing.Point(31, 205);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(181, 21);
            label9.TabIndex = 25;
            label9.Text = "Статус сертификатов";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label8.Location = new System.Drawing.Point(31, 161);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(130, 21);
            label8.TabIndex = 24;
            label8.Text = "Срок действия";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label7.Location = new System.Drawing.Point(31, 117);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(95, 21);
            label7.TabIndex = 23;
            label7.Text = "Тип карты";
            // 
            // title2
            // 
            title2.AutoSize = true;
            title2.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            title2.Location = new System.Drawing.Point(41, 19);
            title2.Name = "title2";
            title2.Size = new System.Drawing.Size(664, 38);
            title2.TabIndex = 14;
            title2.Text = "ДИАГНОСТИКА КАРТЫ ТАХОГРАФА";
            // 
            // tabTestNP
            // 
            tabTestNP.BackColor = System.Drawing.Color.Transparent;
            tabTestNP.Controls.Add(_btn_map);
            tabTestNP.Controls.Add(_btn_nav_open);
            tabTestNP.Controls.Add(_btn_nav_save);
            tabTestNP.Controls.Add(_btn_nav_stop);
            tabTestNP.Controls.Add(_btn_nav_start);
            tabTestNP.Controls.Add(title3);
            tabTestNP.Controls.Add(tabControl2);
            tabTestNP.Location = new System.Drawing.Point(4, 25);
            tabTestNP.Margin = new System.Windows.Forms.Padding(0);
            tabTestNP.Name = "tabTestNP";
            tabTestNP.Size = new System.Drawing.Size(876, 531);
            tabTestNP.TabIndex = 2;
            tabTestNP.Text = "Диагностика НП";
            // 
            // _btn_map
            // 
            _btn_map.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            _btn_map.Image = (System.Drawing.Image)resources.GetObject("_btn_map.Image");
            _btn_map.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _btn_map.Location = new System.Drawing.Point(677, 443);
            _btn_map.Name = "_btn_map";
            _btn_map.Size = new System.Drawing.Size(191, 74);
            _btn_map.TabIndex = 5;
            _btn_map.Text = "Карта";
            _btn_map.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            _btn_map.UseVisualStyleBackColor = true;
            _btn_map.Click += OnButton_ShowMap_Click;
            // 
            // _btn_nav_open
            // 
            _btn_nav_open.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            _btn_nav_open.Image = (System.Drawing.Image)resources.GetObject("_btn_nav_open.Image");
            _btn_nav_open.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _btn_nav_open.Location = new System.Drawing.Point(677, 351);
            _btn_nav_open.Name = "_btn_nav_open";
            _btn_nav_open.Size = new System.Drawing.Size(191, 69);
            _btn_nav_open.TabIndex = 4;
            _btn_nav_open.Text = "Загрузить";
            _btn_nav_open.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            _btn_nav_open.UseVisualStyleBackColor = true;
            _btn_nav_open.Click += OnButton_OpenNavReport;
            // 
            // _btn_nav_save
            // 
            _btn_nav_save.Enabled = false;
            _btn_nav_save.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            _btn_nav_save.Image = (System.Drawing.Image)resources.GetObject("_btn_nav_save.Image");
            _btn_nav_save.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _btn_nav_save.Location = new System.Drawing.Point(677, 261);
            _btn_nav_save.Name = "_btn_nav_save";
            _btn_nav_save.Size = new System.Drawing.Size(191, 69);
            _btn_nav_save.TabIndex = 3;
            _btn_nav_save.Text = "Сохранить";
            _btn_nav_save.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            _btn_nav_save.UseVisualStyleBackColor = true;
            _btn_nav_save.Click += OnButton_SaveNavReport;
            // 
            // _btn_nav_stop
            // 
            _btn_nav_stop.Enabled = false;
            _btn_nav_stop.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            _btn_nav_stop.Image = (System.Drawing.Image)resources.GetObject("_btn_nav_stop.Image");
            _btn_nav_stop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _btn_nav_stop.Location = new System.Drawing.Point(677, 173);
            _btn_nav_stop.Name = "_btn_nav_stop";
            _btn_nav_stop.Size = new System.Drawing.Size(191, 69);
            _btn_nav_stop.TabIndex = 2;
            _btn_nav_stop.Text = "Остановить";
            _btn_nav_stop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            _btn_nav_stop.UseVisualStyleBackColor = true;
            _btn_nav_stop.Click += OnButton_StopNavAnalization;
            // 
            // _btn_nav_start
            // 
            _btn_nav_start.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            _btn_nav_start.Image = (System.Drawing.Image)resources.GetObject("_btn_nav_start.Image");
            _btn_nav_start.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _btn_nav_start.Location = new System.Drawing.Point(677, 89);
            _btn_nav_start.Name = "_btn_nav_start";
            _btn_nav_start.Size = new System.Drawing.Size(191, 69);
            _btn_nav_start.TabIndex = 1;
            _btn_nav_start.Text = "Начать";
            _btn_nav_start.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            _btn_nav_start.UseVisualStyleBackColor = true;
            _btn_nav_start.Click += OnButton_StartNavAnalization;
            // 
            // title3
            // 
            title3.AutoSize = true;
            title3.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            title3.Location = new System.Drawing.Point(97, 22);
            title3.Name = "title3";
            title3.Size = new System.Drawing.Size(357, 38);
            title3.TabIndex = 16;
            title3.Text = "ДИАГНОСТИКА НП";
            // 
            // tabControl2
            // 
            tabControl2.Controls.Add(tabPage2);
            tabControl2.Controls.Add(tabPage3);
            tabControl2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tabControl2.Location = new System.Drawing.Point(3, 77);
            tabControl2.Name = "tabControl2";
            tabControl2.SelectedIndex = 0;
            tabControl2.Size = new System.Drawing.Size(668, 442);
            tabControl2.TabIndex = 0;
            // 
            // tabPage2
            // 
            tabPage2.BackColor = System.Drawing.Color.WhiteSmoke;
            tabPage2.Controls.Add(tableLayoutPanel2);
            tabPage2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tabPage2.Location = new System.Drawing.Point(4, 29);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new System.Windows.Forms.Padding(3);
            tabPage2.Size = new System.Drawing.Size(660, 409);
            tabPage2.TabIndex = 0;
            tabPage2.Text = "Параметры/Ход диагностики";
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = 5;
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.44105F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 22.05567F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.98715F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 28.38428F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 214F));
            tableLayoutPanel2.Controls.Add(numTrueH, 2, 1);
            tableLayoutPanel2.Controls.Add(txtCoordCount, 1, 0);
            tableLayoutPanel2.Controls.Add(numTrueL, 1, 3);
            tableLayoutPanel2.Controls.Add(label36, 0, 8);
            tableLayoutPanel2.Controls.Add(label20, 0, 0);
            tableLayoutPanel2.Controls.Add(label21, 0, 1);
            tableLayoutPanel2.Controls.Add(label22, 0, 2);
            tableLayoutPanel2.Controls.Add(label23, 0, 3);
            tableLayoutPanel2.Controls.Add(label24, 0, 4);
            tableLayoutPanel2.Controls.Add(label25, 0, 5);
            tableLayoutPanel2.Controls.Add(label26, 0, 6);
            tableLayoutPanel2.Controls.Add(label27, 0, 7);
            tableLayoutPanel2.Controls.Add(txtTime, 1, 4);
            tableLayoutPanel2.Controls.Add(txtVelo, 1, 5);
            tableLayoutPanel2.Controls.Add(txtH, 1, 6);
            tableLayoutPanel2.Controls.Add(txtB, 1, 7);
            tableLayoutPanel2.Controls.Add(txtL, 1, 8);
            tableLayoutPanel2.Controls.Add(cbNotUserHeight, 1, 1);
            tableLayoutPanel2.Controls.Add(numTrueB, 1, 2);
            tableLayoutPanel2.Controls.Add(label37, 3, 8);
            tableLayoutPanel2.Controls.Add(label35, 3, 7);
            tableLayoutPanel2.Controls.Add(label34, 3, 6);
            tableLayoutPanel2.Controls.Add(label33, 3, 5);
            tableLayoutPanel2.Controls.Add(label31, 3, 3);
            tableLayoutPanel2.Controls.Add(label32, 3, 4);
            tableLayoutPanel2.Controls.Add(label30, 3, 2);
            tableLayoutPanel2.Controls.Add(label29, 3, 1);
            tableLayoutPanel2.Controls.Add(label28, 3, 0);
            tableLayoutPanel2.Controls.Add(sigmaY, 4, 7);
            tableLayoutPanel2.Controls.Add(deltaY, 4, 4);
            tableLayoutPanel2.Controls.Add(midB, 4, 1);
            tableLayoutPanel2.Controls.Add(deltaX, 4, 3);
            tableLayoutPanel2.Controls.Add(sigmaZ, 4, 8);
            tableLayoutPanel2.Controls.Add(deltaZ, 4, 5);
            tableLayoutPanel2.Controls.Add(midL, 4, 2);
            tableLayoutPanel2.Controls.Add(sigmaX, 4, 6);
            tableLayoutPanel2.Controls.Add(midH, 4, 0);
            tableLayoutPanel2.Controls.Add(numCount, 2, 0);
            tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 9;
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel2.Size = new System.Drawing.Size(651, 365);
            tableLayoutPanel2.TabIndex = 0;
            // 
            // numTrueH
            // 
            numTrueH.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            numTrueH.Location = new System.Drawing.Point(236, 43);
            numTrueH.Maximum = new decimal(new int[] { 8000, 0, 0, 0 });
            numTrueH.Name = "numTrueH";
            numTrueH.Size = new System.Drawing.Size(72, 26);
            numTrueH.TabIndex = 1;
            numTrueH.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            numTrueH.Value = new decimal(new int[] { 198, 0, 0, 0 });
            // 
            // txtCoordCount
            // 
            txtCoordCount.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            txtCoordCount.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            txtCoordCount.Location = new System.Drawing.Point(144, 3);
            txtCoordCount.Margin = new System.Windows.Forms.Padding(7, 3, 7, 3);
            txtCoordCount.Name = "txtCoordCount";
            txtCoordCount.Size = new System.Drawing.Size(82, 34);
            txtCoordCount.TabIndex = 54;
            txtCoordCount.Text = "0";
            txtCoordCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // numTrueL
            // 
            tableLayoutPanel2.SetColumnSpan(numTrueL, 2);
            numTrueL.DecimalPlaces = 8;
            numTrueL.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            numTrueL.Location = new System.Drawing.Point(140, 123);
            numTrueL.Maximum = new decimal(new int[] { 180, 0, 0, 0 });
            numTrueL.Name = "numTrueL";
            numTrueL.Size = new System.Drawing.Size(168, 26);
            numTrueL.TabIndex = 4;
            numTrueL.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            numTrueL.Value = new decimal(new int[] { -531259231, 0, 0, 524288 });
            // 
            // label36
            // 
            label36.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label36.Location = new System.Drawing.Point(3, 320);
            label36.Name = "label36";
            label36.Size = new System.Drawing.Size(107, 40);
            label36.TabIndex = 17;
            label36.Text = "Долгота";
            label36.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label20
            // 
            label20.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label20.Location = new System.Drawing.Point(3, 0);
            label20.Name = "label20";
            label20.Size = new System.Drawing.Size(131, 40);
            label20.TabIndex = 1;
            label20.Text = "Кол-во измерений";
            label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label21
            // 
            label21.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label21.Location = new System.Drawing.Point(3, 40);
            label21.Name = "label21";
            label21.Size = new System.Drawing.Size(131, 40);
            label21.TabIndex = 2;
            label21.Text = "Истинная высота";
            label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label22
            // 
            label22.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label22.Location = new System.Drawing.Point(3, 80);
            label22.Name = "label22";
            label22.Size = new System.Drawing.Size(131, 40);
            label22.TabIndex = 3;
            label22.Text = "Истинная широта";
            label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label23
            // 
            label23.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label23.Location = new System.Drawing.Point(3, 120);
            label23.Name = "label23";
            label23.Size = new System.Drawing.Size(131, 40);
            label23.TabIndex = 4;
            label23.Text = "Истинная долгота";
            label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label24
            // 
            label24.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label24.Location = new System.Drawing.Point(3, 160);
            label24.Name = "label24";
            label24.Size = new System.Drawing.Size(107, 40);
            label24.TabIndex = 5;
            label24.Text = "Время";
            label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label25
            // 
            label25.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label25.Location = new System.Drawing.Point(3, 200);
            label25.Name = "label25";
            label25.Size = new System.Drawing.Size(107, 40);
            label25.TabIndex = 6;
            label25.Text = "Скорость";
            label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label26
            // 
            label26.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label26.Location = new System.Drawing.Point(3, 240);
            label26.Name = "label26";
            label26.Size = new System.Drawing.Size(107, 40);
            label26.TabIndex = 7;
            label26.Text = "Высота";
            label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label27
            // 
            label27.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label27.Location = new System.Drawing.Point(3, 280);
            label27.Name = "label27";
            label27.Size = new System.Drawing.Size(107, 40);
            label27.TabIndex = 8;
            label27.Text = "Широта";
            label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtTime
            // 
            txtTime.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            tableLayoutPanel2.SetColumnSpan(txtTime, 2);
            txtTime.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            txtTime.Location = new System.Drawing.Point(144, 163);
            txtTime.Margin = new System.Windows.Forms.Padding(7, 3, 7, 3);
            txtTime.Name = "txtTime";
            txtTime.Size = new System.Drawing.Size(160, 34);
            txtTime.TabIndex = 19;
            txtTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtVelo
            // 
            txtVelo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            tableLayoutPanel2.SetColumnSpan(txtVelo, 2);
            txtVelo.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            txtVelo.Location = new System.Drawing.Point(144, 203);
            txtVelo.Margin = new System.Windows.Forms.Padding(7, 3, 7, 3);
            txtVelo.Name = "txtVelo";
            txtVelo.Size = new System.Drawing.Size(160, 34);
            txtVelo.TabIndex = 20;
            txtVelo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtH
            // 
            txtH.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            tableLayoutPanel2.SetColumnSpan(txtH, 2);
            txtH.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            txtH.Location = new System.Drawing.Point(144, 243);
            txtH.Margin = new System.Windows.Forms.Padding(7, 3, 7, 3);
            txtH.Name = "txtH";
            txtH.Size = new System.Drawing.Size(160, 34);
            txtH.TabIndex = 21;
            txtH.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtB
            // 
            txtB.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            tableLayoutPanel2.SetColumnSpan(txtB, 2);
            txtB.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            txtB.Location = new System.Drawing.Point(144, 283);
            txtB.Margin = new System.Windows.Forms.Padding(7, 3, 7, 3);
            txtB.Name = "txtB";
            txtB.Size = new System.Drawing.Size(160, 34);
            txtB.TabIndex = 22;
            txtB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtL
            // 
            txtL.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            tableLayoutPanel2.SetColumnSpan(txtL, 2);
            txtL.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            txtL.Location = new System.Drawing.Point(144, 323);
            txtL.Margin = new System.Windows.Forms.Padding(7, 3, 7, 3);
            txtL.Name = "txtL";
            txtL.Size = new System.Drawing.Size(160, 34);
            txtL.TabIndex = 23;
            txtL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbNotUserHeight
            // 
            cbNotUserHeight.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            cbNotUserHeight.Location = new System.Drawing.Point(140, 43);
            cbNotUserHeight.Name = "cbNotUserHeight";
            cbNotUserHeight.Size = new System.Drawing.Size(90, 34);
            cbNotUserHeight.TabIndex = 2;
            cbNotUserHeight.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            cbNotUserHeight.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            toolTip1.SetToolTip(cbNotUserHeight, "Учитывать параметр истинной высоты при расчетах");
            cbNotUserHeight.UseVisualStyleBackColor = true;
            // 
            // numTrueB
            // 
            tableLayoutPanel2.SetColumnSpan(numTrueB, 2);
            numTrueB.DecimalPlaces = 8;
            numTrueB.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            numTrueB.Location = new System.Drawing.Point(140, 83);
            numTrueB.Maximum = new decimal(new int[] { 180, 0, 0, 0 });
            numTrueB.Name = "numTrueB";
            numTrueB.Size = new System.Drawing.Size(168, 26);
            numTrueB.TabIndex = 3;
            numTrueB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            numTrueB.Value = new decimal(new int[] { 1286595199, 1, 0, 524288 });
            // 
            // label37
            // 
            label37.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label37.Location = new System.Drawing.Point(314, 320);
            label37.Name = "label37";
            label37.Size = new System.Drawing.Size(118, 40);
            label37.TabIndex = 44;
            label37.Text = "СКО Сигма Z";
            label37.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label35
            // 
            label35.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label35.Location = new System.Drawing.Point(314, 280);
            label35.Name = "label35";
            label35.Size = new System.Drawing.Size(118, 40);
            label35.TabIndex = 43;
            label35.Text = "СКО Сигма Y";
            label35.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label34
            // 
            label34.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label34.Location = new System.Drawing.Point(314, 240);
            label34.Name = "label34";
            label34.Size = new System.Drawing.Size(118, 40);
            label34.TabIndex = 42;
            label34.Text = "СКО Сигма X";
            label34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label33
            // 
            label33.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label33.Location = new System.Drawing.Point(314, 200);
            label33.Name = "label33";
            label33.Size = new System.Drawing.Size(118, 40);
            label33.TabIndex = 41;
            label33.Text = "Погрешность Z";
            label33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label31
            // 
            label31.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label31.Location = new System.Drawing.Point(314, 120);
            label31.Name = "label31";
            label31.Size = new System.Drawing.Size(118, 40);
            label31.TabIndex = 39;
            label31.Text = "Погрешность X";
            label31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label32
            // 
            label32.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label32.Location = new System.Drawing.Point(314, 160);
            label32.Name = "label32";
            label32.Size = new System.Drawing.Size(118, 40);
            label32.TabIndex = 40;
            label32.Text = "Погрешность Y";
            label32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label30
            // 
            label30.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label30.Location = new System.Drawing.Point(314, 80);
            label30.Name = "label30";
            label30.Size = new System.Drawing.Size(118, 40);
            label30.TabIndex = 38;
            label30.Text = "Средняя долгота";
            label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label29
            // 
            label29.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label29.Location = new System.Drawing.Point(314, 40);
            label29.Name = "label29";
            label29.Size = new System.Drawing.Size(118, 40);
            label29.TabIndex = 37;
            label29.Text = "Средняя широта";
            label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label28
            // 
            label28.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label28.Location = new System.Drawing.Point(314, 0);
            label28.Name = "label28";
            label28.Size = new System.Drawing.Size(118, 40);
            label28.TabIndex = 36;
            label28.Text = "Средняя высота";
            label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // sigmaY
            // 
            sigmaY.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            sigmaY.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            sigmaY.Location = new System.Drawing.Point(442, 283);
            sigmaY.Margin = new System.Windows.Forms.Padding(7, 3, 7, 3);
            sigmaY.Name = "sigmaY";
            sigmaY.Size = new System.Drawing.Size(170, 34);
            sigmaY.TabIndex = 52;
            sigmaY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deltaY
            // 
            deltaY.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            deltaY.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            deltaY.Location = new System.Drawing.Point(442, 163);
            deltaY.Margin = new System.Windows.Forms.Padding(7, 3, 7, 3);
            deltaY.Name = "deltaY";
            deltaY.Size = new System.Drawing.Size(170, 34);
            deltaY.TabIndex = 49;
            deltaY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // midB
            // 
            midB.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            midB.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            midB.Location = new System.Drawing.Point(442, 43);
            midB.Margin = new System.Windows.Forms.Padding(7, 3, 7, 3);
            midB.Name = "midB";
            midB.Size = new System.Drawing.Size(170, 34);
            midB.TabIndex = 46;
            midB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deltaX
            // 
            deltaX.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            deltaX.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            deltaX.Location = new System.Drawing.Point(442, 123);
            deltaX.Margin = new System.Windows.Forms.Padding(7, 3, 7, 3);
            deltaX.Name = "deltaX";
            deltaX.Size = new System.Drawing.Size(170, 34);
            deltaX.TabIndex = 48;
            deltaX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // sigmaZ
            // 
            sigmaZ.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            sigmaZ.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            sigmaZ.Location = new System.Drawing.Point(442, 323);
            sigmaZ.Margin = new System.Windows.Forms.Padding(7, 3, 7, 3);
            sigmaZ.Name = "sigmaZ";
            sigmaZ.Size = new System.Drawing.Size(170, 34);
            sigmaZ.TabIndex = 53;
            sigmaZ.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deltaZ
            // 
            deltaZ.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            deltaZ.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            deltaZ.Location = new System.Drawing.Point(442, 203);
            deltaZ.Margin = new System.Windows.Forms.Padding(7, 3, 7, 3);
            deltaZ.Name = "deltaZ";
            deltaZ.Size = new System.Drawing.Size(170, 34);
            deltaZ.TabIndex = 50;
            deltaZ.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // midL
            // 
            midL.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            midL.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            midL.Location = new System.Drawing.Point(442, 83);
            midL.Margin = new System.Windows.Forms.Padding(7, 3, 7, 3);
            midL.Name = "midL";
            midL.Size = new System.Drawing.Size(170, 34);
            midL.TabIndex = 47;
            midL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // sigmaX
            // 
            sigmaX.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            sigmaX.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            sigmaX.Location = new System.Drawing.Point(442, 243);
            sigmaX.Margin = new System.Windows.Forms.Padding(7, 3, 7, 3);
            sigmaX.Name = "sigmaX";
            sigmaX.Size = new System.Drawing.Size(170, 34);
            sigmaX.TabIndex = 51;
            sigmaX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // midH
            // 
            midH.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            midH.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            midH.Location = new System.Drawing.Point(442, 3);
            midH.Margin = new System.Windows.Forms.Padding(7, 3, 7, 3);
            midH.Name = "midH";
            midH.Size = new System.Drawing.Size(170, 34);
            midH.TabIndex = 45;
            midH.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numCount
            // 
            numCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            numCount.Location = new System.Drawing.Point(236, 3);
            numCount.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            numCount.Name = "numCount";
            numCount.Size = new System.Drawing.Size(72, 26);
            numCount.TabIndex = 0;
            numCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            numCount.Value = new decimal(new int[] { 180, 0, 0, 0 });
            // 
            // tabPage3
            // 
            tabPage3.BackColor = System.Drawing.Color.WhiteSmoke;
            tabPage3.Controls.Add(tableLayoutPanel1);
            tabPage3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tabPage3.Location = new System.Drawing.Point(4, 29);
            tabPage3.Name = "tabPage3";
            tabPage3.Padding = new System.Windows.Forms.Padding(3);
            tabPage3.Size = new System.Drawing.Size(660, 409);
            tabPage3.TabIndex = 1;
            tabPage3.Text = "Результаты диагностики";
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 57.8125F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 42.1875F));
            tableLayoutPanel1.Controls.Add(_res1, 1, 0);
            tableLayoutPanel1.Controls.Add(_res2, 1, 1);
            tableLayoutPanel1.Controls.Add(_res3, 1, 2);
            tableLayoutPanel1.Controls.Add(_res4, 1, 3);
            tableLayoutPanel1.Controls.Add(_res5, 1, 4);
            tableLayoutPanel1.Controls.Add(_res6, 1, 5);
            tableLayoutPanel1.Controls.Add(_res7, 1, 6);
            tableLayoutPanel1.Controls.Add(_res8, 1, 7);
            tableLayoutPanel1.Controls.Add(_res9, 1, 8);
            tableLayoutPanel1.Controls.Add(label11, 0, 0);
            tableLayoutPanel1.Controls.Add(label12, 0, 1);
            tableLayoutPanel1.Controls.Add(label13, 0, 2);
            tableLayoutPanel1.Controls.Add(label14, 0, 3);
            tableLayoutPanel1.Controls.Add(label15, 0, 4);
            tableLayoutPanel1.Controls.Add(label16, 0, 5);
            tableLayoutPanel1.Controls.Add(label17, 0, 6);
            tableLayoutPanel1.Controls.Add(label18, 0, 7);
            tableLayoutPanel1.Controls.Add(label19, 0, 8);
            tableLayoutPanel1.Location = new System.Drawing.Point(6, 22);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 9;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            tableLayoutPanel1.Size = new System.Drawing.Size(573, 365);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // _res1
            // 
            _res1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            _res1.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            _res1.Location = new System.Drawing.Point(338, 3);
            _res1.Margin = new System.Windows.Forms.Padding(7, 3, 7, 3);
            _res1.Name = "_res1";
            _res1.Size = new System.Drawing.Size(228, 34);
            _res1.TabIndex = 9;
            _res1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _res2
            // 
            _res2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            _res2.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            _res2.Location = new System.Drawing.Point(338, 43);
            _res2.Margin = new System.Windows.Forms.Padding(7, 3, 7, 3);
            _res2.Name = "_res2";
            _res2.Size = new System.Drawing.Size(228, 34);
            _res2.TabIndex = 10;
            _res2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _res3
            // 
            _res3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            _res3.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            _res3.Location = new System.Drawing.Point(338, 83);
            _res3.Margin = new System.Windows.Forms.Padding(7, 3, 7, 3);
            _res3.Name = "_res3";
            _res3.Size = new System.Drawing.Size(228, 34);
            _res3.TabIndex = 11;
            _res3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _res4
            // 
            _res4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            _res4.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            _res4.Location = new System.Drawing.Point(338, 123);
            _res4.Margin = new System.Windows.Forms.Padding(7, 3, 7, 3);
            _res4.Name = "_res4";
            _res4.Size = new System.Drawing.Size(228, 34);
            _res4.TabIndex = 12;
            _res4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _res5
            // 
            _res5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            _res5.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            _res5.Location = new System.Drawing.Point(338, 163);
            _res5.Margin = new System.Windows.Forms.Padding(7, 3, 7, 3);
            _res5.Name = "_res5";
            _res5.Size = new System.Drawing.Size(228, 34);
            _res5.TabIndex = 13;
            _res5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _res6
            // 
            _res6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            _res6.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            _res6.Location = new System.Drawing.Point(338, 203);
            _res6.Margin = new System.Windows.Forms.Padding(7, 3, 7, 3);
            _res6.Name = "_res6";
            _res6.Size = new System.Drawing.Size(228, 34);
            _res6.TabIndex = 14;
            _res6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _res7
            // 
            _res7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            _res7.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            _res7.Location = new System.Drawing.Point(338, 243);
            _res7.Margin = new System.Windows.Forms.Padding(7, 3, 7, 3);
            _res7.Name = "_res7";
            _res7.Size = new System.Drawing.Size(228, 34);
            _res7.TabIndex = 15;
            _res7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _res8
            // 
            _res8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            _res8.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            _res8.Location = new System.Drawing.Point(338, 283);
            _res8.Margin = new System.Windows.Forms.Padding(7, 3, 7, 3);
            _res8.Name = "_res8";
            _res8.Size = new System.Drawing.Size(228, 34);
            _res8.TabIndex = 16;
            _res8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _res9
            // 
            _res9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            _res9.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            _res9.Location = new System.Drawing.Point(338, 323);
            _res9.Margin = new System.Windows.Forms.Padding(7, 3, 7, 3);
            _res9.Name = "_res9";
            _res9.Size = new System.Drawing.Size(228, 34);
            _res9.TabIndex = 17;
            _res9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            label11.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label11.Location = new System.Drawing.Point(3, 0);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(309, 40);
            label11.TabIndex = 0;
            label11.Text = "Номер СКЗИ";
            label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label12
            // 
            label12.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label12.Location = new System.Drawing.Point(3, 40);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(309, 40);
            label12.TabIndex = 1;
            label12.Text = "Прошло времени с начала теста";
            label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label13
            // 
            label13.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label13.Location = new System.Drawing.Point(3, 80);
            label13.Name = "label13";
            label13.Size = new System.Drawing.Size(309, 40);
            label13.TabIndex = 2;
            label13.Text = "Результат теста";
            label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label14
            // 
            label14.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label14.Location = new System.Drawing.Point(3, 120);
            label14.Name = "label14";
            label14.Size = new System.Drawing.Size(309, 40);
            label14.TabIndex = 3;
            label14.Text = "Счётчик потерь связи";
            label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label15
            // 
            label15.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label15.Location = new System.Drawing.Point(3, 160);
            label15.Name = "label15";
            label15.Size = new System.Drawing.Size(309, 40);
            label15.TabIndex = 4;
            label15.Text = "Время при запуске";
            label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label16
            // 
            label16.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label16.Location = new System.Drawing.Point(3, 200);
            label16.Name = "label16";
            label16.Size = new System.Drawing.Size(309, 40);
            label16.TabIndex = 5;
            label16.Text = "Время после коррекции";
            label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label17
            // 
            label17.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label17.Location = new System.Drawing.Point(3, 240);
            label17.Name = "label17";
            label17.Size = new System.Drawing.Size(309, 40);
            label17.TabIndex = 6;
            label17.Text = "Абсолютная погрешность в плане";
            label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label18
            // 
            label18.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label18.Location = new System.Drawing.Point(3, 280);
            label18.Name = "label18";
            label18.Size = new System.Drawing.Size(309, 40);
            label18.TabIndex = 7;
            label18.Text = "Абсолютная погрешность высоты";
            label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label19
            // 
            label19.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label19.Location = new System.Drawing.Point(3, 320);
            label19.Name = "label19";
            label19.Size = new System.Drawing.Size(309, 40);
            label19.TabIndex = 8;
            label19.Text = "Кол-во ошибок в работе устройства";
            label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // logo3
            // 
            logo3.Image = (System.Drawing.Image)resources.GetObject("logo3.Image");
            logo3.Location = new System.Drawing.Point(605, 16);
            logo3.Margin = new System.Windows.Forms.Padding(0);
            logo3.Name = "logo3";
            logo3.Size = new System.Drawing.Size(265, 57);
            logo3.TabIndex = 8;
            logo3.TabStop = false;
            // 
            // _save_nav_report
            // 
            _save_nav_report.DefaultExt = "xml";
            _save_nav_report.FileName = ".\\diagnav.xml";
            _save_nav_report.Filter = "XML Files (*.xml)|*.xml|All Files (*.*)|*.*";
            _save_nav_report.InitialDirectory = ".\\";
            _save_nav_report.RestoreDirectory = true;
            _save_nav_report.SupportMultiDottedExtensions = true;
            _save_nav_report.Title = "Сохранить отчет";
            // 
            // _open_nav_report
            // 
            _open_nav_report.DefaultExt = "xml";
            _open_nav_report.FileName = "*.xml";
            _open_nav_report.Filter = "XML Files (*.xml)|*.xml|All Files (*.*)|*.*";
            _open_nav_report.InitialDirectory = ".\\";
            _open_nav_report.RestoreDirectory = true;
            _open_nav_report.SupportMultiDottedExtensions = true;
            _open_nav_report.Title = "Загрузить отчет";
            // 
            // _save_pdf
            // 
            _save_pdf.DefaultExt = "pdf";
            _save_pdf.FileName = ".\\diagnav.xml";
            _save_pdf.Filter = "RTF Files (*.pdf)|*.pdf|All Files (*.*)|*.*";
            _save_pdf.InitialDirectory = ".\\";
            _save_pdf.RestoreDirectory = true;
            _save_pdf.SupportMultiDottedExtensions = true;
            _save_pdf.Title = "Сохранить отчет как PDF документ";
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(_cb_speed);
            groupBox1.Controls.Add(_cb_type);
            groupBox1.Controls.Add(logo3);
            groupBox1.Controls.Add(label39);
            groupBox1.Controls.Add(label38);
            groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            groupBox1.Location = new System.Drawing.Point(4, 7);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(876, 80);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "Параметры подключения к устройству";
            // 
            // _cb_speed
            // 
            _cb_speed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _cb_speed.FormattingEnabled = true;
            _cb_speed.Location = new System.Drawing.Point(339, 31);
            _cb_speed.Name = "_cb_speed";
            _cb_speed.Size = new System.Drawing.Size(202, 26);
            _cb_speed.TabIndex = 1;
            // 
            // _cb_type
            // 
            _cb_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _cb_type.FormattingEnabled = true;
            _cb_type.Items.AddRange(new object[] { "I2C", "SPI", "UART" });
            _cb_type.Location = new System.Drawing.Point(103, 31);
            _cb_type.Name = "_cb_type";
            _cb_type.Size = new System.Drawing.Size(158, 26);
            _cb_type.TabIndex = 0;
            // 
            // label39
            // 
            label39.AutoSize = true;
            label39.Font = new System.Drawing.Font("Times New Roman", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label39.Location = new System.Drawing.Point(267, 36);
            label39.Name = "label39";
            label39.Size = new System.Drawing.Size(66, 17);
            label39.TabIndex = 0;
            label39.Text = "Скорость";
            // 
            // label38
            // 
            label38.AutoSize = true;
            label38.Font = new System.Drawing.Font("Times New Roman", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label38.Location = new System.Drawing.Point(12, 36);
            label38.Name = "label38";
            label38.Size = new System.Drawing.Size(77, 17);
            label38.TabIndex = 0;
            label38.Text = "Интерфейс";
            // 
            // frmNKM
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoScroll = true;
            AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            BackColor = System.Drawing.SystemColors.Control;
            ClientSize = new System.Drawing.Size(884, 684);
            Controls.Add(groupBox1);
            Controls.Add(tabControl1);
            Controls.Add(statusStrip1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MaximumSize = new System.Drawing.Size(900, 800);
            Name = "frmNKM";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "АРМ Диагностики НКМ и Карт Тахографа";
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            tabControl1.ResumeLayout(false);
            tabTestNKM.ResumeLayout(false);
            tabTestNKM.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(stiBox12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stiBox11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stiBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stiBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stiBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stiBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stiBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stiBox1)).EndInit();
            tabTestCard.ResumeLayout(false);
            tabTestCard.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(stiBox10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stiBox9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stiBox8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stiBox7)).EndInit();
            tabTestNP.ResumeLayout(false);
            tabTestNP.PerformLayout();
            tabControl2.ResumeLayout(false);
            tabPage2.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(numTrueH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numTrueL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numTrueB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numCount)).EndInit();
            tabPage3.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(logo3)).EndInit();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel _status_label;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabTestNKM;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label labelInfo12;
        private System.Windows.Forms.Label labelInfo11;
        private System.Windows.Forms.Label labelInfo6;
        private System.Windows.Forms.Label labelInfo5;
        private System.Windows.Forms.Label labelInfo4;
        private System.Windows.Forms.Label labelInfo3;
        private System.Windows.Forms.Label labelInfo2;
        private System.Windows.Forms.PictureBox stiBox12;
        private System.Windows.Forms.Label labelInfo1;
        private System.Windows.Forms.PictureBox stiBox11;
        private System.Windows.Forms.Label title1;
        private System.Windows.Forms.PictureBox stiBox6;
        private System.Windows.Forms.PictureBox stiBox5;
        private System.Windows.Forms.PictureBox stiBox4;
        private System.Windows.Forms.PictureBox stiBox3;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.PictureBox stiBox2;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.PictureBox stiBox1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tabTestCard;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Label labelInfo10;
        private System.Windows.Forms.Label labelInfo9;
        private System.Windows.Forms.Label labelInfo8;
        private System.Windows.Forms.Label labelInfo7;
        private System.Windows.Forms.PictureBox stiBox10;
        private System.Windows.Forms.PictureBox stiBox9;
        private System.Windows.Forms.PictureBox stiBox8;
        private System.Windows.Forms.PictureBox stiBox7;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label title2;
        private System.Windows.Forms.TabPage tabTestNP;
        private System.Windows.Forms.Button _btn_map;
        private System.Windows.Forms.Button _btn_nav_open;
        private System.Windows.Forms.Button _btn_nav_save;
        private System.Windows.Forms.Button _btn_nav_stop;
        private System.Windows.Forms.Button _btn_nav_start;
        private System.Windows.Forms.Label title3;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.NumericUpDown numTrueH;
        private System.Windows.Forms.Label txtCoordCount;
        private System.Windows.Forms.NumericUpDown numTrueL;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label txtTime;
        private System.Windows.Forms.Label txtVelo;
        private System.Windows.Forms.Label txtH;
        private System.Windows.Forms.Label txtB;
        private System.Windows.Forms.Label txtL;
        private System.Windows.Forms.CheckBox cbNotUserHeight;
        private System.Windows.Forms.NumericUpDown numTrueB;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label sigmaY;
        private System.Windows.Forms.Label deltaY;
        private System.Windows.Forms.Label midB;
        private System.Windows.Forms.Label deltaX;
        private System.Windows.Forms.Label sigmaZ;
        private System.Windows.Forms.Label deltaZ;
        private System.Windows.Forms.Label midL;
        private System.Windows.Forms.Label sigmaX;
        private System.Windows.Forms.Label midH;
        private System.Windows.Forms.NumericUpDown numCount;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label _res1;
        private System.Windows.Forms.Label _res2;
        private System.Windows.Forms.Label _res3;
        private System.Windows.Forms.Label _res4;
        private System.Windows.Forms.Label _res5;
        private System.Windows.Forms.Label _res6;
        private System.Windows.Forms.Label _res7;
        private System.Windows.Forms.Label _res8;
        private System.Windows.Forms.Label _res9;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.PictureBox logo3;
        private System.Windows.Forms.SaveFileDialog _save_nav_report;
        private System.Windows.Forms.OpenFileDialog _open_nav_report;
        private System.Windows.Forms.SaveFileDialog _save_pdf;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox _cb_speed;
        private System.Windows.Forms.ComboBox _cb_type;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label38;
    }
}
