/*
 * Broadcasts messages to observers. Subscribe registers an observer and returns a token whose
 * disposal removes it. Publish pushes each message to all registered observers, and
 * EndTransmission completes the observers and then forgets them.
 */
using System;
using System.Collections.Generic;

namespace Melmenex.Ide.UICore.Messages
{
    public class Publisher<T> : IObservable<T>
    {
        private List<IObserver<T>> observers = new List<IObserver<T>>();

        /// <summary>
        /// An observer already in the list is not added again, but every call still returns a
        /// token, and disposing any of them removes it.
        /// </summary>
        public IDisposable Subscribe(IObserver<T> observer)
        {
            if(!observers.Contains(observer))
                observers.Add(observer);
            return new Unsubscriber<T>(observers, observer);
        }

        public void Publish(T message)
        {
            foreach (var observer in observers)
            {
                // A null message is never delivered; each observer gets OnError with a new
                // Exception instead.
                if(message != null)
                    observer.OnNext(message);
                else
                    observer.OnError(new Exception("Error: message is null"));
            }
        }

        public void EndTransmission()
        {
            foreach (var observer in observers)
                observer.OnCompleted();

            // Clearing after OnCompleted turns later disposal of outstanding tokens into no-ops.
            observers.Clear();
        }

        private class Unsubscriber<T>: IDisposable
        {
            /// <summary>
            /// This is the same list instance the publisher holds, so a removal here changes who
            /// Publish reaches.
            /// </summary>
            private List<IObserver<T>> _observers;
            private IObserver<T> _observer;

            public Unsubscriber(List<IObserver<T>> observers, IObserver<T> observer)
            {
                this._observers = observers;
                this._observer = observer;
            }

            public void Dispose()
            {
                if(_observer != null && _observers.Contains(_observer))
                {
                    _observers.Remove(_observer);
                }
            }
        }
    }
}
