/*
 * Static helpers for the UI: the logged-in user's rights, a busy state for an element, a message
 * box for IVSException, a lenient integer parser and a logical-tree search.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using JALLATIX.CU.Entity.Enums.User;
using JALLATIX.EIVS.CoreService.Exceptions;

namespace JALLATIX.CU.Common.Utils
{
    /// <summary>
    /// 登录信息
    /// </summary>
    public static class SingletonObj
    {
        /// <summary>
        /// 登录用户的操作权限
        /// </summary>
        public static List<RoleOperationCode> LoginUserOperationCode { get; set; }
    }

    /// <summary>
    /// 加载遮罩：加载期间控件不可用，鼠标为等待
    /// </summary>
    public static class LoadingUtils
    {
        public static void ShowLoadingAdornerManual(FrameworkElement element, bool isShow)
        {
            element.IsEnabled = !isShow;
            // Setting Cursor to null lets the element use its inherited cursor again.
            element.Cursor = isShow ? Cursors.Wait : null;
        }

        /// <summary>
        /// 在界面线程执行操作，执行期间显示加载遮罩
        /// </summary>
        public static void ShowLoadingAdornerAuto(FrameworkElement element, Action action)
        {
            ShowLoadingAdornerManual(element, true);
            // The finally block re-enables the element even when the action throws. The action
            // runs on the calling thread.
            try
            {
                action();
            }
            finally
            {
                ShowLoadingAdornerManual(element, false);
            }
        }
    }

    public static class MessageBoxDialog
    {
        public static void ShowIVSException(IVSException ex)
        {
            MessageBox.Show(ex.Message);
        }
    }

    public static class ConvertHelper
    {
        /// <summary>
        /// 字符串转整数，不是整数时为0
        /// </summary>
        public static int ToInt(string value)
        {
            int result;
            // TryParse leaves result at 0 on failure, so "12a", "" and null all give 0.
            int.TryParse(value, out result);
            return result;
        }

        /// <summary>
        /// 在逻辑树中查找第一个T类型的子元素
        /// </summary>
        public static T GetChild<T>(this DependencyObject parent) where T : DependencyObject
        {
            foreach (var child in LogicalTreeHelper.GetChildren(parent))
            {
                // The search is depth-first: each child is tested, then its descendants, before
                // its next sibling. Children that are not DependencyObjects, such as plain content
                // strings, are skipped.
                var found = child as T ?? (child is DependencyObject ? ((DependencyObject)child).GetChild<T>() : null);
                if (null != found)
                {
                    return found;
                }
            }

            return null;
        }
    }
}
