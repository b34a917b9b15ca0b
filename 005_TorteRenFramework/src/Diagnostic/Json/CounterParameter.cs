using System.Text.Json.Serialization;
using Landalia.Reactive.LinqStatistics;

namespace TorteRen.Framework.Diagnostic.Json
{
    /// <summary>
    /// 一个变量的解析参数类
    /// </summary>  
    public class CounterParameter : PersistParameter
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name">变量名称</param>
        /// <param name="sourceName">变量数据源</param>
        /// <param name="enabled">是否开启采集</param>
        public CounterParameter(string name, string sourceName, bool enabled)
        {
            // Name and source name are required here but left out of JSON, so the owner must set
            // them again after loading.
            Name = name ?? throw new System.ArgumentNullException(nameof(name));
            SourceName = sourceName ?? throw new System.ArgumentNullException(nameof(sourceName));
            Enabled = enabled;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public CounterParameter() { }

        #region Public Properties
        /// <summary>
        /// 直方图Bin数量
        /// </summary>
        public byte BinCount { get; set; }

        /// <summary>
        /// 是否开启采集
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// 直方图范围
        /// </summary>
        public Range<double> HistogramRange { get; set; }

        /// <summary>
        /// 变量名称
        /// </summary>
        [JsonIgnore]
        public string Name { get; set; }

        /// <summary>
        /// 变量数据源
        /// </summary>
        [JsonIgnore]
        public string SourceName { get; set; }

        /// <summary>
        /// 采集窗口
        /// </summary>
        public double WindowSize { get; set; }
        #endregion
    }
}
