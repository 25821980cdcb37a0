/*
 * Keeps named byte arrays in a dictionary that is stored as JSON inside a zlib-compressed file. A
 * read-mode instance loads the file in its constructor, and its Save call does nothing. A
 * write-mode instance starts empty, and Save replaces the file with only the items added to it.
 * Every method swaps colons for underscores first, so names are stored and looked up in the same
 * form.
 */
using SelectionStyles;
using Ionic.Zlib;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace TaxBrowser
{
    /// <summary>
    /// 用于数据临时保存
    /// </summary>
    public class GzipPack
    {
        /// <summary>
        /// Item数据集
        /// </summary>
        private Dictionary<string, PackItem> ItemList = new Dictionary<string, PackItem>();
        /// <summary>
        /// 当前要写入或读取的文件地址
        /// </summary>
        private string FilePath { get; set; }
        /// <summary>
        /// 是否读取状态
        /// </summary>
        private bool isRead;
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="filePath">文件地址</param>
        /// <param name="IsRead">是否读取</param>
        public GzipPack(string filePath, bool IsRead = true)
        {
            this.FilePath = filePath;
            isRead = IsRead;
            Init();
        }
        private void Init()
        {
            // Write mode skips loading and keeps the empty dictionary from the field initializer.
            if (isRead == true)
            {
                try
                {
                    ItemList = new Dictionary<string, PackItem>();
                    // OpenOrCreate creates an empty file when none exists rather than throwing on
                    // a missing path.
                    using (FileStream fs = new FileStream(FilePath, FileMode.OpenOrCreate, FileAccess.Read))
                    {
                        using (MemoryStream ms = new MemoryStream())
                        {
                            var buff = new byte[4096];
                            int temp;
                            while ((temp = fs.Read(buff, 0, 4096)) != 0)
                            {
                                ms.Write(buff, 0, temp);
                            }//将文件流写入到该内存流中
                            // Rewinds the buffered copy so decompression starts from the first
                            // byte.
                            ms.Position = 0;

                            using (ZlibStream gzip = new ZlibStream(ms, CompressionMode.Decompress))//解压
                            {
                                using (StreamReader sr = new StreamReader(gzip, Encoding.UTF8))
                                {
                                    // A JSON document that deserializes to null is treated as an
                                    // empty set of items.
                                    ItemList = JsonConvert.DeserializeObject<Dictionary<string, PackItem>>(sr.ReadToEnd()) ?? new Dictionary<string, PackItem>();
                                }
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    // Any read, decompression or JSON failure deletes the file; ItemList still
                    // holds the empty dictionary assigned before the read, so the instance acts as
                    // empty.
                    File.Delete(FilePath);
                }
            }
        }
        /// <summary>
        /// 新增二期制数据
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="Data"></param>
        public void Add(string Name, byte[] Data)
        {
            // The same substitution as in Get and GetCount, so "a:b" and "a_b" refer to the same
            // item.
            Name = Name.Replace(":", "_");//用下划线代替冒号
            // Removing first lets Add overwrite an existing name instead of throwing on a
            // duplicate key.
            if (ItemList.ContainsKey(Name)) ItemList.Remove(Name);
            ItemList.Add(Name, new PackItem()
            {
                Name = Name,
                Data = Data,
                DataCount = Data.Length
            });
        }
        /// <summary>
        /// Name
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public byte[] Get(string Name)
        {
            Name = Name.Replace(":", "_");//用下划线代替冒号
            // A name that is not stored yields an empty array, not null.
            byte[] result = new byte[] { };
            PackItem temp;
            if (ItemList.TryGetValue(Name, out temp))
            {
                result = temp.Data;
            }
            return result;
        }
        /// <summary>
        /// Name
        /// </summary>
        /// <param name="Name">文件名</param>
        /// <returns></returns>
        public long GetCount(string Name)
        {
            Name = Name.Replace(":", "_");//用下划线代替冒号
            long result = 0;
            PackItem temp;
            if (ItemList.TryGetValue(Name, out temp))
            {
                // Returns the length recorded at Add time, or 0 when the name is absent.
                result = temp.DataCount;
            }
            return result;
        }
        /// <summary>
        /// 保存数据
        /// </summary>
        public void Save()
        {
            // Only write mode persists anything.
            if (isRead == false)
            {
                using (FileStream fs = new FileStream(FilePath, FileMode.Create, FileAccess.Write))
                {
                    using (ZlibStream gzip = new ZlibStream(fs, CompressionMode.Compress))//创建一个压缩的流
                    {
                        // StreamWriter writes UTF-8 by default, matching the UTF-8 reader in Init;
                        // disposing it flushes the JSON through the compressor before the file
                        // closes.
                        using (StreamWriter sw = new StreamWriter(gzip))
                        {
                            sw.Write(JsonConvert.SerializeObject(ItemList));
                        }
                    }
                }
            }
        }
    }
}
