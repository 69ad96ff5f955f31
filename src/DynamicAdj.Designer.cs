namespace symetor
{
    partial class DynamicAdj
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.动态微调开关 = new System.Windows.Forms.Button();
            this.提醒 = new System.Windows.Forms.TextBox();
            this.设定X = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.设定Z = new System.Windows.Forms.TextBox();
            this.设定Y = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.实际Z = new System.Windows.Forms.TextBox();
            this.实际Y = new System.Windows.Forms.TextBox();
            this.实际X = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.更新比率 = new System.Windows.Forms.Button();
            this.比率模式 = new System.Windows.Forms.CheckBox();
            this.立即调整模式 = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.微调比率 = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // 动态微调开关
            // 
            this.动态微调开关.Font = new System.Drawing.Font("Cambria", 11F);
            this.动态微调开关.Location = new System.Drawing.Point(369, 19);
            this.动态微调开关.Name = "动态微调开关";
            this.动态微调开关.Size = new System.Drawing.Size(115, 39);
            this.动态微调开关.TabIndex = 0;
            this.动态微调开关.Text = "Dyn-Adjust Off";
            this.动态微调开关.UseVisualStyleBackColor = true;
            this.动态微调开关.Click += new System.EventHandler(this.动态微调开关_Click);
            // 
            // 提醒
            // 
            this.提醒.BackColor = System.Drawing.Color.Thistle;
            this.提醒.Font = new System.Drawing.Font("Cambria", 11F);
            this.提醒.Location = new System.Drawing.Point(15, 12);
            this.提醒.Multiline = true;
            this.提醒.Name = "提醒";
            this.提醒.ReadOnly = true;
            this.提醒.Size = new System.Drawing.Size(341, 70);
            this.提醒.TabIndex = 1;
            this.提醒.Text = "The dynamic adjusting function can only be started when the nc file is being exec" +
    "uted automatically, otherwise it will result in unexpected offset.";
            // 
            // 设定X
            // 
            this.设定X.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.设定X.Font = new System.Drawing.Font("宋体", 12F);
            this.设定X.Location = new System.Drawing.Point(24, 38);
            this.设定X.Name = "设定X";
            this.设定X.ReadOnly = true;
            this.设定X.Size = new System.Drawing.Size(100, 26);
            this.设定X.TabIndex = 2;
            this.设定X.Text = " X: 0.000";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.设定Z);
            this.groupBox1.Controls.Add(this.设定Y);
            this.groupBox1.Controls.Add(this.设定X);
            this.groupBox1.Font = new System.Drawing.Font("Cambria", 11F);
            this.groupBox1.Location = new System.Drawing.Point(15, 89);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(150, 160);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Adjust set(mm)";
            // 
            // 设定Z
            // 
            this.设定Z.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.设定Z.Font = new System.Drawing.Font("宋体", 12F);
            this.设定Z.Location = new System.Drawing.Point(24, 120);
            this.设定Z.Name = "设定Z";
            this.设定Z.ReadOnly = true;
            this.设定Z.Size = new System.Drawing.Size(100, 26);
            this.设定Z.TabIndex = 4;
            this.设定Z.Text = " Z: 0.000";
            // 
            // 设定Y
            // 
            this.设定Y.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.设定Y.Font = new System.Drawing.Font("宋体", 12F);
            this.设定Y.Location = new System.Drawing.Point(24, 79);
            this.设定Y.Name = "设定Y";
            this.设定Y.ReadOnly = true;
            this.设定Y.Size = new System.Drawing.Size(100, 26);
            this.设定Y.TabIndex = 3;
            this.设定Y.Text = " Y: 0.000";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.实际Z);
            this.groupBox2.Controls.Add(this.实际Y);
            this.groupBox2.Controls.Add(this.实际X);
            this.groupBox2.Font = new System.Drawing.Font("Cambria", 11F);
            this.groupBox2.Location = new System.Drawing.Point(175, 89);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(150, 160);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Actual value(mm)";
            // 
            // 实际Z
            // 
            this.实际Z.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.实际Z.Font = new System.Drawing.Font("宋体", 12F);
            this.实际Z.Location = new System.Drawing.Point(25, 120);
            this.实际Z.Name = "实际Z";
            this.实际Z.ReadOnly = true;
            this.实际Z.Size = new System.Drawing.Size(100, 26);
            this.实际Z.TabIndex = 4;
            this.实际Z.Text = " Z: 0.000";
            // 
            // 实际Y
            // 
            this.实际Y.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.实际Y.Font = new System.Drawing.Font("宋体", 12F);
            this.实际Y.Location = new System.Drawing.Point(25, 79);
            this.实际Y.Name = "实际Y";
            this.实际Y.ReadOnly = true;
            this.实际Y.Size = new System.Drawing.Size(100, 26);
            this.实际Y.TabIndex = 3;
            this.实际Y.Text = " Y: 0.000";
            // 
            // 实际X
            // 
            this.实际X.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.实际X.Font = new System.Drawing.Font("宋体", 12F);
            this.实际X.Location = new System.Drawing.Point(25, 38);
            this.实际X.Name = "实际X";
            this.实际X.ReadOnly = true;
            this.实际X.Size = new System.Drawing.Size(100, 26);
            this.实际X.TabIndex = 2;
            this.实际X.Text = " X: 0.000";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.更新比率);
            this.groupBox3.Controls.Add(this.比率模式);
            this.groupBox3.Controls.Add(this.立即调整模式);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.微调比率);
            this.groupBox3.Font = new System.Drawing.Font("Cambria", 11F);
            this.groupBox3.Location = new System.Drawing.Point(334, 89);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(150, 160);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Mode set";
            // 
            // 更新比率
            // 
            this.更新比率.Location = new System.Drawing.Point(12, 116);
            this.更新比率.Name = "更新比率";
            this.更新比率.Size = new System.Drawing.Size(126, 28);
            this.更新比率.TabIndex = 8;
            this.更新比率.Text = "Update Setting";
            this.更新比率.UseVisualStyleBackColor = true;
            this.更新比率.Click += new System.EventHandler(this.更新比率_Click);
            // 
            // 比率模式
            // 
            this.比率模式.AutoSize = true;
            this.比率模式.Location = new System.Drawing.Point(13, 31);
            this.比率模式.Name = "比率模式";
            this.比率模式.Size = new System.Drawing.Size(106, 21);
            this.比率模式.TabIndex = 5;
            this.比率模式.Text = "ratio(1-100)";
            this.比率模式.UseVisualStyleBackColor = true;
            this.比率模式.CheckedChanged += new System.EventHandler(this.比率模式_CheckedChanged);
            // 
            // 立即调整模式
            // 
            this.立即调整模式.AutoSize = true;
            this.立即调整模式.Location = new System.Drawing.Point(13, 56);
            this.立即调整模式.Name = "立即调整模式";
            this.立即调整模式.Size = new System.Drawing.Size(70, 21);
            this.立即调整模式.TabIndex = 4;
            this.立即调整模式.Text = "instant";
            this.立即调整模式.UseVisualStyleBackColor = true;
            this.立即调整模式.CheckedChanged += new System.EventHandler(this.立即调整模式_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 84);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 17);
            this.label1.TabIndex = 3;
            this.label1.Text = "set value:";
            // 
            // 微调比率
            // 
            this.微调比率.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.微调比率.Font = new System.Drawing.Font("宋体", 12F);
            this.微调比率.Location = new System.Drawing.Point(86, 82);
            this.微调比率.Name = "微调比率";
            this.微调比率.Size = new System.Drawing.Size(44, 26);
            this.微调比率.TabIndex = 2;
            this.微调比率.Text = "10";
            this.微调比率.TextChanged += new System.EventHandler(this.微调比率_TextChanged);
            // 
            // DynamicAdj
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(506, 266);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.提醒);
            this.Controls.Add(this.动态微调开关);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "DynamicAdj";
            this.ShowIcon = false;
            this.Text = "Dynamic Adjustment";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DynamicAdj_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DynamicAdj_FormClosed);
            this.Load += new System.EventHandler(this.DynamicAdj_Load);
            this.Shown += new System.EventHandler(this.DynamicAdj_Shown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button 动态微调开关;
        private System.Windows.Forms.TextBox 提醒;
        private System.Windows.Forms.TextBox 设定X;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox 设定Z;
        private System.Windows.Forms.TextBox 设定Y;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox 实际Z;
        private System.Windows.Forms.TextBox 实际Y;
        private System.Windows.Forms.TextBox 实际X;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox 比率模式;
        private System.Windows.Forms.CheckBox 立即调整模式;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox 微调比率;
        private System.Windows.Forms.Button 更新比率;
    }
}
