/*
 * Keeps a static list of download task records that is read lazily from a JSON file at
 * PublicConfig.DownInfoPath and rewritten to that file whenever a task is added, replaced or
 * removed. Reading DownListInfoList loads the file while the list is empty. Set and Del do nothing
 * unless Start is true. They match tasks by the JSON text of Pinfo and save while holding objLock.
 * File and parse errors are swallowed.
 */
using Mode;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Common
{
    /// <summary>
    /// 当前下载任务运行的列表
    /// </summary>
    public static class DownListInfo
    {
        /// <summary>
        /// 启动下载程序标志
        /// </summary>
        public static bool Start = false;
        /// <summary>
        /// 当前下载任务运行的列表
        /// </summary>
        private static List<JJDownInfo> _DownListInfoList = new List<JJDownInfo>();
        /// <summary>
        /// 当前下载任务运行的列表
        /// </summary>
        public static List<JJDownInfo> DownListInfoList
        {
            get
            {
                // The file is re-read on every access while the list holds no tasks, including
                // after the last task has been removed.
                if (_DownListInfoList.Count <= 0)
                {
                    load();
                }
                return _DownListInfoList;
            }
        }

        /// <summary>
        /// 从文件加载下载列表
        /// </summary>
        private static void load()
        {
            try
            {
                //判断文件是否存在
                if (File.Exists(PublicConfig.DownInfoPath) == true)
                {
                    //执行加载
                    _DownListInfoList = JsonToDictionary.JsonToObject<List<JJDownInfo>>(File.ReadAllText(PublicConfig.DownInfoPath, Encoding.UTF8));//则赋值
                    // A null parse result is replaced so the getter does not hand out null.
                    if (_DownListInfoList == null)
                    {
                        _DownListInfoList = new List<JJDownInfo>();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 添加一个任务
        /// </summary>
        public static void Set(JJDownInfo Info)
        {
            // Changes are ignored until Start is set, so nothing is written to the file before
            // then.
            if (Start == false)
            {
                return;
            }
            lock (objLock)
            {
                // Tasks are identified by comparing the serialized JSON of Pinfo, so two different
                // objects with equal field values count as the same task. A match is overwritten
                // rather than added again.
                int i = _DownListInfoList.FindIndex(o => JsonToDictionary.ObjectToJson(o.Pinfo) == JsonToDictionary.ObjectToJson(Info.Pinfo));
                if (i < 0)
                {
                    _DownListInfoList.Add(Info);
                }
                else
                {
                    _DownListInfoList[i] = Info;
                }
                // Saved under the lock, as in Del, so no other thread changes the list meanwhile.
                Save();
            }
        }
        /// <summary>
        /// 删除一个任务
        /// </summary>
        public static void Del(JJDownInfo Info)
        {
            if (Start == false)
            {
                return;
            }
            lock (objLock)
            {
                try
                {
                    int i = _DownListInfoList.FindIndex(o => JsonToDictionary.ObjectToJson(o.Pinfo) == JsonToDictionary.ObjectToJson(Info.Pinfo));

                    if (i >= 0)
                    {
                        _DownListInfoList.RemoveAt(i);
                        // The file is written only when a task was actually removed.
                        Save();
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        private static void Save()
        {
            try
            {
                // The whole list is serialized and the file is overwritten on each change.
                string str = JsonToDictionary.ObjectToJson(_DownListInfoList);//将列表转化为json格式数据
                File.WriteAllText(PublicConfig.DownInfoPath, str, Encoding.UTF8);//进行保存
            }
            catch
            {
            }
        }
        /// <summary>
        /// 并发标志
        /// </summary>
        private static readonly object objLock = new object();
    }
}
