/*
 * Finds a WPF resource by key through the current application's resources and casts it to T; a
 * missing key, a different type, or any exception, such as no running application, yields null.
 */
using System;
using System.Windows;

namespace Zalrilia.PC.Common.Helpers
{

    /// <summary>
    /// WPF资源文件助手类
    /// </summary>
    public class ResourceHelper
    {
        /// <summary>
        /// 从资源文件字典中获取相应的资源
        /// </summary>
        /// <typeparam name="T">要获取的资源类型</typeparam>
        /// <param name="resourceName">资源名称</param>
        /// <returns>要获取的资源</returns>
        public static T GetFromeResource<T>(string resourceName) where T : class
        {
            try {
                return Application.Current.TryFindResource(resourceName) as T;
            } catch(Exception) {
                return null;
            }
        }
    }
}
