namespace WeatherSensor_Pro.Frm
{
    partial class About_Frm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer_process = new System.Windows.Forms.Timer(this.components);
            this.TopBar = new System.Windows.Forms.Panel();
            this.lb_form_close = new System.Windows.Forms.Label();
            this.lb_close_ = new System.Windows.Forms.Label();
            this.lb_title_about_frm_lang = new System.Windows.Forms.Label();
            this.lb_close = new System.Windows.Forms.Label();
            this.lb_version = new System.Windows.Forms.Label();
            this.lb_ver_about_frm_lang = new System.Windows.Forms.Label();
            this.lb_py_time = new System.Windows.Forms.Label();
            this.lb_support_lb_ver_about_frm_lang = new System.Windows.Forms.Label();
            this.lb_readme_about_frm_lang = new System.Windows.Forms.Label();
            this.TopBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer_process
            // 
            this.timer_process.Interval = 200;
            // 
            // TopBar
            // 
            this.TopBar.BackColor = System.Drawing.Color.FromArgb(107, 142, 185);
            this.TopBar.Controls.Add(this.lb_form_close);
            this.TopBar.Controls.Add(this.lb_close_);
            this.TopBar.Controls.Add(this.lb_title_about_frm_lang);
            this.TopBar.Controls.Add(this.lb_close);
            this.TopBar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.TopBar.Location = new System.Drawing.Point(-2, -3);
            this.TopBar.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.TopBar.Name = "TopBar";
            this.TopBar.Size = new System.Drawing.Size(484, 35);
            this.TopBar.TabIndex = 46;
            // 
            // lb_form_close
            // 
            this.lb_form_close.BackColor = System.Drawing.Color.FromArgb(107, 142, 185);
            this.lb_form_close.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb_form_close.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_form_close.ForeColor = System.Drawing.Color.White;
            this.lb_form_close.Location = new System.Drawing.Point(356, 0);
            this.lb_form_close.Name = "lb_form_close";
            this.lb_form_close.Size = new System.Drawing.Size(37, 35);
            this.lb_form_close.TabIndex = 8;
            this.lb_form_close.Text = "×";
            this.lb_form_close.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lb_form_close.Click += new System.EventHandler(this.lb_form_close_Click);
            this.lb_form_close.MouseLeave += new System.EventHandler(this.lb_form_close_MouseLeave);
            this.lb_form_close.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lb_form_close_MouseMove);
            // 
            // lb_close_
            // 
            this.lb_close_.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb_close_.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_close_.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.lb_close_.Location = new System.Drawing.Point(542, 16);
            this.lb_close_.Name = "lb_close_";
            this.lb_close_.Size = new System.Drawing.Size(37, 27);
            this.lb_close_.TabIndex = 4;
            this.lb_close_.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lb_title_about_frm_lang
            // 
            this.lb_title_about_frm_lang.BackColor = System.Drawing.Color.FromArgb(107, 142, 185);
            this.lb_title_about_frm_lang.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb_title_about_frm_lang.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_title_about_frm_lang.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.lb_title_about_frm_lang.Location = new System.Drawing.Point(14, 7);
            this.lb_title_about_frm_lang.Name = "lb_title_about_frm_lang";
            this.lb_title_about_frm_lang.Size = new System.Drawing.Size(228, 31);
            this.lb_title_about_frm_lang.TabIndex = 3;
            this.lb_title_about_frm_lang.Text = "版本信息";
            // 
            // lb_close
            // 
            this.lb_close.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb_close.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_close.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.lb_close.Location = new System.Drawing.Point(1322, 8);
            this.lb_close.Name = "lb_close";
            this.lb_close.Size = new System.Drawing.Size(37, 27);
            this.lb_close.TabIndex = 2;
            this.lb_close.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lb_version
            // 
            this.lb_version.AutoSize = true;
            this.lb_version.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_version.Location = new System.Drawing.Point(308, 36);
            this.lb_version.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lb_version.Name = "lb_version";
            this.lb_version.Size = new System.Drawing.Size(35, 17);
            this.lb_version.TabIndex = 49;
            this.lb_version.Text = "1.0.0";
            this.lb_version.Visible = false;
            // 
            // lb_ver_about_frm_lang
            // 
            this.lb_ver_about_frm_lang.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_ver_about_frm_lang.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lb_ver_about_frm_lang.Location = new System.Drawing.Point(7, 34);
            this.lb_ver_about_frm_lang.Name = "lb_ver_about_frm_lang";
            this.lb_ver_about_frm_lang.Size = new System.Drawing.Size(283, 21);
            this.lb_ver_about_frm_lang.TabIndex = 52;
            this.lb_ver_about_frm_lang.Text = "版本：";
            this.lb_ver_about_frm_lang.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lb_py_time
            // 
            this.lb_py_time.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_py_time.Location = new System.Drawing.Point(6, 58);
            this.lb_py_time.Name = "lb_py_time";
            this.lb_py_time.Size = new System.Drawing.Size(385, 21);
            this.lb_py_time.TabIndex = 52;
            this.lb_py_time.Text = "Built on 2023/02/24 10:15:40";
            this.lb_py_time.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lb_support_lb_ver_about_frm_lang
            // 
            this.lb_support_lb_ver_about_frm_lang.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_support_lb_ver_about_frm_lang.Location = new System.Drawing.Point(6, 78);
            this.lb_support_lb_ver_about_frm_lang.Name = "lb_support_lb_ver_about_frm_lang";
            this.lb_support_lb_ver_about_frm_lang.Size = new System.Drawing.Size(373, 35);
            this.lb_support_lb_ver_about_frm_lang.TabIndex = 52;
            this.lb_support_lb_ver_about_frm_lang.Text = "技术支持电话：0000-00000000";
            this.lb_support_lb_ver_about_frm_lang.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lb_support_lb_ver_about_frm_lang.Click += new System.EventHandler(this.lb_support_lb_ver_about_frm_lang_Click);
            // 
            // lb_readme_about_frm_lang
            // 
            this.lb_readme_about_frm_lang.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_readme_about_frm_lang.Location = new System.Drawing.Point(7, 113);
            this.lb_readme_about_frm_lang.Name = "lb_readme_about_frm_lang";
            this.lb_readme_about_frm_lang.Size = new System.Drawing.Size(372, 28);
            this.lb_readme_about_frm_lang.TabIndex = 52;
            this.lb_readme_about_frm_lang.Text = "版权所有(©)2019~2025 示例软件工作室";
            this.lb_readme_about_frm_lang.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // About_Frm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.ClientSize = new System.Drawing.Size(391, 147);
            this.ControlBox = false;
            this.Controls.Add(this.lb_readme_about_frm_lang);
            this.Controls.Add(this.lb_version);
            this.Controls.Add(this.lb_support_lb_ver_about_frm_lang);
            this.Controls.Add(this.lb_py_time);
            this.Controls.Add(this.lb_ver_about_frm_lang);
            this.Controls.Add(this.TopBar);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "About_Frm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.About_Frm_Load);
            this.TopBar.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Timer timer_process;
        private System.Windows.Forms.Panel TopBar;
        private System.Windows.Forms.Label lb_close_;
        private System.Windows.Forms.Label lb_title_about_frm_lang;
        private System.Windows.Forms.Label lb_close;
        private System.Windows.Forms.Label lb_form_close;
        private System.Windows.Forms.Label lb_version;
        private System.Windows.Forms.Label lb_ver_about_frm_lang;
        private System.Windows.Forms.Label lb_py_time;
        private System.Windows.Forms.Label lb_support_lb_ver_about_frm_lang;
        private System.Windows.Forms.Label lb_readme_about_frm_lang;
    }
}
