namespace TorteRen.Framework.Components
{
    /// <summary>
    /// New file location event handler delegate.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="TorteRen.Framework.Components.RemoteFiles.NewFileLocationEventArgs"/> instance containing the event data.</param>
    public delegate void NewFileLocationEventHandler(object sender, TorteRen.Framework.Components.RemoteFiles.NewFileLocationEventArgs e);
}
