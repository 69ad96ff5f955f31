namespace symetor
{
    partial class MainForm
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
            this.components = new System.ComponentModel.Container();
            this.状态栏 = new System.Windows.Forms.Label();
            this.硬件设置 = new System.Windows.Forms.Button();
            this.手轮 = new System.Windows.Forms.Button();
            this.注册 = new System.Windows.Forms.Button();
            this.手轮偏移 = new System.Windows.Forms.Label();
            this.定时器 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // 状态栏
            // 
            this.状态栏.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.状态栏.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.状态栏.Font = new System.Drawing.Font("Cambria", 9F);
            this.状态栏.Location = new System.Drawing.Point(0, 136);
            this.状态栏.Name = "状态栏";
            this.状态栏.Size = new System.Drawing.Size(434, 25);
            this.状态栏.TabIndex = 4;
            this.状态栏.Text = "No card";
            this.状态栏.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // 硬件设置
            // 
            this.硬件设置.Font = new System.Drawing.Font("Cambria", 11F);
            this.硬件设置.Location = new System.Drawing.Point(15, 15);
            this.硬件设置.Name = "硬件设置";
            this.硬件设置.Size = new System.Drawing.Size(130, 45);
            this.硬件设置.TabIndex = 0;
            this.硬件设置.Text = "Hardware Setting";
            this.硬件设置.UseVisualStyleBackColor = true;
            this.硬件设置.Click += new System.EventHandler(this.硬件设置_Click);
            // 
            // 手轮
            // 
            this.手轮.Font = new System.Drawing.Font("Cambria", 11F);
            this.手轮.Location = new System.Drawing.Point(152, 15);
            this.手轮.Name = "手轮";
            this.手轮.Size = new System.Drawing.Size(130, 45);
            this.手轮.TabIndex = 1;
            this.手轮.Text = "Dynamic Adjust";
            this.手轮.UseVisualStyleBackColor = true;
            this.手轮.Click += new System.EventHandler(this.手轮_Click);
            // 
            // 注册
            // 
            this.注册.Font = new System.Drawing.Font("Cambria", 11F);
            this.注册.Location = new System.Drawing.Point(289, 15);
            this.注册.Name = "注册";
            this.注册.Size = new System.Drawing.Size(130, 45);
            this.注册.TabIndex = 2;
            this.注册.Text = "Register";
            this.注册.UseVisualStyleBackColor = true;
            this.注册.Click += new System.EventHandler(this.注册_Click);
            // 
            // 手轮偏移
            // 
            this.手轮偏移.Font = new System.Drawing.Font("Cambria", 11F);
            this.手轮偏移.Location = new System.Drawing.Point(15, 80);
            this.手轮偏移.Name = "手轮偏移";
            this.手轮偏移.Size = new System.Drawing.Size(404, 30);
            this.手轮偏移.TabIndex = 3;
            this.手轮偏移.Text = "Offset(mm)  X: 0.000  Y: 0.000  Z: 0.000";
            // 
            // 定时器
            // 
            this.定时器.Interval = 10;
            this.定时器.Tick += new System.EventHandler(this.定时器_Tick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(434, 161);
            this.Controls.Add(this.手轮偏移);
            this.Controls.Add(this.注册);
            this.Controls.Add(this.手轮);
            this.Controls.Add(this.硬件设置);
            this.Controls.Add(this.状态栏);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.ShowIcon = false;
            this.Text = "PCI Card Supervisor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label 状态栏;
        private System.Windows.Forms.Button 硬件设置;
        private System.Windows.Forms.Button 手轮;
        private System.Windows.Forms.Button 注册;
        private System.Windows.Forms.Label 手轮偏移;
        private System.Windows.Forms.Timer 定时器;
    }
}
