/*
 * Shows an about dialog with version and build-time text, placed over the main WPF window and
 * dragged by its top bar. The constructor hooks the same drag handlers to TopBar and its title
 * label, fills the version labels from UtilParam and sets the position from the main window. It
 * then runs LocalizationManager.RefreshUi before appending the version.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WeatherSensor_Pro.Frm;
using WeatherSensor_Pro.Tool;
using WeatherSensor_Pro.Common;

namespace WeatherSensor_Pro.Frm
{
    /// <summary>
    /// 关于窗体
    /// </summary>
    public partial class About_Frm : Form
    {
        /// <summary>
        /// Offset of the press inside the control that was pressed. TopBar and the title label each
        /// report their own client coordinates, and since press and move come from the same
        /// control, the drag delta stays correct.
        /// </summary>
        private Point downPoint = Point.Empty;//记录鼠标按下的坐标
        private void TopBar_MouseDown(object sender, MouseEventArgs e)
        {
            //记录鼠标起始坐标
            downPoint = new Point(e.X, e.Y);
        }

        private void TopBar_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves the form by how far the pointer has travelled since the press. Pressed at
            // (10,5) and now at (30,8), the form shifts by (20,3).
            if (e.Button == MouseButtons.Left)
            {
                //确定窗体当前所在坐标
                Location = new Point(this.Location.X + e.X - downPoint.X, this.Location.Y + e.Y - downPoint.Y);
            }
        }
        public About_Frm(MainWindow main_Frm)
        {
            InitializeComponent();
            TopBar.MouseDown += new MouseEventHandler(TopBar_MouseDown);
            TopBar.MouseMove += new MouseEventHandler(TopBar_MouseMove);
            lb_title_about_frm_lang.MouseDown += new MouseEventHandler(TopBar_MouseDown);
            lb_title_about_frm_lang.MouseMove += new MouseEventHandler(TopBar_MouseMove);
            lb_py_time.Text = "Built on " + UtilParam.verTime;
            lb_version.Text = UtilParam.ver;//版本
            double form_xml_main_wide = 0;
            double form_xml_main_top = 0;
            // When the main window is maximized its Left and Top are the restored ones and are not
            // used; 0 is taken as the left and top edge.
            if (main_Frm.WindowState != System.Windows.WindowState.Maximized)
            {
                form_xml_main_wide = main_Frm.Left;
                form_xml_main_top = main_Frm.Top;
            }
            // Centres the dialog horizontally on the main window and places it 250 below the main
            // window's top. With Left 100, Width 1200 and this.Width 400, x = 100 + 600 - 200 =
            // 500.
            this.Location = new Point((int)(form_xml_main_wide + main_Frm.Width / 2 - this.Width / 2), (int)form_xml_main_top + 250);
            LocalizationManager.RefreshUi(this);

            // Appended after RefreshUi so the version follows whatever text RefreshUi leaves in
            // the label.
            lb_ver_about_frm_lang.Text += UtilParam.ver;
        }

        private void lb_form_close_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void lb_form_close_MouseLeave(object sender, EventArgs e)
        {
            // Restores the top bar colour from the designer once the pointer leaves the close
            // label.
            lb_form_close.BackColor = Color.FromArgb(107, 142, 185);
            lb_form_close.ForeColor = Color.White;
        }

        private void lb_form_close_MouseMove(object sender, MouseEventArgs e)
        {
            lb_form_close.BackColor = Color.Red;
            lb_form_close.ForeColor = Color.White;
        }

        private void About_Frm_Load(object sender, EventArgs e)
        {

        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void lb_support_lb_ver_about_frm_lang_Click(object sender, EventArgs e)
        {

        }
    }
}
