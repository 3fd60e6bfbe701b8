/*
 * Switches the UI text language and pushes the new texts into WPF and WinForms control trees.
 * SetCulture swaps the object that holds the texts. GetString reads a text by looking up a
 * property of that object whose name matches the key. The RefreshUi overloads walk a window, form
 * or control and give each element whose Name contains "_lang" the text stored under that Name.
 * Controls that already exist show the new language only after RefreshUi runs following
 * SetCulture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Automation;
using System.Reflection;

namespace WeatherSensor_Pro.Tool
{
    /// <summary>
    /// 多语言管理
    /// </summary>
    public static class LocalizationManager
    {
        /// <summary>
        /// Set to 0 by "cn" and to 1 by "en"; any other culture name leaves both this value and the
        /// text source unchanged.
        /// </summary>
        public static int langType = 0;

        /// <summary>
        /// Current text source; its property names serve as the text keys.
        /// </summary>
        private static LangParent langParent = new LangChinese();


        /// <summary>
        /// WPF控件类型 对应的 DependencyProperty 
        /// </summary>
        private static readonly Dictionary<Type, DependencyProperty> _wpfControlPropertyMap = new Dictionary<Type, DependencyProperty>
        {
            { typeof(Window), Window.TitleProperty },
            { typeof(Button), ContentControl.ContentProperty },
            { typeof(Label), ContentControl.ContentProperty },
            { typeof(TextBlock), TextBlock.TextProperty },
            { typeof(CheckBox), ContentControl.ContentProperty },
            { typeof(RadioButton), ContentControl.ContentProperty },
            { typeof(GroupBox), HeaderedContentControl.HeaderProperty },
            { typeof(TabItem), HeaderedContentControl.HeaderProperty },
            
        };

        /// <summary>
        /// WinForm控件类型 对应的属性名 
        /// </summary>
        private static readonly Dictionary<Type, string> _winFormControlPropertyMap = new Dictionary<Type, string>
        {
            { typeof(System.Windows.Forms.Form), nameof(System.Windows.Forms.Form.Text) },
            { typeof(System.Windows.Forms.Button), nameof(System.Windows.Forms.Button.Text) },
            { typeof(System.Windows.Forms.Label), nameof(System.Windows.Forms.Label.Text) },
            { typeof(System.Windows.Forms.CheckBox), nameof(System.Windows.Forms.CheckBox.Text) },
            { typeof(System.Windows.Forms.RadioButton), nameof(System.Windows.Forms.RadioButton.Text) },
            { typeof(System.Windows.Forms.GroupBox), nameof(System.Windows.Forms.GroupBox.Text) },
            { typeof(System.Windows.Forms.TabPage), nameof(System.Windows.Forms.TabPage.Text) },
            { typeof(System.Windows.Forms.ToolStripMenuItem), nameof(System.Windows.Forms.ToolStripMenuItem.Text) },
        };

        /// <summary>
        /// 切换语言
        /// </summary>
        public static void SetCulture(string cultureName)
        {
            // Names are matched ignoring case, and a null name throws.
            if (cultureName.Equals("cn", StringComparison.OrdinalIgnoreCase))
            {
                langParent = new LangChinese();
                langType = 0;
            }
            else if (cultureName.Equals("en", StringComparison.OrdinalIgnoreCase))
            {
                langParent = new LangEnglish();
                langType = 1;
            }
        }

        /// <summary>
        /// 获取文本
        /// </summary>
        private static object GetPropertyValue(object obj, string propertyName)
        {
            // Finds a public property by exact name; a missing property gives null.
            if (obj == null || string.IsNullOrWhiteSpace(propertyName))
                return null;

            Type type = obj.GetType();
            PropertyInfo property = type.GetProperty(propertyName);
            return property?.GetValue(obj, null);
        }

        /// <summary>
        /// 获取语言
        /// </summary>
        public static string GetString(string key)
        {
            try
            {
                // Falls back to the key itself when the property is missing or null, so an
                // untranslated control shows its Name.
                return GetPropertyValue(langParent, key)?.ToString() ?? key;
            }
            catch
            {
                return key;
            }
        }

        /// <summary>
        /// WPF窗体整体刷新
        /// </summary>
        public static void RefreshUi(System.Windows.Window window)
        {
            if (window == null) return;
            WpfFullUpdateControlText(window);
        }

        /// <summary>
        /// WPF控件刷新
        /// </summary>
        public static void RefreshUi(System.Windows.Controls.Panel panel)
        {
            if (panel == null) return;
            WpfFullUpdateControlText(panel);
        }

        /// <summary>
        /// WinForm窗体整体刷新
        /// </summary>
        public static void RefreshUi(System.Windows.Forms.Form form)
        {
            if (form == null) return;
            WinFormFullUpdateControlText(form);
        }

        /// <summary>
        /// WinForm控件刷新
        /// </summary>
        public static void RefreshUi(System.Windows.Forms.Control control)
        {
            if (control == null) return;
            WinFormFullUpdateControlText(control);
        }

        #region WPF控件刷新
        private static void WpfFullUpdateControlText(DependencyObject parent)
        {
            
            // Every named element is passed to SetWpfMultiLanguageText, which skips names that
            // lack "_lang".
            if (parent == null) return;
            // 处理控件
            if (parent is FrameworkElement fw && !string.IsNullOrEmpty(fw.Name))
            {
                SetWpfMultiLanguageText(fw, fw.Name);
            }

            // Menu items whose name is a text key get that text as header, with no "_lang" filter,
            // unlike SetWpfMultiLanguageText. Every menu item's submenu is visited, named or not.
            if (parent is System.Windows.Controls.MenuItem menuitem)
            {
                if (GetPropertyValue(langParent, menuitem.Name) is string text) menuitem.Header = text;
                foreach (var item in menuitem.Items)
                {
                    if (item is DependencyObject child) WpfFullUpdateControlText(child);
                }
            }

            // Menus and tab controls are walked through their items only. Every other element is
            // walked through its header, its content and its visual children.
            if (parent is Menu menu)
            {

                foreach (var item in menu.Items) 
                {
                    if (item is DependencyObject child) WpfFullUpdateControlText(child);
                }
            }
            else if (parent is TabControl tab)
            {
                // Items bound from data are not TabItem controls and are skipped.
                foreach (TabItem item in tab.Items.OfType<TabItem>())
                {
                    if (GetPropertyValue(langParent, item.Name) is string text)
                    {
                        item.Header = text;
                    }
                    if (item.Content is DependencyObject child) WpfFullUpdateControlText(child);
                }
            }
            else
            {
                // Header and content are visited directly as well as through the visual tree, so
                // content that is not a visual child is still reached.
                if (parent is HeaderedContentControl header && header.Header is DependencyObject headerChild) WpfFullUpdateControlText(headerChild);
                if (parent is ContentControl content && content.Content is DependencyObject contentChild) WpfFullUpdateControlText(contentChild);
                int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
                for (int i = 0; i < childrenCount; i++) WpfFullUpdateControlText(VisualTreeHelper.GetChild(parent, i));
            }
        }

        private static void SetWpfMultiLanguageText(FrameworkElement control, string key)
        {
            // Uses the dependency property of the first mapped type the control is assignable to.
            // A control of no mapped type, or a name without "_lang", keeps its text.
            Type controlType = control.GetType();

            // 遍历WPF类型映射表，找到控件对应的依赖属性
            foreach (var kvp in _wpfControlPropertyMap)
            {
                if (kvp.Key.IsAssignableFrom(controlType))
                {
                    if (key.IndexOf("_lang") != -1)
                    {
                        string value = GetString(key);
                        control.SetValue(kvp.Value, value);
                    }
                        
                    break;
                }
            }
        }
        #endregion

        #region WinForm控件刷新
        private static void WinFormFullUpdateControlText(System.Windows.Forms.Control parent)
        {
            // Sets the control's own text first, then handles menu strip items and tab pages, and
            // then visits all child controls.
            if (parent == null) return;

            // 处理控件
            if (!string.IsNullOrEmpty(parent.Name))
            {
                SetWinFormMultiLanguageText(parent, parent.Name);
            }

            // 特殊容器：菜单栏
            if (parent is System.Windows.Forms.MenuStrip menu)
            {
                // Menu strip items are not controls, so they go through
                // WinFormProcessToolStripItem instead of the control walk.
                foreach (System.Windows.Forms.ToolStripItem item in menu.Items)
                {
                    WinFormProcessToolStripItem(item);
                }
            }

            // 特殊容器：选项卡
            if (parent is System.Windows.Forms.TabControl tab)
            {
                // Tab pages are also listed in Controls, so each page is visited twice; the second
                // visit sets the same text again.
                foreach (System.Windows.Forms.TabPage page in tab.TabPages)
                {
                    WinFormFullUpdateControlText(page);
                }
            }

            // 递归子控件
            foreach (System.Windows.Forms.Control child in parent.Controls)
            {
                WinFormFullUpdateControlText(child);
            }
        }

        /// <summary>
        /// 处理菜单子项
        /// </summary>
        private static void WinFormProcessToolStripItem(System.Windows.Forms.ToolStripItem item)
        {
            if (item == null) return;

            // Any ToolStripItem kind whose name contains "_lang" gets its Text set, not only menu
            // items.
            if (!string.IsNullOrEmpty(item.Name) && item.Name.IndexOf("_lang") != -1)
            {
                item.Text = GetString(item.Name);
            }
            // 递归菜单子项
            if (item is System.Windows.Forms.ToolStripMenuItem menuItem)
            {
                foreach (System.Windows.Forms.ToolStripItem sub in menuItem.DropDownItems)
                {
                    WinFormProcessToolStripItem(sub);
                }
            }
        }

        /// <summary>
        /// 设置WinForm控件多语言
        /// </summary>
        private static void SetWinFormMultiLanguageText(System.Windows.Forms.Control control, string key)
        {
            if (key.IndexOf("_lang") == -1) return;
            Type controlType = control.GetType();

            // 遍历WinForm类型映射表，找到控件对应的属性
            foreach (var kvp in _winFormControlPropertyMap)
            {
                if (kvp.Key.IsAssignableFrom(controlType))
                {
                    // 通用反射设置属性，通过key用langParent中获取多语言值
                    try
                    {
                        string value = GetString(key);
                        // Looked up by name on the actual control type. If the property is
                        // missing, the loop moves on to the next mapped type.
                        var prop = controlType.GetProperty(kvp.Value);
                        if (prop == null) continue;
                        // An exception while setting the property is swallowed, and the loop still
                        // stops at this type.
                        prop.SetValue(control, value, null);
                    }
                    catch
                    {
                        // 忽略属性设置异常
                    }
                    break;
                }
            }
        }
        #endregion
    }
}
