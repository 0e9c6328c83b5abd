/*
 * Searches the WPF visual tree for the first element of a given type, either below a node or above
 * it, never matching the starting node itself.
 */
using System.Windows;
using System.Windows.Media;

namespace Zalrilia.PC.Common.Helpers
{
    /// <summary>
    /// 在visualTree里查找内容
    /// </summary>
    public class WPFVisualTreeHelper
    {
        /// <summary>
        /// 向下遍历
        /// </summary>
        /// <typeparam name="T">要查找的类型</typeparam>
        /// <param name="parent">当前遍历到的节点</param>
        /// <returns>要查找的元素</returns>
        public static T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            if(parent == null)
                return null;

            // Depth-first and pre-order: each child is tested, then its whole subtree searched,
            // before the next sibling, so the result is the first match in that order rather than
            // the shallowest; a null child ends the search with null.
            for(int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++) {
                DependencyObject child = VisualTreeHelper.GetChild(parent,i);

                if(child == null)
                    return null;

                if(child is T)
                    return child as T;

                T obj = FindVisualChild<T>(child);

                if(obj != null) {
                    return obj;
                } else {
                    continue;
                }
            }

            return null;
        }

        /// <summary>
        /// 向上遍历
        /// </summary>
        /// <typeparam name="T">要查找的节点</typeparam>
        /// <param name="child">当前遍历的节点</param>
        /// <returns>查找到的元素</returns>
        public static T FindVisualParent<T>(DependencyObject child) where T : DependencyObject
        {
            if(child == null)
                return null;

            DependencyObject parent = VisualTreeHelper.GetParent(child);

            if(parent == null)
                return null;

            T found = parent as T;
            // Returns the nearest ancestor of type T, recursing one level per call, or null on
            // reaching the root.
            return found ?? FindVisualParent<T>(parent);
        }
    }
}
