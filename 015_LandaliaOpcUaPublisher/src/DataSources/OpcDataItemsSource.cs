/*
 * Turns OPC UA subscription data changes into a stream of data set samples for one published data
 * set. ToObservable decodes extension objects and maps enum integers to field names in
 * OnOpcUaSubscriptionOnDataChanged, splits each batch per data set, then folds each list into
 * valueCash through Update. The cache lives on the instance and carries over between emissions, so
 * each sample holds the latest value of every field seen so far plus the keys changed in that
 * batch. GetMonitoredItems stores each variable's enum type in UserData, and the enum translation
 * reads it back from there.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using TorteRen.Core.Trace;
using Landalia.OpcUaPublisher.Core.Configuration;
using Landalia.OpcUaPublisher.Core.DataSetMessage;
using Landalia.OpcUaPublisher.Core.PublishedDataSet;
using Landalia.OpcUaPublisher.Wrapper;
using Landalia.Reactive.Logger;
using NormeTra.UaBase;
using NormeTra.UaClient;

namespace Landalia.OpcUaPublisher.DataSources
{

    public sealed class OpcDataItemsSource : OpcDataSource<PublishedDataItemsDefinition>
    {

        #region Properties
        private DataSetSample CurrentDataSet { get; set; }
        /// <summary>
        /// Latest DataValue per published field, keyed by FieldName rather than NodeId; entries are
        /// overwritten but never removed until Dispose.
        /// </summary>
        private readonly IDictionary<string, DataValue> valueCash = new Dictionary<string, DataValue>();
        private IDictionary<NodeId, PublishedVariableDefinition> PublishedData => DataSetDefinition.PublishedData;
        #endregion

        /// <summary>
        /// Precondition: the source must be initialized, or CheckInitialized runs first and stops
        /// the call.
        /// </summary>
        public override IObservable<DataSetSample> ToObservable(IScheduler scheduler, IRxLogger logger)
        {
            CheckInitialized();

            // Scan is seeded with this, and Update returns this, so every step mutates the same
            // instance. Publish().RefCount() lets all subscribers share one underlying pipeline,
            // so Update runs once per batch however many observers there are.
            return PubSubOperators.SplitToSingleDataSets(
                    PubSubOperators.ToDataChangedObservable(OpcSubscription, scheduler)
                        .Select(OnOpcUaSubscriptionOnDataChanged),
                    MonitoredItems)
                .SelectMany(l => l)
                .Scan(this, (accumulator, changes) => accumulator.Update(changes))
                .Select(d => d.CurrentDataSet)
                .Publish()
                .RefCount();
        }

        /// <summary>
        /// The cache is cleared only on explicit disposal; the base class then releases its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                valueCash.Clear();
            }

            base.Dispose(disposing);
        }

        protected override IList<MonitoredItem> GetMonitoredItems()
        {
            CheckInitialized();

            // Zip pairs enum types with variables by position, so the types must come back in the
            // same order as PublishedData.Values; the shorter sequence ends the pairing.
            return Session.ReadEnumDefinitionDataTypes(DataSetDefinition.PublishedData.Values)
                .Zip(DataSetDefinition.PublishedData.Values, (typeValue, variable) =>
                {

                        // UserData carries the value read for this variable's enum type, which
                        // OnOpcUaSubscriptionOnDataChanged later tests for EnumDefinitionDataType.
                        var item = new DataMonitoredItem(variable.NodeId, variable.AttrId)
                        {
                            UserData = typeValue,
                            // enable the publishing state of the monitored item
                            MonitoringMode = MonitoringMode.Reporting,
                            QueueSize = GetQueueSize(variable, PublishingInterval),
                            SamplingInterval = variable.SamplingInterval
                        };

                    return item;
                })
                .Cast<MonitoredItem>()
                .ToList();
        }

        /// <summary>
        /// Sizes the server queue to hold one publishing interval of samples plus one. Example:
        /// sampling 100 ms, publishing 1000 ms gives ceil(1000/100)+1 = 11; a sampling interval
        /// under 10 ms is treated as 10, so 0 ms with 500 ms publishing gives 51.
        /// </summary>
        private static uint GetQueueSize(PublishedVariableDefinition variable, TimeSpan publishingInterval)
        {
            double samplingRate = Math.Max(variable.SamplingInterval, 10d);
            uint publishingInQueueCount = (uint)(Math.Ceiling(publishingInterval.TotalMilliseconds / samplingRate) + 1);
            return publishingInQueueCount;
        }

        /// <summary>
        /// Rewrites the values in place on the same DataChange objects and returns the same list,
        /// so the later stages see the decoded values.
        /// </summary>
        private IList<DataChange> OnOpcUaSubscriptionOnDataChanged(IList<DataChange> dataChanges)
        {
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow("changed Values: " + string.Join(";", dataChanges.Select(d => d.Value.Value)) + " NodeIds: " +
                                                                     string.Join(";", dataChanges.Select(d => d.MonitoredItem.NodeId)));

            foreach (var dataChange in dataChanges)
            {
                var valueObj = dataChange.Value.Value;
                switch (valueObj)
                {
                    // A binary-encoded body is decoded through the session's type manager; if
                    // decoding throws, the raw ExtensionObject stays as the value and only an
                    // error is logged.
                    case ExtensionObject eo when eo.Body is byte[]:
                        try
                        {
                            dataChange.Value.Value = Session.TypeManager.ParseValue(eo);
                        }
                        catch (Exception e)
                        {
                            LandaliaLoggerTemplate<TraceModule.ModuleInfo>
                                .Error(e, $"Parse failed for {dataChange.MonitoredItem.NodeId} ");
                        }

                        break;
                    // An empty array is left untouched; if any element fails to decode, the
                    // assignment never happens and the original array is kept.
                    case ExtensionObject[] eos :
                        try
                        {
                            if (eos.Length > 0)
                            {
                                // The projection is materialized here, so ParseValue runs once
                                // inside this try block and a decode error is caught here.
                                dataChange.Value.Value = eos.Select(ParseValue).ToList();
                            }
                        }
                        catch (Exception e)
                        {
                            LandaliaLoggerTemplate<TraceModule.ModuleInfo>
                                .Error(e, $"Parse failed for {dataChange.MonitoredItem.NodeId} ");
                        }

                        break;
                    default:
                        {
                            // Values from items whose UserData is not an enum definition pass
                            // through unchanged.
                            switch (dataChange.MonitoredItem.UserData)
                            {
                                case EnumDefinitionDataType dataTypeDefinitionDataType:
                                    // Translate current int value to the enum text
                                    switch (dataChange.Value.Value)
                                    {
                                        // An integer with no matching enum field keeps its numeric
                                        // value.
                                        case int i:
                                            var enumData = dataTypeDefinitionDataType.Fields.Find(field => field.Value == i);
                                            if (enumData != null)
                                            {
                                                dataChange.Value.Value = enumData.Name;
                                            }

                                            break;
                                        // Each element is mapped on its own; an element with no
                                        // matching field becomes an empty string, so the list
                                        // keeps the array's length and order.
                                        case int[] intData:
                                            var enumDataList = intData
                                                .Select(item => dataTypeDefinitionDataType.Fields.Find(field => field.Value == item))
                                                .Select(enumField => enumField != null ? enumField.Name : "").ToList();
                                            dataChange.Value.Value = enumDataList;
                                            break;
                                    }


                                    // Arrays delivered as Variant[] are translated separately:
                                    // unmatched integers become their decimal text and
                                    // non-integers their ToString text.
                                    if (dataChange.Value.Value is Variant[] variantDataArr)
                                    {
                                        var data = new List<string>();

                                        foreach (var variantData in variantDataArr)
                                        {
                                            if (variantData.Value is int intValue)
                                            {
                                                var enumData = dataTypeDefinitionDataType.Fields.Find(field => field.Value == intValue);
                                                data.Add(enumData != null ? enumData.Name : intValue.ToString());
                                            }
                                            else
                                            {
                                                data.Add(variantData.Value.ToString());
                                            }
                                        }

                                        dataChange.Value.Value = data;
                                    }

                                    break;
                            }
                        }
                        break;
                }
            }

            return dataChanges;
        }

        /// <summary>
        /// Returns null when the body is neither a byte array nor already an IEncodeable.
        /// </summary>
        private IEncodeable ParseValue(ExtensionObject extObj)
        {
            if (extObj.Body is byte[])
            {
                var v = Session.TypeManager.ParseValue(extObj);
                return v;
            }

            return extObj.Body as IEncodeable;
        }

        /// <summary>
        /// Changes for nodes that are not in the published definition are dropped. ToDictionary
        /// throws if two kept changes share a field name, for example two changes for the same node
        /// in one batch.
        /// </summary>
        private static IDictionary<string, DataValue> GetData(IEnumerable<DataChange> data, IDictionary<NodeId, PublishedVariableDefinition> publishedData)
        {
            return data
                .Where(change => publishedData != null && publishedData.ContainsKey(change.MonitoredItem.NodeId))
                .ToDictionary(change => publishedData[change.MonitoredItem.NodeId].FieldName, change => change.Value);
        }

        /// <summary>
        /// Called once per batch by the Scan in ToObservable. dataKeyList records only the fields
        /// changed in this batch, while the sample's dictionary covers every field cached so far.
        /// </summary>
        private OpcDataItemsSource Update(IEnumerable<DataChange> changes)
        {
            List<string> dataKeyList = new List<string>();

            var updatedData = GetData(changes, PublishedData);

            foreach (var updated in updatedData)
            {
                valueCash[updated.Key] = updated.Value;
                dataKeyList.Add(updated.Key);
            }

            CurrentDataSet = new VariableDataSetSample(DataSetDefinition, new ReadOnlyDictionary<string, DataValue>(valueCash), dataKeyList);
            return this;
        }
    }
}
