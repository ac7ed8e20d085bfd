/*
 * Fetches a video's comment XML from the bilibili comment server, saves it to disk, and then runs
 * an external converter on the saved file to make an ASS subtitle. DownloadXmlFile calls GetAss
 * only after the write succeeds.
 */
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Common
{
    public static class Helper
    {
        /// <summary>
        /// 获取XML，保存到saveFilePath并生成ass字幕
        /// </summary>
        /// <param name="saveFilePath">保存路径</param>
        /// <param name="cid">普通Cid As int</param>
        /// <returns>是否下载成功</returns>
        public static bool DownloadXmlFile(string saveFilePath, int cid)
        {
            // Any exception from the request or the write returns false. GetAss catches its own
            // errors, so a failed conversion still returns true.
            try
            {
                string xml;
                string url = string.Format("{0}://comment.bilibili.com/{1}.xml", PublicConfig.HttpProt, cid);

                xml = NewC.GET_HTTP(url, "", false);
                File.WriteAllText(saveFilePath, xml, Encoding.UTF8);

                GetAss(saveFilePath);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 根据弹幕xml转换为ass字幕
        /// </summary>
        /// <param name="XmlPath">xml文件</param>
        public static void GetAss(string XmlPath)
        {
            try
            {
                //为xml文件生成ass字幕文件
                System.Diagnostics.Process Pcs = new System.Diagnostics.Process();
                Pcs.StartInfo.FileName = PublicConfig.Danmu2AssFilePath;
                // Quoting the path keeps a path with spaces as one argument.
                Pcs.StartInfo.Arguments = "\"" + XmlPath + "\"";
                Pcs.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;

                //开始执行操作
                Pcs.Start();
                // Waits for the converter to exit, so the subtitle is finished before the caller
                // continues.
                Pcs.WaitForExit();
                Pcs.Dispose();
            }
            catch
            {
            }
        }
    }
}
