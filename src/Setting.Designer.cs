#pragma warning disable 1591

namespace symetor
{
    partial class Setting
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(symetor.Setting));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ck脉冲极性Z = new System.Windows.Forms.CheckBox();
            this.ck脉冲极性Y = new System.Windows.Forms.CheckBox();
            this.ck脉冲极性X = new System.Windows.Forms.CheckBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.脉冲设置为倒相 = new System.Windows.Forms.Button();
            this.脉冲设置为默认 = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ck方向极性Z = new System.Windows.Forms.CheckBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.ck方向极性Y = new System.Windows.Forms.CheckBox();
            this.方向设置为倒相 = new System.Windows.Forms.Button();
            this.ck方向极性X = new System.Windows.Forms.CheckBox();
            this.方向设置为默认 = new System.Windows.Forms.Button();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.指令缓冲区大小 = new System.Windows.Forms.GroupBox();
            this.缓冲区大小输入 = new System.Windows.Forms.TextBox();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.设置缓冲区 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.信号平滑方式 = new System.Windows.Forms.GroupBox();
            this.使用平滑函数 = new System.Windows.Forms.Button();
            this.textBox7 = new System.Windows.Forms.TextBox();
            this.禁用平滑函数 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.方向极性Z = new System.Windows.Forms.TextBox();
            this.脉冲极性Z = new System.Windows.Forms.TextBox();
            this.方向极性Y = new System.Windows.Forms.TextBox();
            this.脉冲极性Y = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.更新到板卡并保存 = new System.Windows.Forms.Button();
            this.占空比 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.脉冲补偿 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.PCI延迟 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.缓冲区 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.平滑方式 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.方向极性X = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.脉冲极性X = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.指令缓冲区大小.SuspendLayout();
            this.信号平滑方式.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ck脉冲极性Z);
            this.groupBox1.Controls.Add(this.ck脉冲极性Y);
            this.groupBox1.Controls.Add(this.ck脉冲极性X);
            this.groupBox1.Controls.Add(this.textBox1);
            this.groupBox1.Controls.Add(this.脉冲设置为倒相);
            this.groupBox1.Controls.Add(this.脉冲设置为默认);
            this.groupBox1.Font = new System.Drawing.Font("Cambria", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(14, 48);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(187, 187);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Pulse polarity";
            // 
            // ck脉冲极性Z
            // 
            this.ck脉冲极性Z.AutoSize = true;
            this.ck脉冲极性Z.Checked = true;
            this.ck脉冲极性Z.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ck脉冲极性Z.Location = new System.Drawing.Point(19, 78);
            this.ck脉冲极性Z.Name = "ck脉冲极性Z";
            this.ck脉冲极性Z.Size = new System.Drawing.Size(32, 18);
            this.ck脉冲极性Z.TabIndex = 5;
            this.ck脉冲极性Z.Text = "Z";
            this.ck脉冲极性Z.UseVisualStyleBackColor = true;
            // 
            // ck脉冲极性Y
            // 
            this.ck脉冲极性Y.AutoSize = true;
            this.ck脉冲极性Y.Checked = true;
            this.ck脉冲极性Y.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ck脉冲极性Y.Location = new System.Drawing.Point(19, 52);
            this.ck脉冲极性Y.Name = "ck脉冲极性Y";
            this.ck脉冲极性Y.Size = new System.Drawing.Size(33, 18);
            this.ck脉冲极性Y.TabIndex = 4;
            this.ck脉冲极性Y.Text = "Y";
            this.ck脉冲极性Y.UseVisualStyleBackColor = true;
            // 
            // ck脉冲极性X
            // 
            this.ck脉冲极性X.AutoSize = true;
            this.ck脉冲极性X.Checked = true;
            this.ck脉冲极性X.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ck脉冲极性X.Location = new System.Drawing.Point(19, 27);
            this.ck脉冲极性X.Name = "ck脉冲极性X";
            this.ck脉冲极性X.Size = new System.Drawing.Size(33, 18);
            this.ck脉冲极性X.TabIndex = 3;
            this.ck脉冲极性X.Text = "X";
            this.ck脉冲极性X.UseVisualStyleBackColor = true;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.textBox1.Location = new System.Drawing.Point(15, 106);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(157, 67);
            this.textBox1.TabIndex = 2;
            this.textBox1.Text = "The default polarity is low level output of  PL- terminal when idle.";
            // 
            // 脉冲设置为倒相
            // 
            this.脉冲设置为倒相.Location = new System.Drawing.Point(59, 68);
            this.脉冲设置为倒相.Name = "脉冲设置为倒相";
            this.脉冲设置为倒相.Size = new System.Drawing.Size(105, 29);
            this.脉冲设置为倒相.TabIndex = 1;
            this.脉冲设置为倒相.Text = "set reverse";
            this.脉冲设置为倒相.UseVisualStyleBackColor = true;
            this.脉冲设置为倒相.Click += new System.EventHandler(this.脉冲设置为倒相_Click);
            // 
            // 脉冲设置为默认
            // 
            this.脉冲设置为默认.Location = new System.Drawing.Point(59, 31);
            this.脉冲设置为默认.Name = "脉冲设置为默认";
            this.脉冲设置为默认.Size = new System.Drawing.Size(105, 29);
            this.脉冲设置为默认.TabIndex = 0;
            this.脉冲设置为默认.Text = "set default";
            this.脉冲设置为默认.UseVisualStyleBackColor = true;
            this.脉冲设置为默认.Click += new System.EventHandler(this.脉冲设置为默认_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ck方向极性Z);
            this.groupBox2.Controls.Add(this.textBox3);
            this.groupBox2.Controls.Add(this.ck方向极性Y);
            this.groupBox2.Controls.Add(this.方向设置为倒相);
            this.groupBox2.Controls.Add(this.ck方向极性X);
            this.groupBox2.Controls.Add(this.方向设置为默认);
            this.groupBox2.Font = new System.Drawing.Font("Cambria", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(219, 48);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(187, 187);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Direction polarity";
            // 
            // ck方向极性Z
            // 
            this.ck方向极性Z.AutoSize = true;
            this.ck方向极性Z.Checked = true;
            this.ck方向极性Z.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ck方向极性Z.Location = new System.Drawing.Point(19, 78);
            this.ck方向极性Z.Name = "ck方向极性Z";
            this.ck方向极性Z.Size = new System.Drawing.Size(32, 18);
            this.ck方向极性Z.TabIndex = 10;
            this.ck方向极性Z.Text = "Z";
            this.ck方向极性Z.UseVisualStyleBackColor = true;
            // 
            // textBox3
            // 
            this.textBox3.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.textBox3.Location = new System.Drawing.Point(15, 106);
            this.textBox3.Multiline = true;
            this.textBox3.Name = "textBox3";
            this.textBox3.ReadOnly = true;
            this.textBox3.Size = new System.Drawing.Size(157, 67);
            this.textBox3.TabIndex = 3;
            this.textBox3.Text = "The default polarity is high level output of  DR- terminal when idle.";
            // 
            // ck方向极性Y
            // 
            this.ck方向极性Y.AutoSize = true;
            this.ck方向极性Y.Checked = true;
            this.ck方向极性Y.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ck方向极性Y.Location = new System.Drawing.Point(19, 52);
            this.ck方向极性Y.Name = "ck方向极性Y";
            this.ck方向极性Y.Size = new System.Drawing.Size(33, 18);
            this.ck方向极性Y.TabIndex = 9;
            this.ck方向极性Y.Text = "Y";
            this.ck方向极性Y.UseVisualStyleBackColor = true;
            // 
            // 方向设置为倒相
            // 
            this.方向设置为倒相.Location = new System.Drawing.Point(56, 68);
            this.方向设置为倒相.Name = "方向设置为倒相";
            this.方向设置为倒相.Size = new System.Drawing.Size(105, 29);
            this.方向设置为倒相.TabIndex = 1;
            this.方向设置为倒相.Text = "set reverse";
            this.方向设置为倒相.UseVisualStyleBackColor = true;
            this.方向设置为倒相.Click += new System.EventHandler(this.方向设置为倒相_Click);
            // 
            // ck方向极性X
            // 
            this.ck方向极性X.AutoSize = true;
            this.ck方向极性X.Checked = true;
            this.ck方向极性X.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ck方向极性X.Location = new System.Drawing.Point(19, 27);
            this.ck方向极性X.Name = "ck方向极性X";
            this.ck方向极性X.Size = new System.Drawing.Size(33, 18);
            this.ck方向极性X.TabIndex = 8;
            this.ck方向极性X.Text = "X";
            this.ck方向极性X.UseVisualStyleBackColor = true;
            // 
            // 方向设置为默认
            // 
            this.方向设置为默认.Location = new System.Drawing.Point(56, 31);
            this.方向设置为默认.Name = "方向设置为默认";
            this.方向设置为默认.Size = new System.Drawing.Size(105, 29);
            this.方向设置为默认.TabIndex = 0;
            this.方向设置为默认.Text = "set default";
            this.方向设置为默认.UseVisualStyleBackColor = true;
            this.方向设置为默认.Click += new System.EventHandler(this.方向设置为默认_Click);
            // 
            // textBox2
            // 
            this.textBox2.BackColor = System.Drawing.Color.Thistle;
            this.textBox2.Font = new System.Drawing.Font("Cambria", 11F);
            this.textBox2.Location = new System.Drawing.Point(14, 13);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(706, 29);
            this.textBox2.TabIndex = 3;
            this.textBox2.Text = "Signal polarity must match  the motor driver, or it may cause dislocation, loss o" +
    "f step, and  instability.";
            // 
            // 指令缓冲区大小
            // 
            this.指令缓冲区大小.Controls.Add(this.缓冲区大小输入);
            this.指令缓冲区大小.Controls.Add(this.textBox4);
            this.指令缓冲区大小.Controls.Add(this.设置缓冲区);
            this.指令缓冲区大小.Controls.Add(this.label1);
            this.指令缓冲区大小.Font = new System.Drawing.Font("Cambria", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.指令缓冲区大小.Location = new System.Drawing.Point(219, 243);
            this.指令缓冲区大小.Name = "指令缓冲区大小";
            this.指令缓冲区大小.Size = new System.Drawing.Size(187, 195);
            this.指令缓冲区大小.TabIndex = 4;
            this.指令缓冲区大小.TabStop = false;
            this.指令缓冲区大小.Text = "Cmd buffer";
            // 
            // 缓冲区大小输入
            // 
            this.缓冲区大小输入.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.缓冲区大小输入.Location = new System.Drawing.Point(122, 33);
            this.缓冲区大小输入.Name = "缓冲区大小输入";
            this.缓冲区大小输入.Size = new System.Drawing.Size(38, 22);
            this.缓冲区大小输入.TabIndex = 4;
            this.缓冲区大小输入.Text = "30";
            // 
            // textBox4
            // 
            this.textBox4.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.textBox4.Location = new System.Drawing.Point(15, 107);
            this.textBox4.Multiline = true;
            this.textBox4.Name = "textBox4";
            this.textBox4.ReadOnly = true;
            this.textBox4.Size = new System.Drawing.Size(157, 75);
            this.textBox4.TabIndex = 3;
            this.textBox4.Text = "Too small size can lead to instability, and too large can  slow down the response" +
    " time.";
            // 
            // 设置缓冲区
            // 
            this.设置缓冲区.Location = new System.Drawing.Point(20, 69);
            this.设置缓冲区.Name = "设置缓冲区";
            this.设置缓冲区.Size = new System.Drawing.Size(141, 29);
            this.设置缓冲区.TabIndex = 1;
            this.设置缓冲区.Text = "set buffer size";
            this.设置缓冲区.UseVisualStyleBackColor = true;
            this.设置缓冲区.Click += new System.EventHandler(this.更新缓冲区_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 14);
            this.label1.TabIndex = 5;
            this.label1.Text = "input(10-60):";
            // 
            // 信号平滑方式
            // 
            this.信号平滑方式.Controls.Add(this.使用平滑函数);
            this.信号平滑方式.Controls.Add(this.textBox7);
            this.信号平滑方式.Controls.Add(this.禁用平滑函数);
            this.信号平滑方式.Font = new System.Drawing.Font("Cambria", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.信号平滑方式.Location = new System.Drawing.Point(14, 243);
            this.信号平滑方式.Name = "信号平滑方式";
            this.信号平滑方式.Size = new System.Drawing.Size(187, 195);
            this.信号平滑方式.TabIndex = 5;
            this.信号平滑方式.TabStop = false;
            this.信号平滑方式.Text = "Motion mode";
            // 
            // 使用平滑函数
            // 
            this.使用平滑函数.Location = new System.Drawing.Point(23, 33);
            this.使用平滑函数.Name = "使用平滑函数";
            this.使用平滑函数.Size = new System.Drawing.Size(141, 29);
            this.使用平滑函数.TabIndex = 4;
            this.使用平滑函数.Text = "Use smooth func";
            this.使用平滑函数.UseVisualStyleBackColor = true;
            this.使用平滑函数.Click += new System.EventHandler(this.使用平滑函数_Click);
            // 
            // textBox7
            // 
            this.textBox7.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.textBox7.Location = new System.Drawing.Point(15, 107);
            this.textBox7.Multiline = true;
            this.textBox7.Name = "textBox7";
            this.textBox7.ReadOnly = true;
            this.textBox7.Size = new System.Drawing.Size(157, 75);
            this.textBox7.TabIndex = 3;
            this.textBox7.Text = "By default, the smooth function makes the motor move more smoothly.\n\n";
            // 
            // 禁用平滑函数
            // 
            this.禁用平滑函数.Location = new System.Drawing.Point(23, 69);
            this.禁用平滑函数.Name = "禁用平滑函数";
            this.禁用平滑函数.Size = new System.Drawing.Size(141, 29);
            this.禁用平滑函数.TabIndex = 1;
            this.禁用平滑函数.Text = "Unuse smooth func";
            this.禁用平滑函数.UseVisualStyleBackColor = true;
            this.禁用平滑函数.Click += new System.EventHandler(this.禁用平滑函数_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(37, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 14);
            this.label2.TabIndex = 6;
            this.label2.Text = "Pulse:";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.方向极性Z);
            this.groupBox3.Controls.Add(this.脉冲极性Z);
            this.groupBox3.Controls.Add(this.方向极性Y);
            this.groupBox3.Controls.Add(this.脉冲极性Y);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.更新到板卡并保存);
            this.groupBox3.Controls.Add(this.占空比);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.脉冲补偿);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.PCI延迟);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.缓冲区);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.平滑方式);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.方向极性X);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.脉冲极性X);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Font = new System.Drawing.Font("Cambria", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox3.Location = new System.Drawing.Point(449, 48);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(271, 391);
            this.groupBox3.TabIndex = 7;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Setting summary list";
            // 
            // label12
            // 
            this.label12.ForeColor = System.Drawing.Color.Red;
            this.label12.Location = new System.Drawing.Point(7, 343);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(258, 41);
            this.label12.TabIndex = 30;
            this.label12.Text = "Must repower on the card and restart the software before it can take effect.";
            // 
            // 方向极性Z
            // 
            this.方向极性Z.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.方向极性Z.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.方向极性Z.Location = new System.Drawing.Point(206, 85);
            this.方向极性Z.Name = "方向极性Z";
            this.方向极性Z.ReadOnly = true;
            this.方向极性Z.Size = new System.Drawing.Size(51, 22);
            this.方向极性Z.TabIndex = 29;
            this.方向极性Z.Text = "Default";
            // 
            // 脉冲极性Z
            // 
            this.脉冲极性Z.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.脉冲极性Z.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.脉冲极性Z.Location = new System.Drawing.Point(206, 49);
            this.脉冲极性Z.Name = "脉冲极性Z";
            this.脉冲极性Z.ReadOnly = true;
            this.脉冲极性Z.Size = new System.Drawing.Size(51, 22);
            this.脉冲极性Z.TabIndex = 28;
            this.脉冲极性Z.Text = "Default";
            // 
            // 方向极性Y
            // 
            this.方向极性Y.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.方向极性Y.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.方向极性Y.Location = new System.Drawing.Point(148, 85);
            this.方向极性Y.Name = "方向极性Y";
            this.方向极性Y.ReadOnly = true;
            this.方向极性Y.Size = new System.Drawing.Size(51, 22);
            this.方向极性Y.TabIndex = 27;
            this.方向极性Y.Text = "Default";
            // 
            // 脉冲极性Y
            // 
            this.脉冲极性Y.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.脉冲极性Y.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.脉冲极性Y.Location = new System.Drawing.Point(148, 49);
            this.脉冲极性Y.Name = "脉冲极性Y";
            this.脉冲极性Y.ReadOnly = true;
            this.脉冲极性Y.Size = new System.Drawing.Size(51, 22);
            this.脉冲极性Y.TabIndex = 26;
            this.脉冲极性Y.Text = "Default";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(208, 29);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(36, 14);
            this.label11.TabIndex = 25;
            this.label11.Text = "Z axis";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(149, 29);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(37, 14);
            this.label10.TabIndex = 24;
            this.label10.Text = "Y axis";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(91, 29);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(37, 14);
            this.label5.TabIndex = 23;
            this.label5.Text = "X axis";
            // 
            // 更新到板卡并保存
            // 
            this.更新到板卡并保存.BackColor = System.Drawing.Color.Orange;
            this.更新到板卡并保存.Font = new System.Drawing.Font("Cambria", 11F);
            this.更新到板卡并保存.Location = new System.Drawing.Point(47, 297);
            this.更新到板卡并保存.Name = "更新到板卡并保存";
            this.更新到板卡并保存.Size = new System.Drawing.Size(176, 44);
            this.更新到板卡并保存.TabIndex = 22;
            this.更新到板卡并保存.Text = "Renew all into card";
            this.更新到板卡并保存.UseVisualStyleBackColor = false;
            this.更新到板卡并保存.Click += new System.EventHandler(this.更新到板卡并保存_Click);
            // 
            // 占空比
            // 
            this.占空比.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.占空比.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.占空比.Enabled = false;
            this.占空比.Location = new System.Drawing.Point(90, 266);
            this.占空比.Name = "占空比";
            this.占空比.ReadOnly = true;
            this.占空比.Size = new System.Drawing.Size(51, 22);
            this.占空比.TabIndex = 21;
            this.占空比.Text = "50";
            this.占空比.TextChanged += new System.EventHandler(this.占空比_TextChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(41, 268);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(35, 14);
            this.label9.TabIndex = 20;
            this.label9.Text = "Duty:";
            this.label9.DoubleClick += new System.EventHandler(this.label9_DoubleClick);
            // 
            // 脉冲补偿
            // 
            this.脉冲补偿.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.脉冲补偿.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.脉冲补偿.Enabled = false;
            this.脉冲补偿.Location = new System.Drawing.Point(90, 230);
            this.脉冲补偿.Name = "脉冲补偿";
            this.脉冲补偿.ReadOnly = true;
            this.脉冲补偿.Size = new System.Drawing.Size(51, 22);
            this.脉冲补偿.TabIndex = 19;
            this.脉冲补偿.Text = "40";
            this.脉冲补偿.TextChanged += new System.EventHandler(this.脉冲补偿_TextChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 232);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(64, 14);
            this.label8.TabIndex = 18;
            this.label8.Text = "Pulse Com:";
            this.label8.DoubleClick += new System.EventHandler(this.label8_DoubleClick);
            // 
            // PCI延迟
            // 
            this.PCI延迟.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.PCI延迟.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PCI延迟.Enabled = false;
            this.PCI延迟.Location = new System.Drawing.Point(90, 194);
            this.PCI延迟.Name = "PCI延迟";
            this.PCI延迟.ReadOnly = true;
            this.PCI延迟.Size = new System.Drawing.Size(51, 22);
            this.PCI延迟.TabIndex = 17;
            this.PCI延迟.Text = "20";
            this.PCI延迟.TextChanged += new System.EventHandler(this.PCI延迟_TextChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(26, 196);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(48, 14);
            this.label7.TabIndex = 16;
            this.label7.Text = "PCI Dly:";
            this.label7.DoubleClick += new System.EventHandler(this.label7_DoubleClick);
            // 
            // 缓冲区
            // 
            this.缓冲区.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.缓冲区.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.缓冲区.Location = new System.Drawing.Point(90, 157);
            this.缓冲区.Name = "缓冲区";
            this.缓冲区.ReadOnly = true;
            this.缓冲区.Size = new System.Drawing.Size(51, 22);
            this.缓冲区.TabIndex = 15;
            this.缓冲区.Text = "30";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(31, 160);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(43, 14);
            this.label6.TabIndex = 14;
            this.label6.Text = "buffer:";
            // 
            // 平滑方式
            // 
            this.平滑方式.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.平滑方式.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.平滑方式.Location = new System.Drawing.Point(90, 121);
            this.平滑方式.Name = "平滑方式";
            this.平滑方式.ReadOnly = true;
            this.平滑方式.Size = new System.Drawing.Size(51, 22);
            this.平滑方式.TabIndex = 11;
            this.平滑方式.Text = "Use";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(24, 124);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(49, 14);
            this.label4.TabIndex = 10;
            this.label4.Text = "Smooth:";
            // 
            // 方向极性X
            // 
            this.方向极性X.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.方向极性X.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.方向极性X.Location = new System.Drawing.Point(90, 85);
            this.方向极性X.Name = "方向极性X";
            this.方向极性X.ReadOnly = true;
            this.方向极性X.Size = new System.Drawing.Size(51, 22);
            this.方向极性X.TabIndex = 9;
            this.方向极性X.Text = "Default";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 87);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 14);
            this.label3.TabIndex = 8;
            this.label3.Text = "Direction:";
            // 
            // 脉冲极性X
            // 
            this.脉冲极性X.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.脉冲极性X.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.脉冲极性X.Location = new System.Drawing.Point(90, 49);
            this.脉冲极性X.Name = "脉冲极性X";
            this.脉冲极性X.ReadOnly = true;
            this.脉冲极性X.Size = new System.Drawing.Size(51, 22);
            this.脉冲极性X.TabIndex = 7;
            this.脉冲极性X.Text = "Default";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::symetor.Properties.Resources.QQ截图20190425174903;
            this.pictureBox1.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.InitialImage")));
            this.pictureBox1.Location = new System.Drawing.Point(413, 229);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(29, 29);
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            // 
            // Setting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.ClientSize = new System.Drawing.Size(734, 448);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.信号平滑方式);
            this.Controls.Add(this.指令缓冲区大小);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Cambria", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "Setting";
            this.ShowIcon = false;
            this.Text = "Hardware Setting";
            this.Load += new System.EventHandler(this.Setting_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.指令缓冲区大小.ResumeLayout(false);
            this.指令缓冲区大小.PerformLayout();
            this.信号平滑方式.ResumeLayout(false);
            this.信号平滑方式.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button 脉冲设置为倒相;
        private System.Windows.Forms.Button 脉冲设置为默认;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button 方向设置为倒相;
        private System.Windows.Forms.Button 方向设置为默认;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.GroupBox 指令缓冲区大小;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox 缓冲区大小输入;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Button 设置缓冲区;
        private System.Windows.Forms.GroupBox 信号平滑方式;
        private System.Windows.Forms.Button 使用平滑函数;
        private System.Windows.Forms.TextBox textBox7;
        private System.Windows.Forms.Button 禁用平滑函数;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox 占空比;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox 脉冲补偿;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox PCI延迟;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox 缓冲区;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox 平滑方式;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox 方向极性X;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox 脉冲极性X;
        private System.Windows.Forms.Button 更新到板卡并保存;
        private System.Windows.Forms.CheckBox ck脉冲极性Z;
        private System.Windows.Forms.CheckBox ck脉冲极性Y;
        private System.Windows.Forms.CheckBox ck脉冲极性X;
        private System.Windows.Forms.CheckBox ck方向极性Z;
        private System.Windows.Forms.CheckBox ck方向极性Y;
        private System.Windows.Forms.CheckBox ck方向极性X;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox 方向极性Z;
        private System.Windows.Forms.TextBox 脉冲极性Z;
        private System.Windows.Forms.TextBox 方向极性Y;
        private System.Windows.Forms.TextBox 脉冲极性Y;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label12;
    }
}

#pragma warning restore 1591
