/*
 * Adds two IEnumerable helpers: wrapping a sequence in an ObservableCollection, and sorting by a
 * property named at runtime.
 */
#region using

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

#endregion using

namespace Zalrilia.PC.Common.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// IEnumerable转ObservableCollection
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            // A null source gives null rather than an empty collection.
            if (source != null)
            {
                return new ObservableCollection<T>(source);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// OrderBy 扩展 可以根据名称排序
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="sortField"></param>
        /// <param name="sortDirection"></param>
        /// <returns></returns>
        public static IEnumerable<T> OrderBy<T>(this IEnumerable<T> list, string sortField, string sortDirection = "asc")
        {
            try
            {
                // A null sortField throws here and the catch returns the list unsorted, as does a
                // blank one.
                if (string.IsNullOrWhiteSpace(sortField.Trim())) return list;
                //反射得到属性的值来用于排序
                var prop = typeof(T).GetProperty(sortField.Trim());
                //没有得到属性就返回
                if (prop == null) return list;
                //升序还是降序
                bool isDes = sortDirection.Trim().ToLower() == "desc";
                //使用Lambda进行排序，并且根据是升序还是降序来使用不同的排序
                return isDes ? list.OrderByDescending(x => prop.GetValue(x, null)) : list.OrderBy(x => prop.GetValue(x, null));
            }
            catch
            {
                return list;
            }
        }
    }
}
