/*
 * Defines four object types, a boiler, a fill-level sensor, a machine and a temperature sensor, as
 * model classes whose attributed properties are declared as instances in one namespace. Each
 * type's template constructor makes a copy: nested sensor models go through their own template
 * constructors, so the copy gets separate child objects, while plain values are assigned directly.
 * A null template instead creates fresh child sensors and leaves value properties at their
 * defaults. BoilerModel also answers method calls: GetMethodDispatcher hands back DispatchMethod,
 * which finds a handler and routes the call by method declaration id to Fill or Heat.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.CTT.NodeManager.Model
{
	/// <summary>
	/// ObjectType BoilerModel
	/// </summary>
	[UaTypeDefinition(NodeId=1003u, NamespaceUri="http://www.normetra.com/DemoServer/")]
	public class BoilerModel : BaseObjectModel, IMethodDispatcher
	{
		#region Constructor
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public BoilerModel() : this(null)
		{
		}

		/// <summary>
		/// Used to make a copy of a node.
		/// </summary>
		public BoilerModel(BoilerModel template) : base(template)
		{
			// With no template, only the two sensor children are created; FillLevelSetPoint and
			// TemperatureSetPoint stay 0 and HeaterStatus keeps its default value.
			if (template == null)
			{
				this.FillLevelSensor = new FillLevelSensorModel();
				this.TemperatureSensor = new TemperatureSensorModel();
				return;
			}

			// Copying through the sensor's template constructor gives the new boiler its own
			// sensor tree instead of sharing the template's.
			this.FillLevelSensor = new FillLevelSensorModel(template.FillLevelSensor);
			this.FillLevelSetPoint = template.FillLevelSetPoint;
			this.HeaterStatus = template.HeaterStatus;
			this.TemperatureSensor = new TemperatureSensorModel(template.TemperatureSensor);
			this.TemperatureSetPoint = template.TemperatureSetPoint;
		}
		#endregion
		
		#region Public Properties
		[UaInstanceDeclaration(NamespaceUri="http://www.normetra.com/DemoServer/")]
		public FillLevelSensorModel FillLevelSensor { get; set; }

		[UaInstanceDeclaration(NamespaceUri="http://www.normetra.com/DemoServer/")]
		public double FillLevelSetPoint { get; set; }

		[UaInstanceDeclaration(NamespaceUri="http://www.normetra.com/DemoServer/")]
		public HeaterStatus HeaterStatus { get; set; }

		[UaInstanceDeclaration(NamespaceUri="http://www.normetra.com/DemoServer/")]
		public TemperatureSensorModel TemperatureSensor { get; set; }

		[UaInstanceDeclaration(NamespaceUri="http://www.normetra.com/DemoServer/")]
		public double TemperatureSetPoint { get; set; }
		#endregion
		
		#region IMethodDispatcher Members
		/// <summary>
		/// Returns an event handler to dispatch the call to a method.
		/// </summary>
		public virtual CallMethodEventHandler GetMethodDispatcher(RequestContext context, NodeId objectId, NodeId methodId)
		{
			// The same handler is returned for every object and method id; the actual method is
			// chosen later inside DispatchMethod.
			return DispatchMethod;
		}
		
		/// <summary>
		/// Dispatches a call to a method.
		/// </summary>
		public virtual StatusCode DispatchMethod(
			RequestContext context,
			MethodHandle methodHandle,
			IList<Variant> inputArguments,
			List<StatusCode> inputArgumentResults,
			List<Variant> outputArguments)
		{
			// find target instance.
			IBoilerMethods instance = this.BoilerMethods;

			// With no explicit handler, a subclass that implements IBoilerMethods itself serves as
			// the handler.
			if (instance == null)
			{
				instance = this as IBoilerMethods;
			}

			// check for missing handler.
			if (instance == null)
			{
				// If neither BoilerMethods nor the model itself provides the methods, every call
				// is refused with an access-denied status.
				return StatusCodes.BadUserAccessDenied;
			}
			
			// dispatch to appropriate handler.
			if (methodHandle.MethodDeclarationId == new ExpandedNodeId(7002u, "http://www.normetra.com/DemoServer/").ToNodeId(((ServerContext)context).NamespaceUris))
			{
				// Assumes the call carries at least one input argument; the first one is converted
				// to double and passed as the only parameter, with this model as the target
				// object.
				StatusCode result = instance.Fill(
					context,
					this,
					(System.Double)inputArguments[0].ToDouble());
				
				result.IsGood();
				return result;
			}
			// The expanded id is turned into a NodeId on each call using the server context's
			// namespace table, so the comparison works whatever index the namespace gets; the
			// context must be a ServerContext or the cast throws.
			if (methodHandle.MethodDeclarationId == new ExpandedNodeId(7001u, "http://www.normetra.com/DemoServer/").ToNodeId(((ServerContext)context).NamespaceUris))
			{
				StatusCode result = instance.Heat(
					context,
					this,
					(System.Double)inputArguments[0].ToDouble());
				
				result.IsGood();
				return result;
			}
			// A method declaration id matching neither handled method yields BadMethodInvalid.
			return StatusCodes.BadMethodInvalid;
		}

		/// <summary>
		/// When set, this handler takes precedence over the model's own IBoilerMethods
		/// implementation in DispatchMethod.
		/// </summary>
		public IBoilerMethods BoilerMethods { get; set; }
		#endregion
	}

	/// <summary>
	/// ObjectType FillLevelSensorModel
	/// </summary>
	[UaTypeDefinition(NodeId=1002u, NamespaceUri="http://www.normetra.com/DemoServer/")]
	public class FillLevelSensorModel : BaseObjectModel
	{
		#region Constructor
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public FillLevelSensorModel() : this(null)
		{
		}

		/// <summary>
		/// Used to make a copy of a node.
		/// </summary>
		public FillLevelSensorModel(FillLevelSensorModel template) : base(template)
		{
			// A new sensor starts with an empty fill-level analog item; a copy gets its own item
			// built from the template's.
			if (template == null)
			{
				this.FillLevel = new AnalogItemModel<double>();
				return;
			}

			this.FillLevel = new AnalogItemModel<double>(template.FillLevel);
		}
		#endregion
		
		#region Public Properties
		[UaInstanceDeclaration(NamespaceUri="http://www.normetra.com/DemoServer/")]
		public AnalogItemModel<double> FillLevel { get; set; }
		#endregion
	}

	/// <summary>
	/// ObjectType MachineModel
	/// </summary>
	[UaTypeDefinition(NodeId=1004u, NamespaceUri="http://www.normetra.com/DemoServer/")]
	public class MachineModel : BaseObjectModel
	{
		#region Constructor
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public MachineModel() : this(null)
		{
		}

		/// <summary>
		/// Used to make a copy of a node.
		/// </summary>
		public MachineModel(MachineModel template) : base(template)
		{
			// With no template, HeaterSwitch stays false and only the temperature sensor child is
			// created.
			if (template == null)
			{
				this.TemperatureSensor = new TemperatureSensorModel();
				return;
			}

			this.HeaterSwitch = template.HeaterSwitch;
			this.TemperatureSensor = new TemperatureSensorModel(template.TemperatureSensor);
		}
		#endregion
		
		#region Public Properties
		[UaInstanceDeclaration(NamespaceUri="http://www.normetra.com/DemoServer/")]
		public bool HeaterSwitch { get; set; }

		[UaInstanceDeclaration(NamespaceUri="http://www.normetra.com/DemoServer/")]
		public TemperatureSensorModel TemperatureSensor { get; set; }
		#endregion
	}

	/// <summary>
	/// ObjectType TemperatureSensorModel
	/// </summary>
	[UaTypeDefinition(NodeId=1001u, NamespaceUri="http://www.normetra.com/DemoServer/")]
	public class TemperatureSensorModel : BaseObjectModel
	{
		#region Constructor
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public TemperatureSensorModel() : this(null)
		{
		}

		/// <summary>
		/// Used to make a copy of a node.
		/// </summary>
		public TemperatureSensorModel(TemperatureSensorModel template) : base(template)
		{
			// As with the fill-level sensor, the temperature analog item is freshly created or
			// copied from the template, never shared.
			if (template == null)
			{
				this.Temperature = new AnalogItemModel<double>();
				return;
			}

			this.Temperature = new AnalogItemModel<double>(template.Temperature);
		}
		#endregion
		
		#region Public Properties
		[UaInstanceDeclaration(NamespaceUri="http://www.normetra.com/DemoServer/")]
		public AnalogItemModel<double> Temperature { get; set; }
		#endregion
	}
}
