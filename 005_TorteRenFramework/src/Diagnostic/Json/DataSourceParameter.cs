using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace TorteRen.Framework.Diagnostic.Json
{
    /// <summary>
    /// 数据源解析的参数类
    /// </summary>  
    public class DataSourceParameter : PersistParameter
    {
        #region Public Properties
        /// <summary>
        /// 构造函数
        /// </summary>
        public DataSourceParameter() => Counter = new Dictionary<string, CounterParameter>();

        /// <summary>
        /// 数据源变量解析列表
        /// </summary>
        public IDictionary<string, CounterParameter> Counter { get; }

        /// <summary>
        /// 是否开启采集
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [JsonIgnore]
        public string Name { get; set; }
        #endregion
    }
}
