using System.CodeDom.Compiler;
using System.Xml.Serialization;

using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.CTT.NodeManager.Model
{			
	#region BoilerType Interface
	/// <remarks />
    public interface IBoilerMethods
    {
        #region Public Methods
        
        /// <remarks />
        StatusCode Fill(
            RequestContext context,
            BoilerModel model,
            double SetPoint);
            
        /// <remarks />
        StatusCode Heat(
            RequestContext context,
            BoilerModel model,
            double SetPoint);
        #endregion
    }
    #endregion
}
