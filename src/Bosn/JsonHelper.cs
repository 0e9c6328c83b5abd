/*
 * Persists lists of objects as uncompressed JSON text in a local file and reads them back. A
 * missing file loads as an empty list and an unreadable one as null. Saves either overwrite the
 * file or union the new items with the stored ones through the caller's comparer.
 */
#region using

using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Linq;

#endregion using

namespace Zalrilia.PC.Common.Bosn
{
    /// <summary>
    ///
    /// </summary>
    public class JsonHelper
    {
        /// <summary>
        /// 加载Json本地数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static List<T> LoadData<T>(string filePath)
        {
            List<T> dataList = new List<T>();
            if (!File.Exists(filePath)) return dataList;
            try
            {
                string txtData = File.ReadAllText(filePath);
                // Null JSON values are skipped, so those members keep their defaults.
                dataList = JsonConvert.DeserializeObject<List<T>>(txtData, new JsonSerializerSettings()
                {
                    NullValueHandling = NullValueHandling.Ignore
                });
                return dataList;
            }
            catch
            {
                // Null tells SaveData the file exists but could not be parsed, unlike the empty
                // list returned for a missing file.
                return null;
            }
        }

        /// <summary>
        /// 保存数据到本地文件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="filePath"></param>
        /// <param name="source"></param>
        /// <param name="comparer"></param>
        /// <param name="isOverride"></param>
        public static void SaveData<T>(string filePath, T source, IEqualityComparer<T> comparer, bool isOverride = false)
        {
            if (source == null) return;
            List<T> list = new List<T>() { source };
            SaveData(filePath, list, comparer, isOverride);
        }

        public static void SaveData<T>(string filePath, List<T> list, IEqualityComparer<T> comparer, bool isOverride = false)
        {
            if (list == null) return;
            string dirPath = Path.GetDirectoryName(filePath);
            // A bare file name gives an empty directory path, so the call returns without writing
            // anything.
            if (string.IsNullOrWhiteSpace(dirPath)) return;
            if (!Directory.Exists(dirPath)) Directory.CreateDirectory(dirPath);
            List<T> resultList;
            if (isOverride && File.Exists(filePath))
            {
                File.Delete(filePath);
                resultList = list;
            }
            else
            {
                resultList = LoadData<T>(filePath);
                // A failed parse of a non-empty file aborts the save rather than replacing its
                // contents with only the new items.
                if (resultList == null && new FileInfo(filePath).Length > 0) throw new InvalidDataException("无法读取已有的数据文件, 未保存.");
                // New items come first in the union, so an item equal to a stored one replaces it.
                // Duplicates within the new list are also collapsed.
                resultList = list.Union(resultList ?? new List<T>(), comparer).ToList();
            }
            // Properties whose value is null are left out of the saved text.
            string txtData = JsonConvert.SerializeObject(resultList, new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore
            });
            // CreateText truncates any existing file, so the whole merged list is written each
            // time.
            StreamWriter sw = File.CreateText(filePath);
            sw.Write(txtData);
            sw.Close();
        }
    }
}
