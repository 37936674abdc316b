/*
 * Checks whether a path names an image that loads, reads its size, and splits a path into name and
 * extension. IsImage first filters by extension and then proves the file decodes; GetImageSize and
 * its width and height wrappers build on it and fall back to an empty size.
 */
using System;
using System.Drawing;

namespace ImageProcess.Common
{
    public static class ImageJudge
    {
        /// <summary>
        /// 判斷文件是否是圖像
        /// </summary>
        public static bool IsImage(string path)
        {
            // The extension is lower-cased, so ".JPG" passes; any other extension, including
            // ".jpeg", returns false without opening the file.
            string ext = GetExtension(path).ToLower();
            if (ext == ".jpg" || ext == ".gif" || ext == ".png" || ext == ".bmp" || ext == ".tif")
            {
                try
                {
                    using (Bitmap bitmap = new Bitmap(path))  //用文件地址作為圖片的創建的路徑
                    {
                        if (bitmap != null)
                            return true;
                        return false;
                    }

                }
                catch
                {
                    // Any load error, such as a missing or undecodable file, counts as not an
                    // image.
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// 獲取圖片擴展名
        /// </summary>
        public static string GetExtension(string path)
        {
            // Searches the whole path, so a dot in a directory name can be found when the file
            // name has none.
            int index = path.LastIndexOf(@".");
            if (index < 0)
                return string.Empty;
            return path.Substring(index);
        }

        /// <summary>
        /// 獲取圖片完整名稱
        /// </summary>
        public static string GetFileFullName(string path)
        {
            // Only a backslash separates folders; with none, LastIndexOf gives -1 and the whole
            // string is returned.
            return path.Substring(path.LastIndexOf(@"\") + 1);
        }

        /// <summary>
        /// 獲取文件主體名称，不帶扩展名
        /// </summary>
        public static string GetFileMainName(string path)
        {
            // Cuts off the extension, so "a.b.jpg" gives "a.b"; a name with no dot stays whole.
            string name = GetFileFullName(path);
            return name.Substring(0, name.Length - GetExtension(name).Length);
        }

        /// <summary>
        /// 判断文件是否是图片，如果是则返回尺寸。不是图片返回一个空的尺寸对象
        /// </summary>
        public static Size GetImageSize(string path)
        {
            if (IsImage(path))
            {
                using (Bitmap bitmap = new Bitmap(path))
                {
                    return bitmap.Size;
                }
            }
            return new Size(0, 0);
        }

        /// <summary>
        /// 获取图片宽度
        /// </summary>
        public static int GetImageWidth(string path)
        {
            return GetImageSize(path).Width;
        }

        /// <summary>
        /// 获取图片高度；
        /// </summary>
        public static int GetImageHeight(string path)
        {
            return GetImageSize(path).Height;
        }
    }
}
