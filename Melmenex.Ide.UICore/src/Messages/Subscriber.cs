/*
 * Observer that writes each message, error and completion to the console, prefixed with the value
 * given at construction.
 */
using System;

namespace Melmenex.Ide.UICore.Messages
{
    public class Subscriber<T> : IObserver<T>
    {
        /// <summary>
        /// The label is typed as T, so it has the same type as the messages received.
        /// </summary>
        private T _name;

        public Subscriber(T name) => this._name = name;

        public void OnCompleted()
        {
            Console.WriteLine($"{_name}: Transmission ended.");
        }

        public void OnError(Exception error)
        {
            Console.WriteLine($"{_name}: Error occurred: {error.Message}");
        }

        public void OnNext(T value)
        {
            Console.WriteLine($"{_name} received: {value}");
        }
    }
}
