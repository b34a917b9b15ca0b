namespace TorteRen.Framework.Components.ErrorStateManager
{
    // Numbers of the error messages raised through IErrorStateListener.AddErrorState, named after their severity.
    public static class ErrorSeverity
    {
        public const int Sev_High_3 = 3;

        public const int Sev_Critical_5 = 5;
    }
}
