using TorteRen.Core.XmlResourceManager.Model;

namespace TorteRen.Core.XmlResourceManager.RuntimeClient
{
    /// <summary>
    /// One message element of a loaded module, with its key, number, type and text.
    /// </summary>
    public interface IModuleElement
    {
        /// <summary>
        /// Element key (e.g. "MSG_PROGRAM_AVAILABLE").
        /// </summary>
        string Key { get; }

	    /// <summary>
	    /// Language code of this element as a plain string.
	    /// </summary>
	    string LanguageCode { get; }

        /// <summary>
        /// Element Nrd (e.g. "12002").
        /// </summary>
        int MessageNumber { get; }

	    /// <summary>
        /// Element message type; can be unknown
        /// </summary>
        MessageType MessageType { get; }

	    /// <summary>
	    /// Module this element belongs to; ModuleName is exposed separately as a string.
	    /// </summary>
	    ILoadedModule Module { get; }
		/// <summary>
		/// The name of the module, the element belongs to.
		/// </summary>
		string ModuleName { get; }

        /// <summary>
        /// Element message text.
        /// </summary>
        string Text  { get; }
    }

	

}
