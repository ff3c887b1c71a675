/*
 * Client callback for progress reports, sent one-way so the service never waits for the client.
 */
using System.ServiceModel;

namespace Shared.Communication
{
    public interface IStateCallback
    {
        [OperationContract(IsOneWay = true)]
        void UpdateState(int percent, string state);
    }
}
