namespace TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel
{
    /// <summary>
    /// What the parser's visitor returns: a declaration, a type definition or a value.
    /// </summary>
    public interface IKrlDefinition
    {
        ErrorState ErrorState { get; }

        Scope Scope { get; }
    }
}
