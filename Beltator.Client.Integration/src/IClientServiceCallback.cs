using System.ServiceModel;

namespace Beltator.Client.Integration
{
    /// <summary>
    /// The shell calls this back when a record is filed while a registered remote service has an
    /// item reference set.
    /// </summary>
    public interface IClientServiceCallback
    {
        [OperationContract(IsOneWay = true)]
        void AssignReference(string refId, string recordId, string description);
    }
}
