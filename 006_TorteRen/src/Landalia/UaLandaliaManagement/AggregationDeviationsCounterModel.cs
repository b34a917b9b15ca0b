/*
 * Defines a diagnostics counter node that adds histogram settings, a deviation value and one
 * callable method to the base counter. Constructors copy these settings from an optional template.
 * GetMethodDispatcher routes every method call to DispatchMethod. DispatchMethod picks a handler:
 * the assigned AggregationDeviationsCounterMethods if there is one, otherwise the model itself if
 * it implements the interface. It then runs Reset only for the one matching method declaration.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using TorteRen.Core.Time;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace Landalia.UaLandaliaManagement
{
    [UaTypeDefinition(NodeId = 1053, NamespaceUri = "http://landalia.com/UA/Management/")]
    public class AggregationDeviationsCounterModel : DiagnosticsCounterModel, IMethodDispatcher
    {
        public AggregationDeviationsCounterModel() : this((AggregationDeviationsCounterModel)null)
        {
        }

        public AggregationDeviationsCounterModel(AggregationDeviationsCounterModel template)
            : base(template)
        {
            if (template != null)
            {
                HistogramBinNumber = template.HistogramBinNumber;
                // The range is cloned so the new node does not share a mutable Range with its
                // template; if Clone returns something other than a Range, the result is null.
                HistogramRange = template.HistogramRange == null
                    ? null
                    : template.HistogramRange.Clone() as Range;
                // Each constructor assigns a new DeviationVariableModel, so Value is never left
                // unset after construction.
                Value = new DeviationVariableModel(template.Value);
            }
            else
            {
                Value = new DeviationVariableModel();
            }
        }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public byte HistogramBinNumber { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public Range HistogramRange { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public DeviationVariableModel Value { get; set; }

        public virtual CallMethodEventHandler GetMethodDispatcher(RequestContext context, NodeId objectId, NodeId methodId)
        {
            // Returns the same handler whatever object or method is asked for; the method id is
            // checked later, in DispatchMethod.
            return DispatchMethod;
        }

        public virtual StatusCode DispatchMethod(
            RequestContext context,
            MethodHandle methodHandle,
            IList<Variant> inputArguments,
            List<StatusCode> inputArgumentResults,
            List<Variant> outputArguments)
        {
            // An explicitly assigned handler takes priority over the model itself implementing the
            // interface.
            var methods = AggregationDeviationsCounterMethods ?? this as IAggregationDeviationsCounterMethods;
            if (methods == null)
            {
                // With no handler from either source, every call on this node is refused with this
                // status.
                return StatusCodes.BadUserAccessDenied;
            }

            // The expected id is converted on each call because its namespace index comes from
            // this request's namespace table.
            if (methodHandle.MethodDeclarationId.Equals(
                new ExpandedNodeId(15604, "http://landalia.com/UA/Management/").ToNodeId(context.NamespaceUris)))
            {
                var status = methods.Reset(context, this);
                status.IsGood();

                return status;
            }

            // Any method id other than the single recognised one ends here.
            return StatusCodes.BadMethodInvalid;
        }

        public IAggregationDeviationsCounterMethods AggregationDeviationsCounterMethods { get; set; }

        /// <summary>
        /// The clock goes to the base constructor, which throws ArgumentNullException on null.
        /// </summary>
        protected AggregationDeviationsCounterModel([NotNull] IClock clock)
            : base(clock)
        {
            Value = new DeviationVariableModel();
        }
    }
}
