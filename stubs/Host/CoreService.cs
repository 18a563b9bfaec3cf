// Stand-in for JALLATIX.EIVS.CoreService of the client shell: log, language strings, exceptions and enum data sources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using JALLATIX.EIVS.CoreService.Extensions;
using JALLATIX.EIVS.CoreService.Services;

namespace JALLATIX.EIVS.CoreService
{
    /// <summary>
    /// 日志服务：写到控制台
    /// </summary>
    public static class LogService
    {
        public static void Debug(string message)
        {
            Write("DEBUG", message);
        }

        public static void Info(string message)
        {
            Write("INFO", message);
        }

        public static void WarnFormatted(string format, params object[] args)
        {
            Write("WARN", string.Format(format, args));
        }

        public static void Error(string message)
        {
            Write("ERROR", message);
        }

        public static void Error(Exception ex)
        {
            Write("ERROR", ex.ToString());
        }

        public static void Error(string message, Exception ex)
        {
            Write("ERROR", message + ex);
        }

        private static void Write(string level, string message)
        {
            Console.WriteLine("{0:HH:mm:ss.fff} {1} {2}", DateTime.Now, level, message);
        }
    }
}

namespace JALLATIX.EIVS.CoreService.Exceptions
{
    /// <summary>
    /// 平台返回错误时的异常
    /// </summary>
    public class IVSException : Exception
    {
    }
}

namespace JALLATIX.EIVS.CoreService.Services
{
    /// <summary>
    /// 语言资源服务
    /// </summary>
    public static class ResourcesService
    {
        internal static readonly Dictionary<string, string> Strings = new Dictionary<string, string>();

        /// <summary>
        /// 加载插件的语言文件（Languages\名称.xml）到字符串表，并合并到运行中的WPF应用资源
        /// </summary>
        public static void MergeLanguageByAddInNames(string addInNames, bool isReload)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages", addInNames + ".xml");
            foreach (XElement item in XDocument.Load(path).Root.Elements())
            {
                Strings[item.Name.LocalName] = item.Value;
                if (null != Application.Current)
                {
                    Application.Current.Resources[item.Name.LocalName] = item.Value;
                }
            }
        }
    }
}

namespace JALLATIX.EIVS.CoreService.Extensions
{
    public static class ResourceExtensions
    {
        /// <summary>
        /// 查找语言字符串，找不到时返回键
        /// </summary>
        public static string FindResource(this string key)
        {
            string text;
            return ResourcesService.Strings.TryGetValue(key, out text) ? text : key;
        }

        /// <summary>
        /// 查找枚举值的语言字符串，依次尝试该值的每个名称
        /// </summary>
        public static string FindResource(this Enum value, bool withTypeName)
        {
            Type type = value.GetType();
            string prefix = withTypeName ? type.Name + "." : string.Empty;
            foreach (string name in Enum.GetNames(type).Where(n => Enum.Parse(type, n).Equals(value)))
            {
                if (ResourcesService.Strings.ContainsKey(prefix + name))
                {
                    return ResourcesService.Strings[prefix + name];
                }
            }

            return prefix + value;
        }
    }
}

namespace JALLATIX.EIVS.CoreService.Utils
{
    /// <summary>
    /// 枚举数据源：值和显示文本，供下拉框使用
    /// </summary>
    public class EnumDataSource<T> : List<KeyValuePair<T, string>>
    {
        public EnumDataSource(IEnumerable<T> values, bool withTypeName)
        {
            AddRange(values.Select(v => new KeyValuePair<T, string>(v, ((Enum)(object)v).FindResource(withTypeName))));
        }
    }
}
