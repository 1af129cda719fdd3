using System.ServiceModel;

namespace Beltator.Client.Integration
{
    /// <summary>
    /// The shell's window and session. Whether the shell answers, and bringing it and its session
    /// up, are the caller's side; the window and the login info travel to the shell.
    /// </summary>
    [ServiceContract]
    public interface IClientShell
    {
        bool IsClientShellConnected();

        void EnsureClientShellAndSessionUp();

        [OperationContract]
        void SetLoginInfo(string endPoint, string repository, string userName, string password);

        [OperationContract]
        void SetUIVisible(bool visible);

        [OperationContract]
        bool IsUIReady();

        [OperationContract]
        void ShowUI(bool show);
    }
}
