using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace KactusDiscovery {
    // Opens a channel of contract T to the service serviceName of the application server at address (host:port).
    public class ServiceWrapper<T> {
        public T Channel { get; }

        public ServiceWrapper(string address, string serviceName) {
            // SecurityMode.None has to match the server's binding, or the net.tcp connection
            // fails.
            var factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None), "net.tcp://" + address + "/" + serviceName);
            // The behaviors must be in place before CreateChannel opens the factory, because later
            // changes to the contract no longer apply.
            KnownTypesBehavior.Apply(factory.Endpoint.Contract);
            Channel = factory.CreateChannel();
        }
    }

    // Mono's WCF leaves the known types of an operation (ServiceKnownType) out of the serializers of its synchronous
    // operations, so object[] values fail to serialize: this behavior hands them in.
    public class KnownTypesBehavior : DataContractSerializerOperationBehavior {
        readonly OperationDescription operation;

        KnownTypesBehavior(OperationDescription operation) : base(operation) {
            this.operation = operation;
        }

        public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes) {
            // Union adds the operation's known types without listing any type twice.
            return base.CreateSerializer(type, name, ns, knownTypes.Union(operation.KnownTypes).ToList());
        }

        public static void Apply(ContractDescription contract) {
            foreach (var operation in contract.Operations) {
                // Replaces the stock serializer behavior rather than adding a second one beside
                // it.
                operation.Behaviors.Remove<DataContractSerializerOperationBehavior>();
                operation.Behaviors.Add(new KnownTypesBehavior(operation));
            }
        }
    }
}
