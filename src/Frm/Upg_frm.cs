/*
 * Runs a firmware upgrade of a connected device over serial, sending a .bin image through the port
 * the rest of the program already holds open. btn_upg_Click reads the image, raises the shared run
 * flags and starts two threads. send_upg_data walks a step machine that sends one frame at a time,
 * and Thread_usb_recv reads replies and signals an acceptable one through recv_flag, which
 * Send_Data waits on. The step field is shared by both threads: 255 parks the sender, and what the
 * receiver accepts depends on the current step. Stop and a successful run lower
 * UtilParam.is_upging, which ends both threads; FormClosed aborts them and returns the main
 * window's port to its own settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using WeatherSensor_Pro.Common;
using WeatherSensor_Pro.Frm;
using WeatherSensor_Pro.Tool;

namespace WeatherSensor_Pro.Frm
{
    public partial class Upg_frm : Form
    {
        /// <summary>
        /// Baud rates, as strings, tried in turn while waiting for the device to answer the update
        /// request. The constructor seeds it with CUR_BAUD, and each upgrade click appends every
        /// entry of btlist4, so with CUR_BAUD 9600 the first click gives 9600, 115200, 9600.
        /// </summary>
        IList<string> btlist3 = new List<String>();
        /// <summary>
        /// Entries appended to btlist3 on each upgrade click: 115200 first, then the entries
        /// btlist3 held when the constructor ran.
        /// </summary>
        IList<string> btlist4 = new List<String>();
        /// <summary>
        /// Baud rate most recently chosen from btlist3 or set for the handshake, and applied to the
        /// port by the sender.
        /// </summary>
        int bord_seri = 0;
        /// <summary>
        /// Index into btlist3 of the rate being tried. It is -1 until the first click sets it to
        /// the last index, and after that it carries over to later clicks.
        /// </summary>
        int count_baud = -1;

        MainWindow cur_form1 = null;
        /// <summary>
        /// init_t and send_work are read only by check_timeout2.
        /// </summary>
        long init_t = 0;
        int send_work = 0;

        /// <summary>
        /// Holds the first 60 bytes of the latest read of 23 or more bytes. It is written before
        /// the step checks, so a rejected reply also lands here; the sum step reads its bytes 4 to
        /// 7.
        /// </summary>
        byte[] back_data = new byte[60];
        int recv_len = 0;
        /// <summary>
        /// Set to 1 by the receive thread when a reply fits the current step, and cleared by
        /// Send_Data before each write; Send_Data polls it to know that a reply came.
        /// </summary>
        byte recv_flag = 0;

        int zc_t = 0;
        int ser_con = 0;

        int check_usb = 0;

        int send_step_cur = 0;
        int send_con_cnt = 0;

        /// <summary>
        /// Raised by the receive thread when a reply to the update request carries the marker it
        /// looks for, and cleared before each update request is sent.
        /// </summary>
        bool is_upg_m = false;

        /// <summary>
        /// Framing chosen in the combo boxes, copied when the upgrade starts.
        /// </summary>
        string cm_p_set_t;
        string cm_databit_set_t;
        string cm_stopbit_set_t;

        /// <summary>
        /// The port shared through UtilParam.serialOperateService, taken in con_ser; the rate and
        /// framing set on it here change that shared object.
        /// </summary>
        SerialPort serial_;

        int usb_recv_len = 0;
        byte[] usb_recv_frame = new byte[UtilParam.USB_RECV_FRAME_MAX_LEN];

        /// <summary>
        /// Counts failed update requests at the current rate, so each rate gets two tries before
        /// count_baud moves on.
        /// </summary>
        int try_baud_cnt = 0;

        Thread check_send_timeout2;
        Thread send_d;
        Thread rev_by_my;

        byte[] binchar;

        /// <summary>
        /// Outgoing frame, reused for every step, so bytes that are not rewritten keep earlier
        /// values. A firmware frame is package_size + 9 bytes, which fits the 1024-byte buffer only
        /// while package_size is at most 1015.
        /// </summary>
        byte[] send_data = new byte[1024];

        /// <summary>
        /// Toggles on each pass through the update step. The first pass leaves the port's framing
        /// as it was, the second forces 8 data bits, no parity and one stop bit, and the framing
        /// then stays 8N1.
        /// </summary>
        int change_serial_param = 0;

        /// <summary>
        /// Step codes. Each is written to byte 3 of the outgoing frame, and in every step but the
        /// update request the receive thread accepts a reply only if its byte 3 repeats the current
        /// step.
        /// </summary>
        const byte STEP_CFG_A_UPDATE = 25;
        const byte STEP_CFG_A_CMD_HAND_SHAKE = 26;
        const byte STEP_CFG_A_CMD_FIRMWARE = 27;
        const byte STEP_CFG_A_CMD_LAST_FIRMWARE = 28;
        const byte STEP_CFG_A_CMD_FIRMWARE_SUM = 29;
        const byte STEP_CFG_A_CMD_FIRMWARE_STATUS = 30;
        const byte STEP_CFG_A_CMD_KEY_STATUS = 31;

        /// <summary>
        /// Current state of the sender's step machine, also read by the receive thread. 255 is the
        /// idle value, set by the constructor, stop, closing, a sum mismatch, a failure and
        /// success.
        /// </summary>
        byte step =  STEP_CFG_A_UPDATE;

        /// <summary>
        /// Index of the next firmware packet, sent little-endian in bytes 4 and 5 of each firmware
        /// frame; as a UInt16 it can count up to 65535 packets.
        /// </summary>
        UInt16 firm_cur_num = 0;
        /// <summary>
        /// Plain byte sum of the whole image, compared with the 32-bit sum the device reports; the
        /// zero padding of the last packet is not included.
        /// </summary>
        int firm_sum = 0;
        int num = 0;

        bool is_over_upg = false;

        /// <summary>
        /// Shows the saved port settings, translates the UI, parks the step machine and builds the
        /// baud lists before placing the form.
        /// </summary>
        public Upg_frm(MainWindow form1)
        {
            InitializeComponent();
            cur_form1 = form1;
            cm_serialport.Text = UtilParam.CUR_UART;
            cm_p_set.Text = UtilParam.CUR_PARITY;
            cm_databit_set.Text = UtilParam.CUR_DATABITS;
            cm_stopbit_set.Text = UtilParam.CUR_STOPBITS;

            // 语言更新
            WeatherSensor_Pro.Tool.LocalizationManager.RefreshUi(this);
            this.Text = WeatherSensor_Pro.Tool.LocalizationManager.GetString("upg_frm_title_lang");

            try
            {
                // Both values mean idle: send_upg_data skips every step while is_runing_upg is 0
                // or step is 255.
                UtilParam.is_runing_upg = 0;
                step = 255;

                // Example: with CUR_BAUD 9600, btlist3 holds 9600 and btlist4 becomes 115200,
                // 9600.
                btlist3.Add(UtilParam.CUR_BAUD + "");
                btlist4.Add("115200");

                foreach (string st in btlist3)
                {
                    btlist4.Add(st);
                }

                // Restores the image path kept from the last browse, so reopening the form keeps
                // the selection.
                txt_file.Text = UtilParam.upg_file_url;

                double fx = 0;
                double fy = 0;
                // A maximized WPF window reports a stale Left and Top, so 0 is used instead.
                if (form1.WindowState != System.Windows.WindowState.Maximized)
                {
                    fx = form1.Left;
                    fy = form1.Top;
                }
                // Places this form at the main window's top-left corner; setLocation centres it
                // instead.
                Location = new Point(((int)fx) , (int)fy);

            }
            catch (Exception exp)
            {
                lb_upg_statu_upg_frm_lang.Text = WeatherSensor_Pro.Tool.LocalizationManager.GetString("ConfigLoadError") + exp.Message;
                lb_upg_statu_upg_frm_lang.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// Example: with the main window at x 100 and 800 wide, and this form 495 wide, x = 100 +
        /// 400 - 247 = 253. form1.Width is a double, so its half keeps fractions, while this.Width
        /// / 2 is integer division.
        /// </summary>
        public void setLocation(MainWindow form1)
        {
            double fx = 0;
            double fy = 0;
            if (form1.WindowState != System.Windows.WindowState.Maximized)
            {
                fx = form1.Left;
                fy = form1.Top;
            }
            // Centres this form horizontally on the main window, 150 pixels below its top. A
            // maximized main window is treated as starting at x = 0, y = 0.
            Location = new Point((int)(fx + form1.Width / 2 - this.Width / 2),(int)fy + 150);
        }

        /// <summary>
        /// Takes the shared port and empties both of its buffers three times, 2 ms apart, so stale
        /// bytes are not taken for replies, then replaces any running receive thread with a new
        /// one.
        /// </summary>
        public void con_ser()
        {
            serial_ = WeatherSensor_Pro.Common.UtilParam.serialOperateService.Serial;
            for (int i = 0; i < 3; i++)
            {
                serial_.DiscardInBuffer();
                serial_.DiscardOutBuffer();
                Thread.Sleep(2);
            }

            try
            {
                // A live receive thread is aborted first so that two threads never read the port
                // at once.
                if (rev_by_my != null)
                {
                    if (rev_by_my.IsAlive) { rev_by_my.Abort(); }
                }
                rev_by_my = new Thread(Thread_usb_recv);
                rev_by_my.Start();
                ser_con = 0;
            }
            catch (Exception exp)
            {
                this.Invoke(new Action(() => {
                    lb_upg_statu_upg_frm_lang.Text = WeatherSensor_Pro.Tool.LocalizationManager.GetString("ConnectingDevice");
                    lb_upg_statu_upg_frm_lang.ForeColor = Color.Green;
                }));

            }

        }
        /// <summary>
        /// Polls the shared port until UtilParam.is_upging drops to 0, sleeping 500 ms at a time
        /// while UtilParam.DeviceIsLock is false. While the lock is held it polls without sleeping.
        /// </summary>
        public void Thread_usb_recv()
        {

            while (true)
            {
                if (UtilParam.is_upging == 0)
                {
                    return;
                }
                if (!UtilParam.DeviceIsLock)
                {
                    Thread.Sleep(500);
                    continue;
                }
                try
                {
                    if (serial_!=null && serial_.IsOpen)
                    {
                        usb_recv_len = serial_.BytesToRead;
                        if (usb_recv_len > 0)
                        {
                            // Nothing is read until at least 23 bytes, the length of a short
                            // frame, are buffered; this also keeps the reads of bytes 3 to 5 below
                            // in range. All buffered bytes are then taken as one reply.
                            if (usb_recv_len >= 23)
                            {
                                byte[] usb_recv_buff = new byte[usb_recv_len];

                                serial_.Read(usb_recv_buff, 0, usb_recv_len);

                                for (int i = 0; i < usb_recv_len && i < back_data.Length; i++)
                                {
                                    back_data[i] = usb_recv_buff[i];
                                }

                                // While the update request is pending, any reply is accepted, and
                                // is_upg_m is raised only if 'h', ':', 'Z' and the update step
                                // code appear in a row somewhere in it. The sender stays in this
                                // step until they do.
                                if (step == STEP_CFG_A_UPDATE)
                                {
                                    for (int i = 0; i < usb_recv_len - 3; i++)
                                    {
                                        if (usb_recv_buff[i] == 'h' && usb_recv_buff[i + 1] == ':' && usb_recv_buff[i + 2] == 'Z' && usb_recv_buff[i + 3] == STEP_CFG_A_UPDATE)
                                        {
                                            is_upg_m = true;

                                            break;
                                        }
                                    }

                                }
                                if (step != STEP_CFG_A_UPDATE)
                                {
                                    // In later steps a reply is ignored unless its byte 3 repeats
                                    // the step, so a late answer to an earlier step cannot release
                                    // Send_Data.
                                    if (usb_recv_buff[3] != step)
                                    {
                                        recv_len = usb_recv_len;
                                        recv_flag = 0;
                                        continue;
                                    }

                                }

                                if (step == STEP_CFG_A_CMD_FIRMWARE)
                                {
                                    // A firmware reply must carry the index of the next packet,
                                    // little-endian in bytes 4 and 5. Example: while packet 0 is
                                    // sent, firm_cur_num is 0, and the reply needs byte 4 = 1 and
                                    // byte 5 = 0; the sender raises firm_cur_num only after this
                                    // reply.
                                    if (usb_recv_buff[4] != (byte)(firm_cur_num + 1) || usb_recv_buff[5] != (byte)((firm_cur_num + 1) >> 8))
                                    {
                                        recv_len = usb_recv_len;
                                        recv_flag = 0;
                                        continue;
                                    }
                                }


                                // recv_flag is set last, after back_data is filled, so when
                                // Send_Data returns its caller can read the reply's bytes.
                                recv_len = usb_recv_len;
                                recv_flag = 1;

                            }


                        }

                    }

                }
                catch (Exception) { }

            }
        }

        /// <summary>
        /// Parks the sender: with is_runing_upg at 0 and step at 255 it skips all steps, though
        /// both threads keep running until is_upging drops.
        /// </summary>
        public void closeUpg()
        {
            UtilParam.is_runing_upg = 0;
            step = 255;
        }

        /// <summary>
        /// Adds every byte and wraps at 256: 0xF0 and 0x20 give 0x10, and an empty array gives 0.
        /// </summary>
        public static byte ComputeAdditionChecksum(byte[] data)
        {
            byte sum = 0;
            foreach (byte b in data)
            {
                sum += b;
            }
            return sum;
        }

        /// <summary>
        /// Gives the same wrapping sum, but over the first length bytes only. Every outgoing frame
        /// stores it just before its 'E' '.' trailer, for example over bytes 0 to 19 of a 23-byte
        /// frame.
        /// </summary>
        private byte SUM_Check(byte[] data_buff, int length)
        {
            int i;

            byte sum = 0;

            for (i = 0; i < length; i++)
            {
                sum += data_buff[i];
            }

            return sum;
        }
        /// <summary>
        /// Runs only when send_work is nonzero. It spins, comparing seconds since 1970 in local
        /// time with init_t, and once more than 10 have passed it clears send_work and leaves.
        /// </summary>
        public  void check_timeout2()
        {
            DateTime time_stamp = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            if (send_work != 0)
            {
                while (true)
                {
                    long cur_stamp = (long)(DateTime.Now - time_stamp).TotalSeconds;
                    if (cur_stamp > init_t + 10)
                    {
                        send_work = 0;

                        if (check_send_timeout2.IsAlive) { check_send_timeout2.Abort(); }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Validates the inputs, freezes the settings controls and starts the sender and receiver.
        /// Only then does it load the image and set step to the update request, so the sender idles
        /// at 255 until binchar and the progress maximum are ready.
        /// </summary>
        private void btn_upg_Click(object sender, EventArgs e)
        {
            // Empty fields fall back to the defaults shown beside them: 128-byte packets, 115200
            // baud after the handshake, and a wait count of 200 for the first two steps.
            if (txt_page_size.Text.Equals("")) { txt_page_size.Text = "128"; }
            if (txt_baudupg.Text.Equals("")) { txt_baudupg.Text = "115200"; }
            if (txt_baudupg.Text.Equals("")) { txt_baudupg.Text = "115200"; }
            if (txt_hank_dtime.Text.Equals("")) { txt_hank_dtime.Text = "200"; }
            if (txt_file.Text.Equals(""))
            {
                lb_upg_statu_upg_frm_lang.Text = WeatherSensor_Pro.Tool.LocalizationManager.GetString("PleaseSelectFile");
                lb_upg_statu_upg_frm_lang.ForeColor = Color.Red;
                return;
            }

            if (cm_serialport.Text.Equals(""))
            {
                lb_upg_statu_upg_frm_lang.Text = WeatherSensor_Pro.Tool.LocalizationManager.GetString("DeviceNotFound");
                lb_upg_statu_upg_frm_lang.ForeColor = Color.Red;
                return;
            }

            // 共用串口已关闭（如设备被拔出）时不开始升级
            if (UtilParam.serialOperateService.Serial == null || !UtilParam.serialOperateService.Serial.IsOpen)
            {
                lb_upg_statu_upg_frm_lang.Text = WeatherSensor_Pro.Tool.LocalizationManager.GetString("Tip_DeviceNotOpen");
                lb_upg_statu_upg_frm_lang.ForeColor = Color.Red;
                return;
            }

            // Moves focus to the hidden txt_focus box, away from the controls that are disabled
            // below.
            txt_focus.Select();
            txt_focus.Focus();

            // These values go to UtilParam, where send_upg_data and Send_Data read them on the
            // worker thread.
            UtilParam.package_size = Convert.ToInt32(txt_page_size.Text);
            UtilParam.baud_upg = Convert.ToInt32(txt_baudupg.Text);
            UtilParam.hank_dtime = Convert.ToInt32(txt_hank_dtime.Text);


            cb_fix_baud.Checked = false;
            if (cb_fix_baud.Checked)
            {
                btlist3 = new List<string>();
                btlist3.Add(txt_baudupg.Text);
            }
            else
            {
                // Appends every entry of btlist4 to btlist3, so the list grows by that many
                // entries on every click.
                foreach (string s in btlist4)
                {
                    btlist3.Add(s);
                }
            }

            cm_p_set_t = cm_p_set.Text;
            cm_databit_set_t = cm_databit_set.Text;
            cm_stopbit_set_t = cm_stopbit_set.Text;
            UtilParam.CUR_UART = cm_serialport.Text;

            // Only the first run starts at the last entry; later runs resume from whatever index
            // the previous run left.
            if (count_baud == -1)
            {
                bord_seri = int.Parse(btlist3[btlist3.Count - 1]);
                count_baud = btlist3.Count - 1;
            }

            lb_upg_statu_upg_frm_lang.Text = WeatherSensor_Pro.Tool.LocalizationManager.GetString("Upgrading");
            lb_upg_statu_upg_frm_lang.ForeColor = Color.Blue;

            btn_upg_upg_frm_lang.Enabled = false;
            cm_p_set.Enabled = false;
            cm_databit_set.Enabled = false;
            cm_stopbit_set.Enabled = false;
            btn_stop_upg_frm_lang.Enabled = true;
            cm_serialport.Enabled = false;

            // A sender left from an earlier run is aborted, so that only one thread writes
            // send_data and changes step.
            if (send_d != null)
            {
                if (send_d.IsAlive) { send_d.Abort(); }
            }

            // The flag is raised here, not only in send_upg_data, so the receive thread that
            // con_ser starts never sees 0 and returns at once.
            UtilParam.is_upging = 1;
            send_d = new Thread(send_upg_data);
            send_d.Start();

            // DeviceIsLock lets the receive thread read. It stays true until success, stop or
            // closing.
            UtilParam.DeviceIsLock = true;
            con_ser();

            try
            {
                // Reads the whole image into memory; closing the BinaryReader also closes the
                // FileStream.
                FileStream fs = new FileStream(txt_file.Text, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fs, System.Text.Encoding.UTF8);
                int len = (int)fs.Length;
                binchar = br.ReadBytes(len);
                br.Close();

                // Setting these two values is what lets the already running sender begin the
                // update request.
                UtilParam.is_runing_upg = 1;
                step = STEP_CFG_A_UPDATE;
                // Packet count, rounded up: a 300-byte image with 128-byte packets gives 3, and
                // the last packet is padded with zeros.
                progressBar_upg.Maximum = (int)Math.Ceiling((double)binchar.Length / UtilParam.package_size);
                firm_sum = 0;
                for (int i = 0; i < binchar.Length; i++)
                {
                    firm_sum += binchar[i];
                }
                firm_cur_num = 0;
            }
            catch (Exception exp)
            {
                // Any failure to open or read the file ends the attempt through btn_stop_Click,
                // which aborts the sender and releases the port.
                MessageBox.Show(WeatherSensor_Pro.Tool.LocalizationManager.GetString("FileErrorStopUpgrade"));
                btn_stop_Click(null, null);
            }
        }

        /// <summary>
        /// Lets the user pick a .bin file and checks that it opens. It stores the path in the form
        /// and in UtilParam.upg_file_url, then halts any run and reads the image to refresh the
        /// packet count and byte sum.
        /// </summary>
        private void btn_brower_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Filter = "bin|*.bin";
                string[] filenames = null;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    Stream myStream;
                    if ((myStream = dialog.OpenFile()) != null)
                    {
                        filenames = dialog.FileNames;
                        txt_file.Text = filenames[0];
                        UtilParam.upg_file_url = filenames[0];
                        myStream.Dispose();
                    }
                    else
                    {
                        MessageBox.Show(WeatherSensor_Pro.Tool.LocalizationManager.GetString("ReadUpgradeFileError"));
                        return;
                    }

                    // Any run in progress is parked before binchar is replaced.
                    step = 255;
                    UtilParam.is_runing_upg = 0;

                    FileStream fs_fw;

                    try
                    {
                        fs_fw = new FileStream(txt_file.Text, FileMode.Open, FileAccess.Read);
                        BinaryReader br = new BinaryReader(fs_fw, System.Text.Encoding.UTF8);
                        int len = (int)fs_fw.Length;
                        binchar = br.ReadBytes(len);
                        br.Close();

                        // Gives the same packet count and sum as btn_upg_Click computes; that
                        // method reads the file again when a run starts.
                        progressBar_upg.Maximum = (int)Math.Ceiling((double)binchar.Length / UtilParam.package_size);
                        firm_sum = 0;
                        for (int i = 0; i < binchar.Length; i++)
                        {
                            firm_sum += binchar[i];
                        }
                        firm_cur_num = 0;

                    }
                    catch (Exception exp)
                    {
                        // Restores the controls and parks the sender before the error message is
                        // shown.
                        this.Invoke(new Action(() => {
                            lb_upg_statu_upg_frm_lang.Text = "";
                            lb_upg_statu_upg_frm_lang.ForeColor = Color.Gray;

                            btn_upg_upg_frm_lang.Enabled = true;
                            cm_p_set.Enabled = true;
                            cm_databit_set.Enabled = true;
                            cm_stopbit_set.Enabled = true;
                            btn_stop_upg_frm_lang.Enabled = false;
                            cm_serialport.Enabled = true;

                            UtilParam.is_runing_upg = 0;
                            step = 255;
                        }));
                        MessageBox.Show(WeatherSensor_Pro.Tool.LocalizationManager.GetString("FileExceptionStopUpgrade"));
                        return;
                    }

                }
            }
            catch (Exception exp)
            {
                MessageBox.Show("exception!");
            }

        }

        /// <summary>
        /// Worker loop of the step machine. Each pass sends one frame for the current step through
        /// Send_Data: a missing reply repeats the step through continue, and an accepted reply
        /// moves on. The order is update request, handshake, full firmware packets, last packet,
        /// sum query, then status write.
        /// </summary>
        public void send_upg_data()
        {
            // Short frames are 23 bytes: 'h', ':', a command byte, the step code, 16 payload
            // bytes, the sum of bytes 0 to 19 at index 20, then 'E' '.'. The header and trailer
            // are set once here.
            send_data[0] = (byte)'h';
            send_data[1] = (byte)':';
            send_data[2] = (byte)'W';
            send_data[3] = STEP_CFG_A_UPDATE;
            send_data[20] = 0;
            send_data[21] = (byte)'E';
            send_data[22] = (byte)'.';

            UtilParam.is_upging = 1;

            while (true)
            {
                if (UtilParam.is_upging == 0)
                {
                    return;
                }

                // While the update request is pending, every pass keeps the packet index at 0 and
                // the progress step at 1.
                if (step == STEP_CFG_A_UPDATE)
                {
                    firm_cur_num = 0;

                    try
                    {
                        this.Invoke(new Action(() => {
                            progressBar_upg.Step = 1;
                        }));
                    }
                    catch (Exception exp)
                    { }

                }
                // The sender is parked or has not started, so it skips the switch and checks the
                // flags again.
                if (UtilParam.is_runing_upg == 0 || step == 255)
                {
                    continue;
                }
                try
                {
                    Thread.Sleep(2);
                    switch (step)
                    {
                        case STEP_CFG_A_UPDATE:
                            if (change_serial_param == 1)
                            {
                                change_serial_param = 0;
                                serial_.StopBits = StopBits.One;
                                serial_.Parity = Parity.None;
                                serial_.DataBits = 8;

                            }
                            else if (change_serial_param == 0)
                            {
                                change_serial_param = 1;
                            }


                            num = 0;
                            send_data[2] = 87;
                            send_data[3] = STEP_CFG_A_UPDATE;
                            send_data[20] = SUM_Check(send_data, 20);
                            is_upg_m = false;
                            // The first request goes out at whatever rate the port had. Each
                            // failure then applies btlist3[count_baud], and count_baud steps down
                            // on every second failure, wrapping from -1 to the last index. Example
                            // with 9600, 115200, 9600 and count_baud 2: the failures set 9600,
                            // 115200, 115200, 9600, 9600, 9600, 9600, 115200.
                            if (Send_Data(send_data, 23) == 0)
                            {
                                if (try_baud_cnt == 1)
                                {
                                    count_baud--;
                                    if (count_baud < 0)
                                    {
                                        count_baud = btlist3.Count - 1;
                                    }
                                    try_baud_cnt = 0;
                                }
                                else
                                {
                                    try_baud_cnt++;
                                }

                                bord_seri = int.Parse(btlist3[count_baud]);
                                serial_.BaudRate = bord_seri;
                                continue;
                            }
                            else
                            {
                                try_baud_cnt = 0;
                            }
                            // A reply without the marker still counts as a reply. The step
                            // advances only when is_upg_m was raised; otherwise the request is
                            // sent again.
                            if (is_upg_m == true)
                            {
                                step = STEP_CFG_A_CMD_HAND_SHAKE;
                            }
                            break;
                        case STEP_CFG_A_CMD_HAND_SHAKE:
                            // Once the device answers, the port moves to the upgrade rate with 8N1
                            // for the rest of the run. A lost handshake reply is retried at that
                            // rate, since this step sets it again on every pass.
                            bord_seri = UtilParam.baud_upg;
                            serial_.BaudRate = bord_seri;
                            serial_.StopBits = StopBits.One;
                            serial_.Parity = Parity.None;
                            serial_.DataBits = 8;

                            num = 0;
                            send_data[2] = 87;
                            send_data[3] = STEP_CFG_A_CMD_HAND_SHAKE;
                            send_data[20] = SUM_Check(send_data, 20);
                            if (Send_Data(send_data, 23) == 0)
                            {
                                continue;
                            }
                            // An image of one packet goes straight to the last-packet step, which pads.
                            step = progressBar_upg.Maximum > 1 ? STEP_CFG_A_CMD_FIRMWARE : STEP_CFG_A_CMD_LAST_FIRMWARE;

                            break;
                        // Firmware frames are package_size + 9 bytes: the header, the 16-bit
                        // packet index, package_size image bytes from offset firm_cur_num *
                        // package_size, the sum of all preceding bytes, then 'E' '.'. With
                        // 128-byte packets a frame is 137 bytes, with the sum at index 134.
                        case STEP_CFG_A_CMD_FIRMWARE:
                            send_data[2] = (byte)'W';
                            send_data[3] = STEP_CFG_A_CMD_FIRMWARE;
                            send_data[4] = (byte)firm_cur_num;
                            send_data[5] = (byte)(firm_cur_num >> 8);
                            for (int i = 0; i < UtilParam.package_size; i++)
                            {
                                send_data[6 + i] = binchar[firm_cur_num * UtilParam.package_size + i];
                            }

                            send_data[UtilParam.package_size + 6] = SUM_Check(send_data, UtilParam.package_size + 6);
                            send_data[UtilParam.package_size + 7] = (byte)'E';
                            send_data[UtilParam.package_size + 8] = (byte)'.';

                            num = 0;
                            // On a missing or mismatched reply the same packet is sent again.
                            if (Send_Data(send_data, UtilParam.package_size + 9) == 0)
                            {
                                continue;
                            }
                            firm_cur_num += 1;
                            // Leaves this step before the final packet, which may be partial.
                            // Example: with 3 packets, firm_cur_num is 2 after packet 1 is
                            // acknowledged, which reaches 3 - 1.
                            if (firm_cur_num >= progressBar_upg.Maximum - 1)
                            {
                                step = STEP_CFG_A_CMD_LAST_FIRMWARE;
                            }

                            try
                            {
                                this.Invoke(new Action(() => {
                                    progressBar_upg.Value = firm_cur_num;
                                    // Progress is acknowledged packets over the total, using
                                    // integer division: 1 of 3 shows 33% and 2 of 3 shows 66%.
                                    lb_upg_statu_upg_frm_lang.Text = WeatherSensor_Pro.Tool.LocalizationManager.GetString("UpgradeProgress") + firm_cur_num * 100 / progressBar_upg.Maximum + "%";
                                    lb_upg_statu_upg_frm_lang.ForeColor = Color.Blue;
                                }));
                            }
                            catch (Exception exp)
                            { }

                            break;

                        // Sends the last packet at full length, with zeros in the bytes past the
                        // end of the image. Example: packet 2 of a 300-byte image covers offsets
                        // 256 to 383, of which 300 to 383 are zeros. In this step the receive
                        // thread checks only byte 3, not the index.
                        case STEP_CFG_A_CMD_LAST_FIRMWARE:
                            send_data[2] = (byte)'W';
                            send_data[3] = STEP_CFG_A_CMD_LAST_FIRMWARE;
                            send_data[4] = (byte)firm_cur_num;
                            send_data[5] = (byte)(firm_cur_num >> 8);
                            for (int i = 0; i < UtilParam.package_size; i++)
                            {
                                if (firm_cur_num * UtilParam.package_size + i > binchar.Length - 1)
                                {
                                    send_data[6 + i] = 0;
                                }
                                else
                                {
                                    send_data[6 + i] = binchar[firm_cur_num * UtilParam.package_size + i];
                                }
                            }
                            send_data[UtilParam.package_size + 6] = SUM_Check(send_data, UtilParam.package_size + 6);
                            send_data[UtilParam.package_size + 7] = (byte)'E';
                            send_data[UtilParam.package_size + 8] = (byte)'.';

                            if (Send_Data(send_data, UtilParam.package_size + 9) == 0)
                            {
                                continue;
                            }
                            step = STEP_CFG_A_CMD_FIRMWARE_SUM;
                            break;
                        case STEP_CFG_A_CMD_FIRMWARE_SUM:

                            // Asks the device for its sum with command 'R'. Bytes 4 to 19 are not
                            // rewritten, so they still hold data from the last packet and are
                            // covered by the sum at index 20.
                            send_data[2] = (byte)'R';
                            send_data[3] = STEP_CFG_A_CMD_FIRMWARE_SUM;
                            send_data[20] = SUM_Check(send_data, 17 + 3);
                            send_data[21] = (byte)'E';
                            send_data[22] = (byte)'.';

                            if (Send_Data(send_data, 23) == 0)
                            {
                                continue;
                            }
                            // Rebuilds the device's 32-bit sum from back_data bytes 4 to 7, least
                            // significant first: bytes 04 03 02 01 give 0x01020304.
                            UInt32 firm_sum_rec = 0;
                            firm_sum_rec = back_data[7];
                            firm_sum_rec = firm_sum_rec << 8;
                            firm_sum_rec = back_data[6] + firm_sum_rec;
                            firm_sum_rec = firm_sum_rec << 8;
                            firm_sum_rec = back_data[5] + firm_sum_rec;
                            firm_sum_rec = firm_sum_rec << 8;
                            firm_sum_rec = back_data[4] + firm_sum_rec;
                            if (firm_sum_rec == firm_sum)
                            {
                                step = STEP_CFG_A_CMD_FIRMWARE_STATUS;
                            }
                            else
                            {
                                // A mismatch parks the sender at 255, with is_runing_upg still 1
                                // and the receive thread still running, and reenables the controls
                                // so the user can start again.
                                step = STEP_CFG_A_UPDATE;
                                step = 255;

                                this.Invoke(new Action(() => {
                                    lb_upg_statu_upg_frm_lang.Text = WeatherSensor_Pro.Tool.LocalizationManager.GetString("UpgradeFailedRetry");
                                    lb_upg_statu_upg_frm_lang.ForeColor = Color.Red;

                                    btn_upg_upg_frm_lang.Enabled = true;
                                    cm_p_set.Enabled = true;
                                    cm_databit_set.Enabled = true;
                                    cm_stopbit_set.Enabled = true;
                                    btn_stop_upg_frm_lang.Enabled = false;
                                    cm_serialport.Enabled = true;

                                }));
                            }
                            break;
                        // Writes 1 in byte 4 under the status step code; once that frame is
                        // acknowledged the run is over.
                        case STEP_CFG_A_CMD_FIRMWARE_STATUS:
                            send_data[2] = (byte)'W';
                            send_data[3] = STEP_CFG_A_CMD_FIRMWARE_STATUS;
                            send_data[4] = 1;
                            send_data[20] = SUM_Check(send_data, 17 + 3);
                            send_data[21] = (byte)'E';
                            send_data[22] = (byte)'.';

                            if (Send_Data(send_data, 23) == 0)
                            {
                                continue;
                            }
                            try
                            {

                                // Waits 800 ms before reporting success. Afterwards, is_upging at
                                // 0 ends both threads on their next check, and DeviceIsLock is
                                // released for the main window.
                                Thread.Sleep(800);

                                this.Invoke(new Action(() => { 
                                    progressBar_upg.Value = progressBar_upg.Maximum;
                                    lb_upg_statu_upg_frm_lang.Text = WeatherSensor_Pro.Tool.LocalizationManager.GetString("UpgradeSuccess") + 100 + "%";
                                    lb_upg_statu_upg_frm_lang.ForeColor = Color.Blue;

                                    btn_upg_upg_frm_lang.Enabled = true;
                                    cm_p_set.Enabled = true;
                                    cm_databit_set.Enabled = true;
                                    cm_stopbit_set.Enabled = true;
                                    btn_stop_upg_frm_lang.Enabled = false;
                                    cm_serialport.Enabled = true;

                                }));
                                UtilParam.is_upging = 0;
                                UtilParam.is_runing_upg = 1;
                                step = 255;
                                UtilParam.DeviceIsLock = false;

                            }
                            catch (Exception exp)
                            { }
                            break;

                        // Sends a 6-byte frame and ignores its result, then a 22-byte frame, and
                        // finishes only when byte 16 of back_data reads 0x56. That byte is cleared
                        // first so that an older reply cannot pass.
                        case STEP_CFG_A_CMD_KEY_STATUS:
                            send_data[0] = 72;
                            send_data[1] = 58;
                            send_data[2] = 102;
                            send_data[3] = 119;
                            send_data[4] = 69;
                            send_data[5] = 46;
                            Send_Data(send_data, 6);

                            send_data[0] = 73;
                            send_data[1] = 59;
                            send_data[2] = 64;
                            send_data[3] = 82;
                            send_data[20] = 69;
                            send_data[21] = 46;

                            back_data[16] = 0;

                            if (Send_Data(send_data, 22) == 0)
                            {
                                continue;
                            }

                            if (back_data[16] != 0x56)
                            {
                                continue;
                            }
                            else
                            {
                                step = 255;
                                Thread.Sleep(1500);

                                this.Invoke(new Action(() => {
                                    progressBar_upg.Value = progressBar_upg.Maximum;
                                    lb_upg_statu_upg_frm_lang.Text = WeatherSensor_Pro.Tool.LocalizationManager.GetString("UpgradeSuccess") + 100 + "%";
                                    lb_upg_statu_upg_frm_lang.ForeColor = Color.Blue;

                                    btn_upg_upg_frm_lang.Enabled = true;
                                    cm_p_set.Enabled = true;
                                    cm_databit_set.Enabled = true;
                                    cm_stopbit_set.Enabled = true;
                                    btn_stop_upg_frm_lang.Enabled = false;
                                    cm_serialport.Enabled = true;

                                }));
                            }

                            break;
                    }

                }
                catch (Exception exp) when (!(exp is ThreadAbortException))
                {
                    // A failed write or step stops the run and is shown, as a sum mismatch is.
                    step = 255;
                    UtilParam.is_runing_upg = 0;
                    try
                    {
                        // ThreadAbortException is let through the filter above, so an Abort from
                        // stop or closing ends the thread without an error shown. BeginInvoke
                        // queues the UI reset without making the worker wait for the UI thread; if
                        // the form is already gone, the call throws and the exception is caught
                        // here.
                        this.BeginInvoke(new Action(() => {
                            lb_upg_statu_upg_frm_lang.Text = WeatherSensor_Pro.Tool.LocalizationManager.GetString("ExceptionTip") + ": " + exp.Message;
                            lb_upg_statu_upg_frm_lang.ForeColor = Color.Red;

                            btn_upg_upg_frm_lang.Enabled = true;
                            cm_p_set.Enabled = true;
                            cm_databit_set.Enabled = true;
                            cm_stopbit_set.Enabled = true;
                            btn_stop_upg_frm_lang.Enabled = false;
                            cm_serialport.Enabled = true;
                        }));
                    }
                    catch (Exception)
                    { }
                }
            }
        }

        /// <summary>
        /// Writes len bytes of data and waits for the receive thread to set recv_flag. It returns 1
        /// on a reply and 0 if the port is closed or the wait runs out. The wait is counted in
        /// calls to Util.delayUs(1): hank_dtime of them for the update and handshake steps, 1000
        /// for the first firmware packet and 200 otherwise.
        /// </summary>
        private byte Send_Data(byte[] data, int len)
        {
            if (!serial_.IsOpen)
            {
                return 0;
            }

            // Cleared before the write so that a reply flagged for the previous frame cannot
            // satisfy this one.
            recv_flag = 0;
            serial_.Write(data, 0, len);

            int cou = 200;
            if (step == STEP_CFG_A_UPDATE || step == STEP_CFG_A_CMD_HAND_SHAKE)
            {
                cou = UtilParam.hank_dtime;
            }
            if (step == STEP_CFG_A_CMD_FIRMWARE)
            {
                if (firm_cur_num == 0)
                {
                    cou = 1000;
                }
            }

            int cc = 0;
            while (recv_flag == 0)
            {

                cc++;
                if (cc >= cou)
                {
                    return 0;
                }
                Util.delayUs(1);
            }

            return 1;

        }

        /// <summary>
        /// closeUpg parks the sender while the form closes; FormClosed then aborts the threads.
        /// </summary>
        private void Upg_frm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                closeUpg();
                try
                {
                    try
                    {
                        if (UtilParam.is_runing_upg == 1)
                        {
                            e.Cancel = false;
                        }
                        else
                        {
                            e.Cancel = false;
                        }
                    }
                    catch (Exception exp)
                    {
                        e.Cancel = true;
                        timer1.Enabled = true;
                    }
                }
                finally
                {

                }
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
            }

        }

        /// <summary>
        /// Parks the sender first, then restores the controls, aborts the send thread and lowers
        /// is_upging so the receive thread returns on its next check. DeviceIsLock is released on
        /// both paths.
        /// </summary>
        private void btn_stop_Click(object sender, EventArgs e)
        {
            UtilParam.is_runing_upg = 0;
            step = 255;
            try
            {
                btn_stop_upg_frm_lang.Enabled = false;
                btn_upg_upg_frm_lang.Enabled = true;
                cm_p_set.Enabled = true;
                cm_databit_set.Enabled = true;
                cm_stopbit_set.Enabled = true;
                cm_serialport.Enabled = true;

                lb_upg_statu_upg_frm_lang.Text = WeatherSensor_Pro.Tool.LocalizationManager.GetString("StoppedTip");
                lb_upg_statu_upg_frm_lang.ForeColor = Color.Blue;

                if (send_d != null)
                {
                    if (send_d.IsAlive) { send_d.Abort(); }
                }

                UtilParam.is_upging = 0;
                UtilParam.DeviceIsLock = false;
            }
            catch (Exception exp)
            {
                lb_upg_statu_upg_frm_lang.Text = WeatherSensor_Pro.Tool.LocalizationManager.GetString("ExceptionTip");
                lb_upg_statu_upg_frm_lang.ForeColor = Color.Red;
                btn_stop_upg_frm_lang.Enabled = false;
                btn_upg_upg_frm_lang.Enabled = true;
                cm_p_set.Enabled = true;
                cm_databit_set.Enabled = true;
                cm_stopbit_set.Enabled = true;
                cm_serialport.Enabled = true;
                UtilParam.DeviceIsLock = false;
            }

        }

        public void throw_sendc()
        {

            try
            {
                int i = 0;
                if (1 / i == 2)
                {

                }


            }
            catch (Exception exp)
            {

            }

        }

        /// <summary>
        /// Parks the sender and reconnects, which empties the port buffers and starts a fresh
        /// receive thread.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            closeUpg();
            con_ser();
        }

        /// <summary>
        /// Aborts both worker threads before touching the port, so that neither writes to it or
        /// changes its rate while the main window's settings are put back.
        /// </summary>
        private void Upg_frm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                if (send_d != null)
                {
                    if (send_d.IsAlive) { send_d.Abort(); }
                }

                if (rev_by_my != null)
                {
                    if (rev_by_my.IsAlive) { rev_by_my.Abort(); }
                }

                UtilParam.DeviceIsLock = false;
                // The main window goes back to listen-only mode at its own baud and framing, because
                // the upgrade may have left the shared port at another rate and framing.
                UtilParam.mainWindow.commSerial.rev_work_mode = WeatherSensor_Pro.Tool.CommCommon.SerialReceiveMode.ListenOnly;
                UtilParam.mainWindow.commSerial._serialPort.BaudRate = UtilParam.CUR_BAUD;
                // Parity and stop bits are stored as strings; each string's position in
                // UtilParam.comParam's string arrays picks the matching value from MainWindow's
                // arrays. If a stored string is not found, IndexOf gives -1, the indexing throws,
                // and the remaining restore steps are skipped into the catch below.
                UtilParam.mainWindow.commSerial._serialPort.Parity = MainWindow.parityValues[Array.IndexOf(UtilParam.comParam.parityStrs, UtilParam.CUR_PARITY)];
                UtilParam.mainWindow.commSerial._serialPort.DataBits = int.Parse(UtilParam.CUR_DATABITS);
                UtilParam.mainWindow.commSerial._serialPort.StopBits = MainWindow.stopBitValues[Array.IndexOf(UtilParam.comParam.stopBitStrs, UtilParam.CUR_STOPBITS)];
                // Then calls the main window's read-settings button handler directly, as if its
                // button were clicked.
                UtilParam.mainWindow.Btn_ReadSetInfo_Click(null, null);

                if (UtilParam.isGetStatusPause)
                {
                }
            }
            catch (Exception exp)
            {


            }

        }

        /// <summary>
        /// All three numeric boxes share Util.Uint32_textBox_KeyPress as their key filter.
        /// </summary>
        private void txt_page_size_KeyPress(object sender, KeyPressEventArgs e)
        {
            Util.Uint32_textBox_KeyPress(sender, e);
        }

        private void txt_baudupg_KeyPress(object sender, KeyPressEventArgs e)
        {
            Util.Uint32_textBox_KeyPress(sender, e);
        }

        private void Upg_frm_Load(object sender, EventArgs e)
        {

        }

        private void txt_hank_dtime_KeyPress(object sender, KeyPressEventArgs e)
        {
            Util.Uint32_textBox_KeyPress(sender, e);
        }

        private void cmb_dev_index_Click(object sender, EventArgs e)
        {

        }


    }
}
