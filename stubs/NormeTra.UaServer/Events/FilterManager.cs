// Stand-in for the OPC UA server SDK (NormeTra.UaServer): event field handles, event filter validation and where-clause evaluation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    /// <summary>
    /// Hands out field handles numbered from 1 in the order paths are first seen, and counts how
    /// many event filters select each path. It checks filters and evaluates a where clause
    /// recursively from element 0, where an element operand points to another element by index.
    /// </summary>
    public class FilterManager
    {
        private readonly Dictionary<string, int> m_handles = new Dictionary<string, int>();
        private readonly List<string> m_paths = new List<string>();
        private readonly Dictionary<string, int> m_subscribed = new Dictionary<string, int>();

        public FilterManager(ServerManager server)
        {
            Server = server;
        }

        public ServerManager Server { get; private set; }
        public NamespaceTable NamespaceUris => Server?.NamespaceUris;

        /// A stable handle (never 0) for the field path; the same path always gives the same handle.
        public int CreateFieldHandle(string browsePath)
        {
            lock (m_handles)
            {
                int handle;
                if (!m_handles.TryGetValue(browsePath ?? String.Empty, out handle))
                {
                    handle = m_paths.Count + 1;
                    m_paths.Add(browsePath ?? String.Empty);
                    m_handles[browsePath ?? String.Empty] = handle;
                }
                return handle;
            }
        }

        internal string GetFieldPath(int fieldHandle)
        {
            lock (m_handles)
            {
                return fieldHandle > 0 && fieldHandle <= m_paths.Count ? m_paths[fieldHandle - 1] : null;
            }
        }

        /// True when an active event filter selects the field.
        public bool IsSubscribed(int fieldHandle)
        {
            string path = GetFieldPath(fieldHandle);
            lock (m_subscribed)
            {
                return path != null && m_subscribed.TryGetValue(path, out int count) && count > 0;
            }
        }

        /// Counts the fields the filter selects as subscribed (add) or releases them.
        public void UpdateReferenceCount(EventFilter filter, bool add)
        {
            if (filter?.SelectClauses == null)
            {
                return;
            }

            lock (m_subscribed)
            {
                foreach (SimpleAttributeOperand clause in filter.SelectClauses)
                {
                    string path = AbsoluteName.ToString(clause.BrowsePath);
                    m_subscribed.TryGetValue(path, out int count);
                    m_subscribed[path] = Math.Max(0, count + (add ? 1 : -1));
                }
            }
        }

        /// Checks the select and where clauses; the result holds one status per select clause.
        public StatusCode ValidateFilter(RequestContext context, EventFilter filter, out EventFilterResult result)
        {
            result = new EventFilterResult();
            if (filter == null)
            {
                return StatusCodes.BadEventFilterInvalid;
            }

            bool bad = false;
            foreach (SimpleAttributeOperand clause in filter.SelectClauses)
            {
                StatusCode status = StatusCodes.Good;
                if (clause == null || !Attributes.IsValid(clause.AttributeId))
                {
                    status = StatusCodes.BadAttributeIdInvalid;
                }
                else if ((clause.BrowsePath == null || clause.BrowsePath.Count == 0) && clause.AttributeId != Attributes.NodeId)
                {
                    status = StatusCodes.BadBrowseNameInvalid;
                }

                bad |= StatusCode.IsBad(status);
                result.SelectClauseResults.Add(status);
            }

            if (filter.WhereClause != null)
            {
                foreach (ContentFilterElement element in filter.WhereClause.Elements)
                {
                    if ((int)element.FilterOperator < 0 || (int)element.FilterOperator > 17)
                    {
                        return ServerStatusCodes.BadContentFilterInvalid;
                    }
                }
            }

            return bad ? StatusCodes.BadEventFilterInvalid : StatusCodes.Good;
        }

        /// Evaluates the where clause against the event (an empty clause lets every event pass).
        public static bool Evaluate(RequestContext context, ContentFilter filter, GenericEvent e)
        {
            if (filter == null || filter.Elements == null || filter.Elements.Count == 0)
            {
                return true;
            }

            return ToBoolean(EvaluateElement(context, filter, 0, e));
        }

        private static object EvaluateElement(RequestContext context, ContentFilter filter, int index, GenericEvent e)
        {
            if (index < 0 || index >= filter.Elements.Count)
            {
                return null;
            }

            ContentFilterElement element = filter.Elements[index];
            List<object> operands = element.FilterOperands.Select(o => o?.Body).ToList();
            Func<int, object> value = ii => ii < operands.Count ? GetOperandValue(context, filter, operands[ii], e) : null;

            switch ((int)element.FilterOperator)
            {
                case 0: return Compare(value(0), value(1)) == 0;
                case 1: return value(0) == null;
                case 2: return Compare(value(0), value(1)) > 0;
                case 3: return Compare(value(0), value(1)) < 0;
                case 4: return Compare(value(0), value(1)) >= 0;
                case 5: return Compare(value(0), value(1)) <= 0;
                case 6: return Like(value(0) as string, value(1) as string);
                case 7: return !ToBoolean(value(0));
                case 8: return Compare(value(0), value(1)) >= 0 && Compare(value(0), value(2)) <= 0;
                case 9: return Enumerable.Range(1, Math.Max(0, operands.Count - 1)).Any(ii => Compare(value(0), value(ii)) == 0);
                case 10: return ToBoolean(value(0)) && ToBoolean(value(1));
                case 11: return ToBoolean(value(0)) || ToBoolean(value(1));
                case 14:
                {
                    NodeId typeId = value(0) as NodeId;
                    NodeId eventType = e.EventType;
                    return typeId != null && eventType != null && (typeId == eventType || (context?.Server?.TypeManager?.IsTypeOf(eventType, typeId) ?? false));
                }
                case 16: return ToInt64(value(0)) & ToInt64(value(1));
                case 17: return ToInt64(value(0)) | ToInt64(value(1));
                default: return false;
            }
        }

        private static object GetOperandValue(RequestContext context, ContentFilter filter, object operand, GenericEvent e)
        {
            switch (operand)
            {
                case LiteralOperand literal:
                    return literal.Value.Value;
                case SimpleAttributeOperand attribute:
                    return e.Get(attribute).Value;
                case ElementOperand element:
                    return EvaluateElement(context, filter, (int)element.Index, e);
                default:
                    return null;
            }
        }

        private static int Compare(object left, object right)
        {
            if (left == null || right == null)
            {
                return left == right ? 0 : -2;
            }

            if (TypeUtils.IsEqual(left, right))
            {
                return 0;
            }

            try
            {
                if (left is IConvertible && right is IConvertible && !(left is string) && !(right is string))
                {
                    return Convert.ToDouble(left).CompareTo(Convert.ToDouble(right));
                }

                return String.Compare(Convert.ToString(left), Convert.ToString(right), StringComparison.Ordinal);
            }
            catch (Exception)
            {
                return -2;
            }
        }

        private static bool Like(string text, string pattern)
        {
            if (text == null || pattern == null)
            {
                return false;
            }

            // Only % and _ become wildcards in this stub; the OPC UA Like operator also defines a
            // backslash escape and bracketed character lists, which stay literal here.
            string regex = "^" + System.Text.RegularExpressions.Regex.Escape(pattern).Replace("%", ".*").Replace("_", ".") + "$";
            return System.Text.RegularExpressions.Regex.IsMatch(text, regex);
        }

        private static bool ToBoolean(object value)
        {
            return value is bool flag && flag;
        }

        private static long ToInt64(object value)
        {
            try
            {
                return Convert.ToInt64(value);
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
