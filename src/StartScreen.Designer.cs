namespace ReclameCutter
{
    partial class StartScreen
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SelectVideo = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.button_Learn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // SelectVideo
            // 
            this.SelectVideo.Location = new System.Drawing.Point(307, 171);
            this.SelectVideo.Name = "SelectVideo";
            this.SelectVideo.Size = new System.Drawing.Size(188, 31);
            this.SelectVideo.TabIndex = 1;
            this.SelectVideo.Text = "Select the config file and start";
            this.SelectVideo.UseVisualStyleBackColor = true;
            this.SelectVideo.Click += new System.EventHandler(this.SelectVideo_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(258, 266);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Progress:";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(258, 285);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(276, 23);
            this.progressBar1.TabIndex = 6;
            // 
            // button_Learn
            // 
            this.button_Learn.Location = new System.Drawing.Point(307, 208);
            this.button_Learn.Name = "button_Learn";
            this.button_Learn.Size = new System.Drawing.Size(188, 31);
            this.button_Learn.TabIndex = 8;
            this.button_Learn.Text = "Learn how to use ImageSearcher";
            this.button_Learn.UseVisualStyleBackColor = true;
            this.button_Learn.Click += new System.EventHandler(this.button_Learn_Click);
            // 
            // StartScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.button_Learn);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.SelectVideo);
            this.Name = "StartScreen";
            this.Text = "Form1";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button SelectVideo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button button_Learn;
    }
}
