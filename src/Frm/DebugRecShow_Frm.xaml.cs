/*
 * Shows debug records in a WPF window, fed by a background thread that polls
 * UtilParam.ringBufferDebugRecord every 400 ms. For each record the thread can write it to a file,
 * then appends it in colour to debug_rec_txt while the window is visible and scrolling is not
 * paused. It trims old paragraphs past MaxLines and scrolls to the end. The checkbox handlers only
 * set shared UtilParam flags, which the thread reads on its next pass. Closing hides the window
 * instead of closing it, so the window and its thread live on. The text box height follows the
 * window height minus 100.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using WeatherSensor_Pro.Tool;
using WeatherSensor_Pro.Common;
using System.Threading;
using WeatherSensor_Pro.Entity.Debug;
using System.IO;
using System.ComponentModel;
using WeatherSensor_Pro.View;

namespace WeatherSensor_Pro.Frm
{
    /// <summary>
    /// DebugRecShow_Frm.xaml 的交互逻辑
    /// </summary>
    public partial class DebugRecShow_Frm : Window
    {
        public DebugRecShowViewModel debugRecShowViewModel;
        /// <summary>
        /// Set by StateChanged and consumed once by Window_LayoutUpdated.
        /// </summary>
        private bool _isNeedAdjustHeight = false; // 是否需要初始化调整文本框高度
        private int MaxLines = UtilParam.DebugMaxLines; // 最大段落数
        /// <summary>
        /// Counts the paragraphs appended by the reader thread. It is reset by Loaded and by the
        /// clear handler and is used to decide when to trim.
        /// </summary>
        private int countLine = 0;
        private Queue<Paragraph> paragraphQueue = new Queue<Paragraph>();

        public DebugRecShow_Frm()
        {
            InitializeComponent();
            debugRecShowViewModel = new DebugRecShowViewModel();
            this.DataContext = debugRecShowViewModel;
            UIUtil.AddDebugText("一般操作流程：\n1、模块连PC串口, 上电；\n2、打开串口；\n3、点击进入配置；\n4、点击获取参数；\n5、根据需要更改设备配置项；\n6、点击保存设置；\n7、点击重启设备；", Brushes.Black);
            // Closing is hooked so that closing only hides the window; see
            // DebugRecShow_Frm_Closing.
            this.Closing += DebugRecShow_Frm_Closing;
            this.Loaded += DebugRecShow_Frm_Loaded;
            this.SizeChanged += DebugRecShow_Frm_SizeChanged;
            StateChanged += DebugRecShow_Frm_StateChanged;
        }
        private void DebugRecShow_Frm_StateChanged(object sender, EventArgs e)
        {
            // On restore or maximize, the resize waits for the next LayoutUpdated, so ActualHeight
            // is read after layout has applied the new state.
            if (this.WindowState != WindowState.Minimized)
            {
                _isNeedAdjustHeight = true; // 设置需要调整高度
                this.LayoutUpdated += Window_LayoutUpdated; // 添加LayoutUpdated事件处理程序
            }
            else
            {
                _isNeedAdjustHeight = false;
                // When minimized, any pending one-shot resize is dropped.
                this.LayoutUpdated -= Window_LayoutUpdated; // 移除LayoutUpdated事件处理程序
            }

        }

        private void Window_LayoutUpdated(object sender, EventArgs e)
        {
            if (!_isNeedAdjustHeight) return; // 如果不需要调整高度则直接返回

            // 调整文本框高度以适配当前窗口高度
            if (debug_rec_txt != null && debug_rec_txt.IsLoaded)
            {
                // Leaves 100 of the window height for the rest of the window. An ActualHeight of
                // 600 gives a text box height of 500.
                debug_rec_txt.Height = this.ActualHeight - 100;
            }

            // Unsubscribes itself so the handler runs once per state change and not on every later
            // layout pass, including the one its own Height change causes.
            this.LayoutUpdated -= Window_LayoutUpdated; // 移除LayoutUpdated事件处理程序
            _isNeedAdjustHeight = false; // 重置标志位
        }

        /// <summary>
        /// Sleeps 100 ms on the calling thread, then posts the resize to the UI thread without
        /// waiting for it. Calling this on the UI thread would block the UI for that 100 ms.
        /// </summary>
        public void thread_max_win()
        {
            Thread.Sleep(100);
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    debug_rec_txt.Height = this.ActualHeight - 100;
                }
                catch (Exception ex)
                {
                }
            }), new object[0]);
        }

        private void DebugRecShow_Frm_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // A window shorter than 100 gives a negative Height, which WPF rejects with an
                // exception; the catch absorbs it.
                debug_rec_txt.Height = this.ActualHeight - 100;
            }
            catch (Exception ex)
            {
            }
        }

        private void DebugRecShow_Frm_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                debug_rec_txt.Document.Blocks.Clear();
                countLine = 0;
                Thread debugRecordShowt = new Thread(debugRecordShowM);
                // A background thread, so the endless loop does not keep the process alive after
                // the main window exits.
                debugRecordShowt.IsBackground = true;
                debugRecordShowt.Start();
            }
            catch (Exception ex)
            {
            }
        }

        private void DebugRecShow_Frm_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling the close keeps this instance reusable by showing it again. The reader
            // thread keeps consuming records while the window is hidden.
            e.Cancel = true; // 取消关闭
            this.Hide();
        }

        public void debugRecordShowM()
        {
            try
            {
                int count = 0;
                while (true)
                {
                    // Snapshot of the count. Exactly that many records are dequeued in this pass,
                    // and any that arrive meanwhile wait for the next pass.
                    count = UtilParam.ringBufferDebugRecord.Count;
                    if (count > 0)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            DebugRecord debugRecord = UtilParam.ringBufferDebugRecord.Dequeue();
                            // The file write comes before the visibility and pause checks, so
                            // records are still saved while the window is hidden or paused.
                            if (UtilParam.isSaveDebugRec)
                            {
                                bool success = UIUtil.WriteDebugRecToFile(debugRecord.str);//写日志
                                if (!success)
                                {
                                    // On a failed write the save checkbox is unchecked and a red
                                    // message is shown. UtilParam.isSaveDebugRec is not changed
                                    // here.
                                    this.Dispatcher.Invoke(new Action(() =>
                                    {
                                        try
                                        {
                                            debug_rec_save.IsChecked = false;
                                            UIUtil.AppendColoredText(debug_rec_txt, "保存文件失败.", Brushes.Red);
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                    }));
                                }
                            }
                            // Despite its name, this flag is true when the window is Visible. The
                            // check runs on the UI thread because Visibility belongs to the
                            // window.
                            bool window_is_hide = false;
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                try
                                {
                                    if (this.Visibility == Visibility.Visible)
                                    {
                                        window_is_hide = true;
                                    }
                                }
                                catch (Exception ex)
                                {
                                }
                            }));
                            if (window_is_hide == false)
                            {
                                // Records read while the window is not visible are dropped from
                                // the display and are not counted in countLine.
                                continue;
                            }
                            // While paused, records are still dequeued and saved but not shown.
                            if (UtilParam.isScrollPaused == false)
                            {
                                // A record containing "CMD ERROR" without "OK" is forced to red;
                                // any other record uses its own brush. So "CMD ERROR" alone is
                                // red, while "CMD ERROR ... OK" keeps its brush.
                                if (debugRecord.str.IndexOf("CMD ERROR") != -1 && debugRecord.str.IndexOf("OK") == -1)
                                {
                                    this.Dispatcher.Invoke(new Action(() =>
                                    {
                                        try
                                        {
                                            UIUtil.AppendColoredText(debug_rec_txt, debugRecord.str, Brushes.Red);
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                    }));
                                }
                                else
                                {
                                    this.Dispatcher.Invoke(new Action(() =>
                                    {
                                        try
                                        {
                                            UIUtil.AppendColoredText(debug_rec_txt, debugRecord.str, debugRecord.solidColorBrush);
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                    }));
                                }
                                // Extra handling applies only when both production mode and
                                // product testing are enabled.
                                if (UtilParam.IsProductionMode && UtilParam.ProductTestEnable)
                                {
                                    if (debugRecord.str.IndexOf("open com success") != -1)
                                    {
                                        if (UtilParam.DeviceIsLock == false)
                                        {
                                            this.Dispatcher.Invoke(new Action(() =>
                                            {
                                                try
                                                {
                                                    Util.delayUs(1000);
                                                }
                                                catch (Exception ex)
                                                {
                                                }
                                            }));
                                        }
                                    }
                                    else if (debugRecord.str.IndexOf("device locked") != -1)
                                    {
                                        UtilParam.test_active = false;//产测激活状态
                                        this.Dispatcher.Invoke(new Action(() =>
                                        {
                                            try
                                            {
                                                // DeviceIsLock is true only while the lock-check
                                                // string is built and logged in grey, then goes back
                                                // to false.
                                                UtilParam.DeviceIsLock = true;//设备是否激活
                                                String str_sec = Encryption.encryption_device_method(UtilParam.serialOperateService.Serial);
                                                UIUtil.AddDebugText("lock check:" + str_sec, Brushes.Gray);
                                                UtilParam.DeviceIsLock = false;
                                            }
                                            catch (Exception ex)
                                            {
                                            }
                                        }));
                                    }
                                }
                                
                                countLine++;
                                // Trimming removes half of countLine from the oldest paragraphs.
                                // With MaxLines 1000, countLine reaching 1001 removes 500 and
                                // leaves 501. removeCount is fixed when the loop starts, so
                                // decrementing countLine inside the loop does not change how many
                                // are removed.
                                if (countLine > MaxLines)
                                {
                                    for(int j = 0, removeCount = countLine / 2; j < removeCount; j++)
                                    {
                                        // Each removal is a separate synchronous Invoke. countLine
                                        // drops even when the first block is not a Paragraph and
                                        // nothing is removed.
                                        this.Dispatcher.Invoke(new Action(() =>
                                        {
                                            try
                                            {
                                                if(debug_rec_txt.Document.Blocks.FirstBlock is Paragraph firstRun)
                                                {
                                                    debug_rec_txt.Document.Blocks.Remove(firstRun);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                            }
                                        }));
                                        countLine--;
                                    }
                                }

                            }
                        }
                        // Scrolls once per batch instead of once per record, and only when
                        // scrolling is both enabled and not paused.
                        if (UtilParam.isScrollPaused == false)
                        {
                            if (UtilParam.isScroll)
                            {
                                this.Dispatcher.Invoke(new Action(() =>
                                {
                                    try
                                    {
                                        debug_rec_txt.ScrollToEnd();
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }));
                            }
                        }
                    }
                    else
                    {
                        // With the buffer empty, a pending scroll request is served here.
                        if (UtilParam.is_triger_debug_rec_scroll)
                        {
                            if (UtilParam.isScrollPaused == false)
                            {
                                if (UtilParam.isScroll)
                                {
                                    this.Dispatcher.Invoke(new Action(() =>
                                    {
                                        try
                                        {
                                            debug_rec_txt.ScrollToEnd();
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                    }));
                                }
                            }
                            // The request is cleared even when paused or when scrolling is off, so
                            // it is consumed without scrolling.
                            UtilParam.is_triger_debug_rec_scroll = false;
                        }
                    }
                    // Poll interval, so new records can take up to about 400 ms to appear.
                    Thread.Sleep(400);
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void Debug_rec_save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Checking the box asks for a folder, starting at the last folder used. Cancelling
                // the dialog or choosing an empty path unchecks the box and turns saving off.
                if (debug_rec_save.IsChecked == true)
                {
                    var dialog = new System.Windows.Forms.FolderBrowserDialog();
                    dialog.SelectedPath = UtilParam.save_debug_rec_folder;
                    dialog.Description = "请选择保存所在文件夹";
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        if (String.IsNullOrEmpty(dialog.SelectedPath))
                        {
                            debug_rec_save.IsChecked = false;
                            MessageBox.Show(this, "文件夹路径不能为空", "提示");
                            UtilParam.isSaveDebugRec = false;
                            return;
                        }
                    }
                    else {
                        debug_rec_save.IsChecked = false;
                        UtilParam.isSaveDebugRec = false;
                        return;
                    }
                    UtilParam.save_debug_rec_folder = dialog.SelectedPath;
                    UtilParam.isSaveDebugRec = true;
                    // The file name is reused across sessions and only generated from
                    // Util.GetLastCompileTimeSave when empty. Folder F and name N give F\N.txt.
                    if (UtilParam.save_debug_rec_folder_url.Equals(""))
                    {
                        UtilParam.save_debug_rec_folder_url = Util.GetLastCompileTimeSave() ?? "";
                    }
                    string filePath = UtilParam.save_debug_rec_folder + "\\" + UtilParam.save_debug_rec_folder_url + ".txt";
                    // If that file is locked, a fresh name is generated once and used without
                    // checking it again.
                    if (Util.IsFileLocked(filePath))
                    {
                        UtilParam.save_debug_rec_folder_url = Util.GetLastCompileTimeSave() ?? "";
                        filePath = UtilParam.save_debug_rec_folder + "\\" + UtilParam.save_debug_rec_folder_url + ".txt";
                    }
                    // FileMode.Create truncates an existing file with the same name. The writer
                    // encodes text as GB2312.
                    UtilParam.fs = new System.IO.FileStream(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    UtilParam.sr = new StreamWriter(UtilParam.fs, Encoding.GetEncoding("GB2312"));
                }
                else
                {
                    // Unchecking turns saving off first, then closes the writer before its
                    // underlying stream.
                    UtilParam.isSaveDebugRec = false;
                    UtilParam.sr.Close();
                    UtilParam.fs.Close();
                }
            }
            catch (Exception ex)
            {
                // Any failure while opening or closing turns saving off and closes whatever writer
                // or stream is set.
                UtilParam.isSaveDebugRec = false;
                UtilParam.sr?.Close();
                UtilParam.fs?.Close();
            }
        }

        private void Debug_rec_scroll_Click(object sender, RoutedEventArgs e)
        {
            // UtilParam.isScroll mirrors the checkbox; an indeterminate (null) state counts as
            // off.
            UtilParam.isScroll = false;
            if (debug_rec_scroll.IsChecked == true)
            {
                UtilParam.isScroll = true;
            }
        }

        private void Clear_RevData(object sender, MouseButtonEventArgs e)
        {
            // Invoke runs inline because this handler is already on the UI thread. It resets the
            // shown text, the view model's received count and countLine together.
            this.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    debug_rec_txt.Document.Blocks.Clear();
                    debugRecShowViewModel.SendCustViewE.ShowRevCnt = 0;
                    countLine = 0;
                }
                catch (Exception ex)
                {
                }
            }));
        }

        private void Debug_rec_scroll_pause_Click(object sender, RoutedEventArgs e)
        {
            // The pause flag mirrors the checkbox; the reader thread reads it on its next pass.
            UtilParam.isScrollPaused = false;
            if (debug_rec_scroll_pause.IsChecked == true)
            {
                UtilParam.isScrollPaused = true;
            }
        }

        private void Clear_RevData(object sender, RoutedEventArgs e)
        {

        }

        private void Debug_is_show_get_Click(object sender, RoutedEventArgs e)
        {
            // UtilParam.isShowGet mirrors the checkbox state, with null treated as false.
            if (debug_is_show_get.IsChecked == true)
            {
                UtilParam.isShowGet = true;
            }
            else
            {
                UtilParam.isShowGet = false;
            }
        }
    }
}
