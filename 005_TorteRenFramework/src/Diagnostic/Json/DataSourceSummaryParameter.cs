/*
 * Holds the root of a persisted diagnostic configuration: a global enable flag, a version number
 * and string-keyed per-source settings, each with its own counter settings. The constructor starts
 * the dictionary empty rather than null.
 */
using System.Collections.Generic;

namespace TorteRen.Framework.Diagnostic.Json
{
    public class DataSourceSummaryParameter : PersistParameter
    {
        #region Public Properties
        /// <summary>
        /// 数据源诊断参数列表
        /// </summary>
        public IDictionary<string, DataSourceParameter> DataSources { get; set; }

        /// <summary>
        /// 是否开启统计
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// 序列化类版本
        /// </summary>
        public int Version { get; set; }
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public DataSourceSummaryParameter() => DataSources = new Dictionary<string, DataSourceParameter>();
    }
}
