using System.Collections.Generic;

namespace TorteRen.Core.XmlResourceManager.RuntimeClient
{


	/// <summary>
	/// Read-only view of one loaded message module, its elements, the languages involved and the
	/// files it was read from.
	/// </summary>
	public interface ILoadedModule
    {
		#region Properties

		/// <summary>
		/// Enumerates all imported elements.
		/// </summary>
		IEnumerable<IModuleElement> Entries { get; }

		/// <summary>
		/// Imported languages and languages depended by imported elements.
		/// </summary>
		string[] LanguageFilter { get; }

		/// <summary>
		/// FileTime when the resource file has been written.
		/// </summary>
		System.DateTime LoadingTime { get; }

		/// <summary>
		/// The name of the loaded message module.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Number of elements in the module.
		/// </summary>
		int NumEntries { get; }

		/// <summary>
		/// Resource files (au_Text.kxr or robstring.kxr), which have been read.
		/// </summary>
		IEnumerable<string> ReadFilePaths { get; }

		/// <summary>
		/// Acronym for the module - e.g. "100" or "E1" or "EO".
		/// </summary>
		string Shortcut { get; }

		#endregion

		#region  Public Methods

		/// <summary>
		/// Returns language identifiers as strings, like LanguageFilter.
		/// </summary>
		string[] GetContainedLanguages();
		#endregion
	}
}
