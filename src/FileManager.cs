/*
 * Keeps small text files under Unity's persistent data folder: WriteFile replaces a file's whole
 * content with UTF-8 text, ReadFile returns that text and DeleteFile removes the file. Each method
 * builds its path from that folder plus the given name. Failures are logged rather than thrown, so
 * callers learn of them only through the return value or not at all.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace ShopOL
{

    /// <summary>
    /// File文件管理器
    /// </summary>
    public class FileManager
    {
        /// <summary>
        /// 写文件
        /// </summary>
        public static bool WriteFile(string FileName, string Text)
        {
            try
            {
                string path = Application.persistentDataPath + "//" + FileName;
                // File.Create makes the file or truncates an existing one, so each call overwrites
                // rather than appends.
                using (FileStream fs = File.Create(path))
                {
                    using (StreamWriter sw = new StreamWriter(fs, Encoding.UTF8))//Encoding.UTF8
                    {
                        sw.Write(Text);
                        sw.Flush();
                    }
                }

            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                return false;
            }

            return true;
        }
        /// <summary>
        /// 读取文件
        /// </summary>
        public static string ReadFile(string FileName)
        {
            string path = Application.persistentDataPath + "//" + FileName;
            
            // A missing file and a failed read both give an empty string, the same result as an
            // empty file, so callers cannot tell these cases apart.
            if (!File.Exists(path))
            {
               
                return string.Empty;
            }

            string text = string.Empty;
            try
            {
                using (FileStream fs = File.Open(path, FileMode.Open, FileAccess.Read))
                {
                    using (StreamReader sr = new StreamReader(fs, Encoding.UTF8))
                    {
                        text = sr.ReadToEnd();
                    }
                }

            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                return string.Empty;
            }
            return text;
        }
        /// <summary>
        /// 删除文件
        /// </summary>
        public static void DeleteFile(string FileName)
        {
            string path = Application.persistentDataPath + "/" + FileName;
            // Deleting a name that does not exist does nothing and logs nothing.
            if (!File.Exists(path))
            {
                return;
            }

            try
            {
                File.Delete(path);
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }

        }
    }
}
