using System.Threading.Tasks;

namespace Talneto.BaselineZ.Platform.Unity.Commands
{
    public interface ICommandBus
    {
        Task DispatchAsync<TCommand>(TCommand command);
    }
}
