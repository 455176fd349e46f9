/*
 * Runs the handlers registered for a command's compile-time type, synchronously.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Talneto.BaselineZ.Platform.Unity.Commands
{
    public class CommandBus : ICommandBus
    {
        private readonly Dictionary<Type, Delegate> m_handlers = new Dictionary<Type, Delegate>();

        public void RegisterHandler<TCommand>(Action<TCommand> handler)
        {
            // Registering again for the same type chains handlers in registration order.
            m_handlers[typeof(TCommand)] = Delegate.Combine(m_handlers.GetValueOrDefault(typeof(TCommand)), handler);
        }

        public Task DispatchAsync<TCommand>(TCommand command)
        {
            (m_handlers.GetValueOrDefault(typeof(TCommand)) as Action<TCommand>)?.Invoke(command);
            // Handlers have finished before the completed task returns; a command type with no
            // handler is dropped.
            return Task.CompletedTask;
        }
    }
}
