using System.Collections.Generic;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Manages the mappings for an object instance.
    /// </summary>
    public class ModelHandle
    {
        /// <summary>
        /// Initializes a new instance of the ModelHandle class.
        /// </summary>
        public ModelHandle(
            object instance)
        {
            // No mapper is set; Mapper stays null for handles built this way.
            Mapper = null;
            Instance = instance;
            // Both lists start empty and never null. Their references cannot be replaced, but
            // their contents can change.
            Mappings = new List<ModelMapping>();
            LastResults = new List<StatusCode>();
        }

        /// <summary>
        /// Initializes a new instance of the ModelHandle class.
        /// </summary>
        public ModelHandle(
            object instance,
            IModelMapper mapper)
        {
            Mapper = mapper;
            Instance = instance;
            Mappings = new List<ModelMapping>();
            LastResults = new List<StatusCode>();
        }

        /// <summary>
        /// The delegate used to get property definitions for the model and instances on-the-fly.
        /// </summary>
        public IModelMapper Mapper { get; private set; }
        /// <summary>
        /// The object that the mappings apply to.
        /// </summary>
        public object Instance { get; private set; }

        /// <summary>
        /// The collection of mappings created for the instance.
        /// </summary>
        public List<ModelMapping> Mappings { get; private set; }

        /// <summary>
        /// The results from the last read or write operation performed on the handle.
        /// </summary>
        public List<StatusCode> LastResults { get; private set; }

        /// <summary>
        /// Optional user-specific data that can be attached by user code.
        /// </summary>
        public object UserData { get; set; }
    }
}
