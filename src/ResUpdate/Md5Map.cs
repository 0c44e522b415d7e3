/*
 * Keeps a serializable table of file entries plus a platform string, and reads and writes it with
 * BinaryFormatter. Each entry holds a name, an MD5 string, a size and a preload flag. Insert,
 * Combine and CopyFrom look entries up by name first and then update or add them, while Reject
 * drops entries that match another table exactly. Parse restricts deserialization through a
 * private binder that accepts only the table's own types. The list stays null until something is
 * inserted or combined; most members treat null like an empty table, but GetAllFiles returns it as
 * is.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.Networking;


namespace ResUpdate {
    [Serializable]
    public class Md5Map {
        /// <summary>
        /// Null until the first Insert or Combine; GetAllFiles hands out this same list, so callers
        /// who change it change the map directly.
        /// </summary>
        private List<Md5Unit> files;

        /// <summary>
        /// 平台
        /// </summary>
        private string m_platform;

        /// <summary>
        /// 获取所有的文件
        /// </summary>
        /// <returns>所有文件</returns>
        public List<Md5Unit> GetAllFiles()
        {
           return files;
        }

        /// <summary>
        /// 添加文件
        /// </summary>
        /// <param name="name">fileName</param>
        /// <param name="md5">md5</param>
        /// <param name="size">size</param>
        public void Insert(string name, string md5, int size, bool needPreLoad)
        {
            // Works as an upsert by name: an existing entry keeps its object and has its md5, size
            // and preload flag overwritten. For example, Insert("a", "x", 5, false) followed by
            // Insert("a", "y", 7, true) leaves one entry holding y, 7, true.
            if (files == null) {
                files = new List<Md5Unit>();
            }
            Md5Unit md5Unit = Find(name);
            if (md5Unit == null) {
                files.Add(Md5Unit.Create(name, md5, size, needPreLoad));
            } else {
                md5Unit.md5 = md5;
                md5Unit.size = size;
                md5Unit.needPreLoad = needPreLoad;
            }
        }

        /// <summary>
        /// 移除文件
        /// </summary>
        /// <param name="name">fileName</param>
        public void Remove(string name)
        {
            // Unknown names are ignored; Find returns the first match, so only one entry is
            // removed if a name appears more than once.
            Md5Unit unit = Find(name);
            if (unit == null) {
                return;
            }
            files.Remove(unit);
        }

        /// <summary>
        /// 解析文件
        /// </summary>
        /// <param name="file"/>
        /// <returns/>
        public static Md5Map Parse(string file)
        {
            // Locks on the path string instance. Read and format errors, including types the
            // binder refuses, are logged and returned as null rather than thrown.
            lock (file)
            {
                try
                {
                    using (FileStream fileStream = File.OpenRead(file))
                    {
                        BinaryFormatter formatter = new BinaryFormatter();
                        formatter.Binder = new Md5MapBinder();
                        return (Md5Map)formatter.Deserialize(fileStream);
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                    return null;
                }
            }
        }
        /// <summary>
        /// 根据 bytes 来解析 md5
        /// </summary>
        public static Md5Map Parse(byte[] bytes)
        {
            try
            {
                using (MemoryStream stream = new MemoryStream(bytes))
                {
                    stream.Seek(0, SeekOrigin.Begin);
                    // Errors from the stream overload are caught here, so a bad buffer is logged
                    // and gives null.
                    return Md5Map.Parse(stream);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                return null;
            }
        }

        /// <summary>
        /// 解析流
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static Md5Map Parse(Stream stream)
        {
            // Unlike the other two overloads, this one lets every exception propagate to the
            // caller.
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new Md5MapBinder();
            return (Md5Map)bf.Deserialize(stream);
        }

        /// <summary>
        /// 组合
        /// </summary>
        /// <param name="other">另一个</param>
        public void Combine(Md5Map other)
        {
            // A null argument throws. A table with no list of its own adopts the other table's
            // list object, so both maps then share that list.
            if (other == null)
                throw new ArgumentNullException();
            if (files == null) {
                files = other.files;
                return;
            }
            if (other.files == null) {
                return;
            }
            // Entries added from other are the same Md5Unit objects, not copies, and an existing
            // entry keeps its own needPreLoad.
            foreach (Md5Unit unit in other.files) {
                Md5Unit find = Find(unit.fileName);
                if (find == null) {
                    // 本身map没有，直接添加
                    files.Add(unit);
                } else {
                    // 本身map有，更改md5和size
                    find.md5 = unit.md5;
                    find.size = unit.size;
                }
            }
        }

        /// <summary>
        /// 剔除
        /// </summary>
        /// <param name="other">另一个对象</param>
        public void Reject(Md5Map other)
        {
            // Removes only entries that equal one in other under Md5Unit.Equals, meaning the same
            // name, md5 and size. For example, a local "a" with md5 x stays when other lists "a"
            // with md5 y.
            if (other == null || other.files == null || other.files.Count == 0) {
                return;
            }
            if (files == null || files.Count == 0) {
                return;
            }
            foreach (Md5Unit unit in other.files) {
                Md5Unit find = Find(unit.fileName);
                if (find == null) {
                    continue;
                }
                if (find.Equals(unit)) {
                    files.Remove(find);
                }
            }
        }

        /// <summary>
        /// 拷贝
        /// </summary>
        /// <param name="other">另一个</param>
        public void CopyFrom(Md5Map other)
        {
            // Adds only names this table lacks and leaves existing entries untouched, unlike
            // Combine, which overwrites md5 and size.
            if (other == null || other.files == null || other.files.Count == 0) {
                return;
            }
            foreach (Md5Unit unit in other.files) {
                Md5Unit find = Find(unit.fileName);
                if (find == null) {
                    // Goes through Insert, so each added entry is a fresh copy, and the list is
                    // created if it is still null.
                    Insert(unit.fileName, unit.md5, unit.size, unit.needPreLoad);
                }
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="fullPath">全路径</param>
        public void Save(string fullPath)
        {
            //将对象序列化成二进制流
            BinaryFormatter bf = new BinaryFormatter();
            // File.Create overwrites an existing file; writing needs no binder, and only Parse
            // applies one when reading back.
            using (FileStream fs = File.Create(fullPath)) {
                bf.Serialize(fs, this);
            }
        }

        /// <summary>
        /// 查找
        /// </summary>
        /// <param name="name">name</param>
        /// <returns>Md5Unit，如果不存在返回 null</returns>
        public Md5Unit Find(string name)
        {
            if (files == null) {
                return null;
            }
            // A linear scan that returns the first entry whose name is exactly equal
            // (case-sensitive), or null.
            return files.Find(elem =>
            {
                return elem.fileName == name;
            });
        }

        public bool IsEmpty()
        {
            return files == null || files.Count == 0;
        }

        /// <summary>
        /// 解析是否是相同的平台
        /// </summary>
        /// <param name="platform"/>
        /// <returns/>
        public bool IsSamePlatform(string platform)
        {
            // A map whose platform was never set matches nothing, not even a null argument.
            return m_platform != null ? m_platform.Equals(platform) : false;
        }
        /// <summary>
        /// 获取平台字符串
        /// </summary>
        public string GetPlatformStr()
        {
            return m_platform;
        }

        /// <summary>
        /// 是否是相同的平台
        /// </summary>
        public bool IsSamePlatform(Md5Map other)
        {
            // False when this platform is unset or other is null; otherwise ordinary string
            // equality.
            return m_platform != null && other != null ? m_platform.Equals(other.m_platform) : false;
        }

        public void SetPlatform(string platform)
        {
            m_platform = platform;
        }

        /// <summary>
        /// 只允许反序列化 md5 表自身的类型
        /// </summary>
        private sealed class Md5MapBinder : SerializationBinder
        {
            /// <summary>
            /// Any type name outside the table's own types makes deserialization throw, so a file
            /// that carries other objects cannot be read into a table.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(Md5Map).FullName) {
                    return typeof(Md5Map);
                }
                if (typeName == typeof(Md5Unit).FullName) {
                    return typeof(Md5Unit);
                }
                if (typeName == typeof(Md5Unit[]).FullName) {
                    return typeof(Md5Unit[]);
                }
                // The serialized name of List<Md5Unit> puts the element's assembly-qualified name
                // after this prefix, so only the part up to the first comma is compared.
                if (typeName != null && typeName.StartsWith("System.Collections.Generic.List`1[[" + typeof(Md5Unit).FullName + ",")) {
                    return typeof(List<Md5Unit>);
                }
                throw new SerializationException("Unexpected type: " + typeName);
            }
        }
    }

    [Serializable]
    public class Md5Unit : IEquatable<Md5Unit> {
        /// <summary>
        /// 文件名
        /// </summary>
        public string fileName;

        /// <summary>
        /// md5
        /// </summary>
        public string md5;

        /// <summary>
        /// Size
        /// </summary>
        public int size;

        /// <summary>
        /// 是否需要加载进来
        /// </summary>
        public bool needPreLoad;


        public static Md5Unit Create(string _fileName, string _md5, int _size, bool _needPreLoad) {
            Md5Unit md5Unit = new Md5Unit();
            md5Unit.fileName = _fileName;
            md5Unit.md5 = _md5;
            md5Unit.size = _size;
            md5Unit.needPreLoad = _needPreLoad;
            return md5Unit;
        }

        /// <summary>
        /// 两者是否一样
        /// </summary>
        /// <param name="other">md5Unit</param>
        /// <returns>两者是否一样</returns>
        public bool Equals(Md5Unit other)
        {
            if (other == null) {
                return false;
            }
            // needPreLoad is not compared, so two rows that differ only in that flag count as
            // equal for Reject and for List.Remove.
            return fileName == other.fileName && md5 == other.md5 && size == other.size;
        }

        public override string ToString()
        {
            return string.Format("<fileName:{0}, md5:{1}, size:{2}>", fileName, md5, size);
        }
    }
}
