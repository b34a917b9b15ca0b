// Stand-in for the OPC UA SDK (NormeTra.UaBase): the server side of the wire (channel context, fault building, the session endpoint that hands decoded requests to the server).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace NormeTra.UaBase
{
    public class SecureChannelContext
    {
        [ThreadStatic]
        private static SecureChannelContext s_current;

        public SecureChannelContext(string secureChannelId, EndpointDescription endpointDescription, ICertificate localCertificate, ICertificate remoteCertificate, RequestEncoding messageEncoding)
        {
            SecureChannelId = secureChannelId;
            EndpointDescription = endpointDescription;
            LocalCertificate = localCertificate;
            RemoteCertificate = remoteCertificate;
            MessageEncoding = messageEncoding;
        }

        public static SecureChannelContext Current
        {
            get { return s_current; }
            set { s_current = value; }
        }

        public string SecureChannelId { get; private set; }
        public EndpointDescription EndpointDescription { get; private set; }
        public ICertificate LocalCertificate { get; private set; }
        public ICertificate RemoteCertificate { get; private set; }
        public RequestEncoding MessageEncoding { get; private set; }
    }

    public static class EndpointBase
    {
        public static ServiceFault CreateFault(IServiceRequest request, Exception exception)
        {
            ServiceFault fault = new ServiceFault();
            fault.ResponseHeader = new ResponseHeader();
            fault.ResponseHeader.Timestamp = DateTime.UtcNow;

            if (request != null && request.RequestHeader != null)
            {
                fault.ResponseHeader.RequestHandle = request.RequestHeader.RequestHandle;
            }

            StatusException status = exception as StatusException;
            fault.ResponseHeader.ServiceResult = (status != null) ? new StatusCode(status) : new StatusCode(exception);
            return fault;
        }
    }

    // Dispatches a decoded request to the service method of the server whose name is the request type name without
    // "Request": the request fields are passed in declaration order, the method returns the ResponseHeader and fills
    // the other response fields as out parameters in their declaration order.
    public class SessionEndpoint
    {
        private readonly ServerBase m_server;
        private readonly System.Collections.Concurrent.ConcurrentDictionary<Type, MethodInfo> m_methods = new System.Collections.Concurrent.ConcurrentDictionary<Type, MethodInfo>();

        public SessionEndpoint(ServerBase server)
        {
            m_server = server;
        }

        public IServiceResponse ProcessRequest(IServiceRequest request)
        {
            Type requestType = request.GetType();
            string serviceName = requestType.Name.EndsWith("Request", StringComparison.Ordinal) ? requestType.Name.Substring(0, requestType.Name.Length - "Request".Length) : requestType.Name;
            Type responseType = requestType.Assembly.GetType(requestType.Namespace + "." + serviceName + "Response");

            if (responseType == null)
            {
                throw new StatusException(StatusCodes.BadServiceUnsupported, "No response type for " + requestType.Name + ".");
            }

            PropertyInfo[] inputs = GetFields(requestType);
            PropertyInfo[] outputs = GetFields(responseType);
            MethodInfo method = m_methods.GetOrAdd(requestType, type => FindMethod(serviceName, inputs, outputs));

            if (method == null)
            {
                throw new StatusException(StatusCodes.BadServiceUnsupported, "The server does not support the " + serviceName + " service.");
            }

            object[] arguments = new object[inputs.Length + outputs.Length - 1];

            for (int ii = 0; ii < inputs.Length; ii++)
            {
                arguments[ii] = inputs[ii].GetValue(request);
            }

            object responseHeader;

            try
            {
                responseHeader = method.Invoke(m_server, arguments);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }

            IServiceResponse response = (IServiceResponse)Activator.CreateInstance(responseType);
            outputs[0].SetValue(response, responseHeader);

            for (int ii = 1; ii < outputs.Length; ii++)
            {
                outputs[ii].SetValue(response, arguments[inputs.Length + ii - 1]);
            }

            return response;
        }

        private MethodInfo FindMethod(string serviceName, PropertyInfo[] inputs, PropertyInfo[] outputs)
        {
            foreach (MethodInfo method in m_server.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                if (method.Name != serviceName || method.ReturnType != typeof(ResponseHeader))
                {
                    continue;
                }

                ParameterInfo[] parameters = method.GetParameters();

                if (parameters.Length != inputs.Length + outputs.Length - 1)
                {
                    continue;
                }

                bool match = true;

                for (int ii = 0; ii < parameters.Length && match; ii++)
                {
                    Type expected = (ii < inputs.Length) ? inputs[ii].PropertyType : outputs[ii - inputs.Length + 1].PropertyType.MakeByRefType();
                    match = parameters[ii].ParameterType == expected;
                }

                if (match)
                {
                    return method;
                }
            }

            return null;
        }

        private static PropertyInfo[] GetFields(Type type)
        {
            List<PropertyInfo> fields = new List<PropertyInfo>();

            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                {
                    fields.Add(property);
                }
            }

            fields.Sort((x, y) => x.MetadataToken.CompareTo(y.MetadataToken));
            return fields.ToArray();
        }
    }
}
